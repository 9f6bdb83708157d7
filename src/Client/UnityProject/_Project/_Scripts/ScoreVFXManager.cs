/*
 * Empty BMonoBehaviour subclass that declares no members of its own.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.play.model;
using com.quavovel.bball.VFX;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.audio;

public class ScoreVFXManager : BMonoBehaviour
{

}
