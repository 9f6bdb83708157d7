using System.Collections.Generic;
using UnityEngine;

namespace com.quavovel.util
{
    /// <summary>
    /// The objects that go with this one (shown, moved or hidden along with it), as set in the scene.
    /// </summary>
    public class DependentObjects : BMonoBehaviour
    {
        public List<Transform> Dependencies = new List<Transform>();
    }
}
