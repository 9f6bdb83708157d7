/*
 * Declares selector enums, each naming which piece of reward, shop, tournament or university data
 * a lookup should return. Several members are aliases: because they are set equal to another
 * member, they share its underlying value rather than adding a new case.
 */
using UnityEngine;
using LitJson;
using Security;

using com.quavovel.util;
using mFootball = com.quavovel.games.football;
using mBball = com.quavovel.games.bball;

namespace com.quavovel.bball.util {
    public enum rewardPromotionRetType
    {
        dataInfoContainer,
        offerMultiplier,
        /// <summary>
        /// Equals dataInfoContainer, so both are 0 and a switch cannot list both as case labels.
        /// </summary>
        rewardPromoContainer = dataInfoContainer
    }
    public enum rewardedBagDataRetType
    {
        lockerRewardBagWithAllTier,
        puchaseRewardBagWithAllTier,
        puchaseUniversityRewardBagWithAllTier,
        lockerBagCount,
        purchaseBagCount,
        univPackCount,
        credBoostConstString,
        bagRarityPrediction,
        packRarityPrediction,
        /// <summary>
        /// Alias of lockerRewardBagWithAllTier, so both hold 0 and compare equal.
        /// </summary>
        lockerBagRewardWithAllTier = lockerRewardBagWithAllTier
    }

    public enum shopDataRetType
    {
        shopCategoryData,
        shopCategoryItemData,
        shopCategoryItemCount,
        editProductID
    }
    public enum tournamentDataRetType
    {
        NoOfProfile,
        tournamentTypeInfo,
        tournamentTypeInfoM2G,
        tournamentLeagueInfo,
        tournamentLeagueWholeData,
        tournamentLeagueLimits,
        m2gFinishTimer,
        leagueFinishTimer,
        /// <summary>
        /// Shares value 0 with NoOfProfile and is indistinguishable from it at run time.
        /// </summary>
        tournamentItemsData = NoOfProfile
    }

    public enum universityDataRetType
    {
        noOfUnivs,
        univSet,
        allData
    }

    public enum univDataRetType
    {
        univInfoContainer_ID,
        univInfoContainer_Index,
        univArray,
        univCount,
        univBundleId,
        univGearCardType,
        univTutChampArena,
        /// <summary>
        /// Shares value 0 with univInfoContainer_ID.
        /// </summary>
        univInfoContainer = univInfoContainer_ID
    }
}
