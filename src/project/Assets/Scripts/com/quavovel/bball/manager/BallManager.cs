/*
 * Declares an empty class in the manager namespace; it has no fields or methods, so it adds no
 * behaviour.
 */
using UnityEngine;

using com.quavovel.data;
using com.quavovel.util;
using com.quavovel.net;
using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.bball.net;
using com.quavovel.bball.play.entities;

namespace com.quavovel.bball.manager {
	public class BallManager {
	}
	
}
