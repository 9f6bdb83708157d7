/*
 * Builds an InAppInfo from store data held by UIManager. For each hard currency pack it reads the
 * id, name, coin count and currency type, and pairs them with the price at the same index from
 * InAPPpriceFromiTunes. Soft currency packs follow the same pattern but take their cost from their
 * own data. The toggle choice and both arrays go into the result along with the fixed values 500
 * and 20.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.data;

public class UIInfo : BMonoBehaviour {
    public static InAppInfo GetInAppInfo(InAppInfo.ToggleItems tItems) {
        // The count sizes the array and bounds the loop, so a count of zero gives an empty array
        // and no lookups.
        int hardCurrencyIndex = Singleton<UIManager>.Instance.getInAppData<int>(com.quavovel.bball.util.inAppDataRetType.inAppHardCurrencyCount);
        InAppInfo.DiamondInfo[] hardData = new InAppInfo.DiamondInfo[hardCurrencyIndex];
        InAppHardCurrencyData hardCurrencyInfoContainer;
        for (int i = 0; i < hardCurrencyIndex; i++) {
            hardCurrencyInfoContainer = Singleton<UIManager>.Instance.getInAppData<InAppHardCurrencyData>(com.quavovel.bball.util.inAppDataRetType.inAppHardCurrencyInfoContainer, i);
            string id = hardCurrencyInfoContainer.id;
            string name = hardCurrencyInfoContainer.name;
            PriceInfo coinsInfo = hardCurrencyInfoContainer.coinsInfo;
            int resultCount = coinsInfo.count;
            // Prices are matched by position only, so the prices array needs at least as many
            // entries as there are hard packs, in the same order.
            float cost = Singleton<InAPPpriceFromiTunes>.Instance.prices[i];
            string currencyType = hardCurrencyInfoContainer.currencyType;
            hardData[i] = new InAppInfo.DiamondInfo(id, name, resultCount, cost, currencyType);
        }
        int inAppSoftCurrencyIndex = Singleton<UIManager>.Instance.getInAppData<int>(com.quavovel.bball.util.inAppDataRetType.inAppSoftCurrencyCount);
        InAppInfo.CredInfo[] softData = new InAppInfo.CredInfo[inAppSoftCurrencyIndex];
        for (int i = 0; i < inAppSoftCurrencyIndex; i++) {
            InAppCredData softCurrencyInfoContainer = Singleton<UIManager>.Instance.getInAppData<InAppCredData>(com.quavovel.bball.util.inAppDataRetType.inAppSoftCurrencyInfoContainer, i);
            string id = softCurrencyInfoContainer.id;
            string name = softCurrencyInfoContainer.name;
            int resultCount = softCurrencyInfoContainer.coinsInfo.count;
            float cost=softCurrencyInfoContainer.cost;
            string currencyType = softCurrencyInfoContainer.currencyType;
            softData[i] = new InAppInfo.CredInfo(id, name, resultCount, cost, currencyType);
        }
        return new InAppInfo(tItems, hardData, softData, 500, 20);
    }
}
