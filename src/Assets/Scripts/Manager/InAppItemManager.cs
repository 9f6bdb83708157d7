/*
 * Starts a purchase when the attached Button is clicked, buying the hard-currency in-app item that
 * UIManager returns for myNumber.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.util;

public class InAppItemManager : BMonoBehaviour
{
    public int myNumber;

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            InAppBillingManager.Instance.Buy(Singleton<UIManager>.Instance.getInAppData<InAppHardCurrencyData>(inAppDataRetType.inAppHardCurrencyInfoContainer,myNumber).id);
        });
    }
}
