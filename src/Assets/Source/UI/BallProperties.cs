/*
 * Ball stats for UI: speed, accuracy and boost as floats.
 */
using UnityEngine;

namespace com.quavovel.bball.ui
{
    public struct BallProperties
    {
        public float speed;
        public float accuracy;
        public float boost;
    }
}
