/*
 * Declares byte-backed football enums, so every value must fit within 0 to 255. Several reserve 0
 * for None, so an unset field reads as no selection.
 */
using System;

namespace com.quavovel.games.football {
    [Serializable]
    public enum CoachType : byte {
        None = 0,
        Head = 1,
        Offense = 2,
        Defense = 3,
        SpecialTeam = 4
    }

    [Serializable]
    public enum CoinType : byte {
        Gold = 0,
        Silver = 1
    }

    [Serializable]
    public enum EnergyType : byte {
        Refil = 0,
        LevelUp = 1
    }

    [Serializable]
    public enum HuddlePositionType : byte {
        /// <summary>
        /// No member is 0, so default(HuddlePositionType) is an unnamed value.
        /// </summary>
        C = 1,
        F_L = 2,
        F_R = 3,
        B_L = 4,
        B_R = 5,
        R = 6,
        R_F = 7,
        R_B = 8,
        L = 9,
        L_F = 10,
        L_B = 11
    }

    [Serializable]
    public enum PlayBookType : byte {
        None = 0,
        LongPass = 1,
        Running = 2,
        ShortPass = 3,
        KickOff = 4
    }

    [Serializable]
    public enum PlayerPositionType : byte {
        None = 0,
        O_LT = 1,
        O_RT = 2,
        O_C = 3,
        O_LG = 4,
        O_RG = 5,
        O_Z = 6,
        O_X = 7,
        O_QB = 8,
        O_H = 9,
        O_T = 10,
        O_Y = 11,
        /// <summary>
        /// Defensive positions start at 101, so values above 100 are defense and 1 to 11 are
        /// offense.
        /// </summary>
        D_M = 101,
        D_K = 102,
        D_E = 103,
        D_T = 104,
        D_N = 105,
        D_LC = 106,
        D_RC = 107,
        D_S = 108,
        D_W = 109,
        D_FS = 110,
        D_SS = 111
    }

    [Serializable]
    public enum PlayerType : byte {
        None = 0,
        QB = 1,
        WR = 2,
        OL = 3,
        RB = 4,
        /// <summary>
        /// Defensive player types begin at 20, leaving a gap after RB (4).
        /// </summary>
        CB = 20,
        SF = 21,
        DL = 22,
        ML = 23
    }

    [Serializable]
    public enum TeamType : byte {
        /// <summary>
        /// Offense is 0, so a new TeamType field defaults to Offense.
        /// </summary>
        Offense = 0,
        Defense = 1
    }
}
