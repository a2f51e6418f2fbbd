/*
 * Loads the mod's embedded resources: an asset bundle read from the assembly manifest and kept in
 * a static field, and a sound bank whose bytes are registered with the sound API.
 */
using System.Reflection;
using UnityEngine;
using static R2API.SoundAPI;

namespace Syribex
{
    class Assets
    {
        public static AssetBundle MainAssetBundle;
        public static void PopulateAssets()
        {
            // The guard stops a repeat call from loading the bundle twice; the sound bank below is
            // added on every call.
            if (!MainAssetBundle)
            {
                using (var assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Syribex.dravenassets"))
                {
                    MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
                }
            }

            using (var bankStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Syribex.Syribex.bnk"))
            {
                var bytes = new byte[bankStream.Length];
                bankStream.Read(bytes, 0, bytes.Length);
                SoundBanks.Add(bytes);
            }
        }
    }
}
