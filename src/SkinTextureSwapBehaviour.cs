/*
 * Animates a material by swapping its main texture between two textures loaded from the asset
 * bundle on enable. Assets.PopulateAssets must have loaded the bundle before this component is
 * enabled.
 */
using UnityEngine;

namespace Syribex
{
    class SkinTextureSwapBehaviour : MonoBehaviour
    {
        public Texture2D tex1;
        public Texture2D tex2;
        public Material mat;

        private float delay = 0.2f;
        private float stopwatch;

        private void OnEnable()
        {
            tex1 = Assets.MainAssetBundle.LoadAsset<Texture2D>("skin39_d_1");
            tex2 = Assets.MainAssetBundle.LoadAsset<Texture2D>("skin39_d_2");
        }
        private void FixedUpdate()
        {
            stopwatch += Time.fixedDeltaTime;
            // The texture swaps every 0.2 s. A material showing neither texture switches to tex1
            // first.
            if (stopwatch >= delay)
            {
                stopwatch = 0;
                if (mat)
                {
                    if (mat.mainTexture == tex1) mat.mainTexture = tex2;
                    else mat.mainTexture = tex1;
                }
            }
        }
    }
}
