/*
 * Describes one purchasable shop entry: title, description, cost in a currency, a value, a reward
 * bag type and a store product id, plus a list of CostInfo currency-and-cost pairs. Because it is
 * a struct it is copied on assignment, so Cost or LocalizedCost set on a local copy do not reach
 * the array it came from. Set them through the array element instead.
 */
using UnityEngine;
using System;

using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.util;

namespace com.quavovel.bball.data {
    [Serializable]
    public struct ShopCategoryData
    {
        [SerializeField]
        private string title;
        [SerializeField]
        private string description;
        [SerializeField]
        public CostInfo[] costInfo;
        [SerializeField]
        private CurrencyType costCurrency;
        [SerializeField]
        private float cost;
        [SerializeField]
        private string localizedCost;
        [SerializeField]
        private float value;
        [SerializeField]
        private string product_id;

		public RewardBagType bagType;

        public string Title
        {
            get { return title; }
        }

        public string Description
        {
            get { return description; }
        }

        public float Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        public string LocalizedCost
        {
            get { return localizedCost; }
            set { localizedCost = value; }
        }

        public float Value
        {
            get { return value; }
        }
        /// <summary>
        /// Every "*" in the stored id is replaced by the app's bundle identifier, so "*.pack1" with
        /// bundle "a.b" gives "a.b.pack1".
        /// </summary>
        public string Product_ID
        {
            get { return product_id.Replace("*",Application.bundleIdentifier); }
        }

        public CurrencyType CostCurrency
        {
            get { return costCurrency; }
        }

        [Serializable]
        public class CostInfo
        {
            [SerializeField]
            public CurrencyType costCurrency;
            [SerializeField]
            private float Cost;
            public float cost
            {
                get { return Cost; }
            }
        }
    }
}
