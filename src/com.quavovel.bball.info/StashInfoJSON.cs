/*
 * Runtime containers for stash data. StashInfo keeps four ArrayLists (jerseies, balls, shorts,
 * shoes) handed to its constructor. The nested classes are plain records built through
 * constructors: Item pairs a texture with an id, BallDetails groups ball Types with their Tiers,
 * Balls carries one ball's level, cost, 0–1 stats and display assets, and Avatar holds a selected
 * player id with player textures. None of these classes is marked Serializable.
 */
using System;
using System.Collections;
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.data;

namespace com.quavovel.bball.info
{
    public class StashInfo : IInfo
    {
        public class Item{

            Texture data;
            string id;
            public Item(Texture data, string id){
                this.data = data;
                this.id = id;
            }
            public Texture Data {
                get{
                    return this.data;
                }
                set{
                    this.data = value;
                }
            }
             public string Id {
                get{
                    return id;
                }
                set{
                    id = value;
                }
            }
        }

        /// <summary>
        /// Untyped lists: elements come back as object and must be cast, and a wrong cast fails
        /// only at runtime.
        /// </summary>
        public ArrayList jerseies;
        public ArrayList balls;
        public ArrayList shorts;
        public ArrayList shoes;

        /// <summary>
        /// Stores the four list references as given, with no copy, so later changes made by the
        /// caller show here, and null arguments stay null.
        /// </summary>
        public StashInfo(ArrayList jerseies, ArrayList balls, ArrayList shorts, ArrayList shoes)
        {
            this.jerseies = jerseies;
            this.balls = balls;
            this.shorts = shorts;
            this.shoes = shoes;
        }

        public class BallDetails
        {
            public Type[] type;
            public BallDetails(Type[] type)
            {
                this.type = type;
            }

            /// <summary>
            /// Inside BallDetails the name Type means this nested class, not System.Type, because
            /// the nested name hides the one imported by using System; write System.Type there when
            /// the framework type is meant.
            /// </summary>
            public class Type
            {
                public int id;
                public Tier[] tier;
                public Texture ballTexture;
                public Type(int id, Tier[] tier, Texture ballTexture_)
                {
                    this.id = id;
                    this.tier = tier;
                    ballTexture = ballTexture_;
                }
            }

            public class Tier
            {
                public int id;//tier
                public string name;
                public string detail;
                public int level;
                public bool isActive;
                /// <summary>
                /// Range affects only inspector editing; the constructor stores progress without
                /// clamping, so callers must keep it between 0 and 1.
                /// </summary>
                [Range(0, 1)]
                public float progress;

                /// <summary>
                /// The arguments take progress before isActive, the reverse of the field order, so
                /// positional calls must follow this parameter list.
                /// </summary>
                public Tier(int id, string name, string detail, int level, float progress,bool isActive)
                {
                    this.id = id;
                    this.isActive = isActive;
                    this.name = name;
                    this.detail = detail;
                    this.level = level;
                    this.progress = progress;
                }
            }
        }

        public class Balls
        {
            public int level;
            public string id;
            public string heading;
            public string arenaName;
            /// <summary>
            /// heading, arenaName and these three flags are not constructor parameters; they start
            /// at null or false and are set after construction.
            /// </summary>
            public bool isLocked = false;
            public bool isUnlockedButCardNotFound = false;
            public bool isNewBall = false;
            [Range(0, 1)]
            public float ballXP;
            [Range(0, 1)]
            public float streak;
            [Range(0, 1)]
            public float speed;
            [Range(0, 1)]
            public float accuricy;
            [Range(0, 1)]
            public float control_nextTier;
            [Range(0, 1)]
            public float speed_NextTier;
            [Range(0, 1)]
            public float accuracy_NextTier;

            public int upgradeCost;

            public Texture ball;
            public string ballName;
            public Sprite ball_sprite;
            public string description;
            public bool isSelected = false;
            /// <summary>
            /// The seven float arguments from ballXP to accuracy_NextTier sit side by side, so
            /// swapping two of them still compiles; match the parameter order exactly.
            /// </summary>
            public Balls(string id, int level, int upgradeCost, float ballXP, float streak, float speed, float accuricy, float control_nextTier, float speed_NextTier, float accuracy_NextTier, Sprite ball_sprite, string ballName, string description, Texture ball, bool isSelected)
            {
                this.id = id;
                this.level = level;
                this.upgradeCost = upgradeCost;
                this.ballXP = ballXP;
                this.streak = streak;
                this.speed = speed;
                this.accuricy = accuricy;
                this.ball_sprite = ball_sprite;
                this.ballName = ballName;
                this.description = description;
                this.ball = ball;
                this.isSelected = isSelected;
                this.control_nextTier = control_nextTier;
                this.speed_NextTier = speed_NextTier;
                this.accuracy_NextTier = accuracy_NextTier;
            }
        }

        public class Avatar
        {
            /// <summary>
            /// Nothing here checks that selectedPlayerID matches any of the textures in players.
            /// </summary>
            public string selectedPlayerID;
            public Texture[] players;

            public Avatar(string selectedPlayerID, Texture[] players)
            {
                this.selectedPlayerID = selectedPlayerID;
                this.players = players;
            }
        }
    }
}
