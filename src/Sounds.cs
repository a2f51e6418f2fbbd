/*
 * Holds the numeric event IDs that the skill states pass to AkSoundEngine.PostEvent. Fields named
 * Play_Syribex_Skin_ are the alternatives a state picks when hasSkin is true, as Secondary,
 * Special and Utility do for their cast sounds.
 */
namespace Syribex
{
    class Sounds
    {

        /// <summary>
        /// Base-skin events. Auto_Cast, Auto_Hit and Q_Cast have no Skin_ counterpart in the group
        /// below.
        /// </summary>
        public static readonly uint Play_Syribex_Catch = 188414152;
        public static readonly uint Play_Syribex_Auto_Cast = 607319440;
        public static readonly uint Play_Syribex_W_Cast = 852214488;
        public static readonly uint Play_Syribex_R_Return = 1495917988;
        public static readonly uint Play_Syribex_E_Cast = 2218109966;
        public static readonly uint Play_Syribex_Auto_Hit = 2265887312;
        public static readonly uint Play_Syribex_E_Hit = 2593257050;
        public static readonly uint Play_Syribex_R_Mis = 2697799855;
        public static readonly uint Play_Syribex_R_Hit = 2764071745;
        public static readonly uint Play_Syribex_R_Cast = 3446501227;
        public static readonly uint Play_Syribex_Q_Hit = 3559995654;
        public static readonly uint Play_Syribex_Q_Cast = 3767443554;
        public static readonly uint Play_Syribex_Spin_Cast = 756365087;

        /// <summary>
        /// Skin variants, each pairing by suffix with a base event above.
        /// </summary>
        public static readonly uint Play_Syribex_Skin_R_Cast = 1511835475;
        public static readonly uint Play_Syribex_Skin_Catch = 1767898560;
        public static readonly uint Play_Syribex_Skin_R_Return = 1906252284;
        public static readonly uint Play_Syribex_Skin_W_Cast = 2835544448;
        public static readonly uint Play_Syribex_Skin_Q_Hit = 3525861214;
        public static readonly uint Play_Syribex_Skin_E_Cast = 2713129302;
        public static readonly uint Play_Syribex_Skin_R_Hit = 2735056825;
        public static readonly uint Play_Syribex_Skin_E_Hit = 86880626;
        public static readonly uint Play_Syribex_Skin_R_Mis = 2668784903;
        public static readonly uint Play_Syribex_Skin_Spin_Cast = 2494603223;

    }
}
