/*
 * Charges the soft-currency match fee of the currently playable M2G map node. The fee is read from
 * that node's M2GUnivPrefabManager data and deducted through CurrencyManager.
 */
using UnityEngine;

using com.quavovel.bball.ui;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.data;

namespace com.quavovel.bball.manager
{
	public class M2GCurrencyManager : BManager
	{
		public void deductCurrencyForM2GMatch() {
			GameObject playableNode = Singleton<M2GManager>.Instance.m2gMapManager.getPlayableNode();
			ItemsData.M2GMapNodeData data = playableNode.GetComponent<M2GUnivPrefabManager> ().getPlayableMapNodeData();

			Singleton<CurrencyManager>.Instance.subtractCurrency(CurrencyType.SOFT, data.matchFees);
		}
	}
}
