/*
 * Serializable store item entries. InAppHardCurrencyData and InAppCredData expose a read-only id,
 * price info, currency text and cost from protected serialized fields, and the first adds a
 * diamonds-to-earn count. CasualGearData is an Item with public id, bundle url and card type
 * fields.
 */
using System;
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.data;

namespace com.quavovel.bball.data
{
    [Serializable]
    public class InAppHardCurrencyData : Item, IItemData<string>, IInAppInfo
    {
        /// <summary>
        /// new hides the base Item id rather than overriding it: code holding the object as an Item
        /// gets the base member, and only a reference typed as this class reaches _Id.
        /// </summary>
        public new string id
        {
            get
            {
                return _Id;
            }
        }

        public PriceInfo coinsInfo
        {
            get
            {
                return this._CoinsInfo;
            }
        }
        /// <summary>
        /// A plain string rather than the CurrencyType enum, so any text in the data is accepted.
        /// </summary>
        public string currencyType
        {
            get
            {
                return this._CurrencyType;
            }
        }
        public float cost
        {
            get
            {
                return this._Cost;
            }
        }
        public int DiamondsToEarn
        {
            get
            {
                return this._DiamondsToEarn;
            }
        }

        /// <summary>
        /// Protected and serialized: Unity serialization fills these fields and subclasses may
        /// write them, while other code only reads them through the getters.
        /// </summary>
        [SerializeField] protected string _Id;
        [SerializeField] protected PriceInfo _CoinsInfo;
        [SerializeField] protected string _CurrencyType;
        [SerializeField] protected float _Cost;
        [SerializeField] protected int _DiamondsToEarn;
    }

    [Serializable]
    public class InAppCredData : Item, IItemData<string>, IInAppInfo
    {
        [SerializeField] protected string _Id;
        /// <summary>
        /// Hides Item's id the same way as in InAppHardCurrencyData.
        /// </summary>
        public new string id
        {
            get
            {
                return _Id;
            }
        }
        [SerializeField] protected PriceInfo _CoinsInfo;
        public PriceInfo coinsInfo
        {
            get
            {
                return this._CoinsInfo;
            }
        }
        [SerializeField] protected string _CurrencyType;
        public string currencyType
        {
            get
            {
                return this._CurrencyType;
            }
        }
        [SerializeField] protected float _Cost;
        public float cost
        {
            get
            {
                return this._Cost;
            }
        }
    }

    [Serializable]
    public class CasualGearData : Item
    {
        public string id;
        public string bundleUrl;
        public CardType cardType;
    }
}
