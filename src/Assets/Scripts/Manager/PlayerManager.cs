/*
 * Declares a MonoBehaviour component in the manager namespace with no members of its own.
 */
using UnityEngine;

namespace com.quavovel.bball.manager {
    public class PlayerManager : MonoBehaviour {
    }
}
