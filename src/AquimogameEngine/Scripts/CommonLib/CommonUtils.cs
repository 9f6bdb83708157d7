using UnityEngine;

namespace com.quavovel.util {
    /// <summary>
    /// Turns a U into a T; the result type comes first in the type parameters.
    /// </summary>
    public delegate T GameAction<T, U>(U obj);


    /*
     defines how a level should be loaded 
     */
    public enum LevelType {
        Index,
        Name
    }

    /*
     This interface will be implemented by all the job that should be performed after the required scence is loaded.
     such as loading the data and all.*/
    public interface ILoadLevel {
        int getLevelIndex (string currentState);

    }

    public interface IZone {
        void resetZoneState();
    }
    //Derived This one when the swipe detection is required;
    public interface ISwipeDetection {
        void onSwipe (SwipeDetection.SwipeDirection direction);
    }

    public interface IPassTriggerEvent {
        void OnEnterTrigger (Transform passObj, Collider other);
    }

    public enum EventMethod {
        OnEnable,
        Awake,
        Start
    }


    public enum RTColor {
        red,
        blue,
        black,
        magenta,
        yellow,
        cyan,
        teal,
        purple,
        navy,
        olive,
        maroon,
        green,
        lime,
        darkblue,
        grey
    }

    [System.Serializable]
    public enum Day {
        /// <summary>
        /// Values 0 to 6 follow System.DayOfWeek order, so a DayOfWeek casts straight to the same
        /// Day.
        /// </summary>
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        /// <summary>
        /// AnyDay is -1 so it can never clash with a real day; casting a DayOfWeek never yields it.
        /// </summary>
        AnyDay = -1
    }


}
