/*
 * Repeats the football EnergyType values as a separate bball type, so converting between them
 * needs a cast.
 */
using System;

namespace com.quavovel.games.bball {
    [Serializable]
    public enum EnergyType : byte {
        Refil = 0,
        LevelUp = 1
    }
}
