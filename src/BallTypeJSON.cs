/*
 * Serializable ball type: default name, tiers, UI position, card type and unlocking arena.
 */
using UnityEngine;
using System;
using com.quavovel.bball.util;

   [Serializable]
   public class BallType {
   public string DefaultName;
   public BallTier[] ballTier;
   public int positionInUI;
   public CardType cardType;
   public int unlocksAtArena;
 }
