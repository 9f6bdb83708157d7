/*
 * Carries in-app purchase display data: a ToggleItems value, arrays of diamond and cred product
 * entries, and two integers. Each type here is filled only through its constructor, which copies
 * every argument as given and keeps arrays by reference.
 */
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.bball.ui
{
    public class InAppInfo : IInfo
    {

        /// <summary>
        /// Diamond is 2 and Cred is 4. Since no member is 0, a default ToggleItems value matches
        /// neither name.
        /// </summary>
        public enum ToggleItems : byte { Diamond = 2, Cred = 4 };

        public ToggleItems toggleItems;
        /// <summary>
        /// Holds DiamondInfo entries, not a separate coin type.
        /// </summary>
        public DiamondInfo[] coinsInfo;
        public CredInfo[] credsInfo;
        public int goldCoinsCount;
        public int goldToSilverMultiplyer;

        public InAppInfo(ToggleItems toggleItems,DiamondInfo[] coinsInfo,CredInfo[] credsInfo, int goldCoinsCount, int goldToSilverMultiplyer)
        {
            this.toggleItems = toggleItems;
            this.coinsInfo = coinsInfo;
            this.credsInfo = credsInfo;
            this.goldCoinsCount = goldCoinsCount;
            this.goldToSilverMultiplyer = goldToSilverMultiplyer;
        }

        /// <summary>
        /// DiamondInfo and CredInfo have the same five fields. Here currencyType is a string, not
        /// the CurrencyType enum that the ball types use.
        /// </summary>
        public class DiamondInfo
        {
            public string productId;
            public string description;
            public int coinValue;
            /// <summary>
            /// cost is a float, so amounts are stored as binary floating-point values rather than
            /// exact decimals.
            /// </summary>
            public float cost;
            public string currencyType;


            public DiamondInfo( string productId, string description, int coinValue, float cost,string currencyType)
            {
                
                this.productId = productId;
                this.description = description;
                this.coinValue = coinValue;
                this.cost = cost;
                this.currencyType = currencyType;
            }
        }

        public class CredInfo
        {
            public string productId;
            public string description;
            public int coinValue;
            public float cost;
            public string currencyType;


            public CredInfo( string productId, string description, int coinValue, float cost,string currencyType)
            {

                this.productId = productId;
                this.description = description;
                this.coinValue = coinValue;
                this.cost = cost;
                this.currencyType = currencyType;
            }
        }
    }
}
