/*
 * Chooses jersey, shorts or shoes pieces to grant as bag or pack rewards and loads each reward's
 * texture from an asset bundle. Ownership is always read from the profile stash, which keeps one
 * id list per rarity and piece kind; getItemsArray picks a list and getOwnedGearList merges the
 * three rarities. GetGear grants one missing piece of a given set and writes it into the stash.
 * ClaimGear first picks the piece kind the player owns least of, then hands off to setRewardId for
 * an unowned id. Achievement controllers are notified when a set is completed or when newly worn
 * items are equipped.
 */
using com.quavovel.bball.util;
using System;
using System.Collections.Generic;
using com.quavovel.bball.data;
using com.quavovel.util;
using com.quavovel.bball.manager;
using UnityEngine;
using com.quavovel.bball.api;
using com.quavovel.bball.achievement;

/// <summary>
/// GearArchitectureController will handle allocating gears to claimclick
/// with the rules created.
/// </summary>
public class GearArchitectureController : Singleton<GearArchitectureController>
{

    public int countingValue = 0;
    private static Action<IAchievementController> agh;
    private Queue<GearRewardInfo> gearsRewarded = new Queue<GearRewardInfo>();

    public GearArchitectureController()
	{
	}


    /// <summary>
    /// Grants one missing piece of the set gearID at the given rarity, adds it to the matching
    /// stash list, then counts how many of the three pieces of that id the stash now holds. The
    /// returned reward carries the granted piece type, the collected piece types, the name, the
    /// sprite and the bundle texture.
    /// </summary>
    public BagRewardsInfo GetGear(int index,GearType gearType, CardType cardType,int gearRarityStartingIndex,int gearRarityEndingIndex, string gearName, string gearID)
    {
        BagRewardsInfo brInfo = new BagRewardsInfo();

        GearRewardInfo rew = new GearRewardInfo();

        if (gearType == GearType.University)
            index = 1000 + index;

        rew.GearType = gearType;
        rew.RewardType = RewardTypeForBag.GearSet;
        rew.Type = GearItemType.SHORTS;
        rew.Id = gearID;
        ProfileData.myStash pStash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
        bool dataSet = false;
        // The initial roll; the loops below roll again on every pass.
        int gearRand = UnityEngine.Random.Range(0, 3);
        int maxGearWinnnableVariations = 9;
        string rarityTag = string.Empty;

        int itemCollectedInThisSet = 0;
        rew.collectedGearItemType = new List<GearItemType>();
        if (cardType == CardType.COMMON)
        {
            rarityTag = "C";
            // Rejection sampling: a roll that lands on an already owned piece is retried, so each
            // missing piece is equally likely. If all three pieces are already owned, the loop
            // never runs, dataSet stays false and Type keeps the SHORTS value set above.
            while (!dataSet && !(pStash.CommonJerseyArray.Contains(gearID) && pStash.CommonShoesArray.Contains(gearID) && pStash.CommonShortsArray.Contains(gearID)))
            {
                if (!pStash.CommonJerseyArray.Contains(gearID) && gearRand == 0)
                {
                    rew.Type = GearItemType.JERSEY;
                    pStash.CommonJerseyArray.Add(gearID);
                    // This one fixed id is stored as owned but is never flagged as newly added,
                    // here and at the BagManager call below.
                    if (gearID != "1001C")
                        pStash.NewlyAddedJersies.Add(gearID);
                    dataSet = true;
                }
                else if (!pStash.CommonShoesArray.Contains(gearID) && gearRand == 1)
                {
                    rew.Type = GearItemType.SHOES;
                    pStash.CommonShoesArray.Add(gearID);
                    if (gearID != "1001C")
                        pStash.NewlyAddedShoes.Add(gearID);
                    dataSet = true;
                }
                else if (!pStash.CommonShortsArray.Contains(gearID) && gearRand == 2)
                {
                    rew.Type = GearItemType.SHORTS;
                    pStash.CommonShortsArray.Add(gearID);
                    if (gearID != "1001C")
                        pStash.NewlyAddedShorts.Add(gearID);
                    dataSet = true;
                }
                gearRand = UnityEngine.Random.Range(0, 3);
            }

            // Common pieces are counted only when one was granted just now, so an already complete
            // common set yields 0 and triggers no achievement.
            if (dataSet)
            {
                if (pStash.CommonJerseyArray.Contains(gearID))
                {
                    rew.collectedGearItemType.Add(GearItemType.JERSEY);
                    itemCollectedInThisSet++;
                }
                if (pStash.CommonShoesArray.Contains(gearID))
                {
                    rew.collectedGearItemType.Add(GearItemType.SHOES);
                    itemCollectedInThisSet++;
                }

                if (pStash.CommonShortsArray.Contains(gearID))
                {
                    rew.collectedGearItemType.Add(GearItemType.SHORTS);
                    itemCollectedInThisSet++;
                }
            }
        }

        else if (cardType == CardType.RARE)
        {
            rarityTag = "R";
            while (!dataSet && !(pStash.RareJerseyArray.Contains(gearID) && pStash.RareShoesArray.Contains(gearID) && pStash.RareShortsArray.Contains(gearID)))
            {
                if (!pStash.RareJerseyArray.Contains(gearID) && gearRand == 0)
                {
                    rew.Type = GearItemType.JERSEY;
                    pStash.RareJerseyArray.Add(gearID);
                    dataSet = true;
                }
                else if (!pStash.RareShoesArray.Contains(gearID) && gearRand == 1)
                {
                    rew.Type = GearItemType.SHOES;
                    pStash.RareShoesArray.Add(gearID);
                    dataSet = true;
                }
                else if (!pStash.RareShortsArray.Contains(gearID) && gearRand == 2)
                {
                    rew.Type = GearItemType.SHORTS;
                    pStash.RareShortsArray.Add(gearID);
                    dataSet = true;
                }
                gearRand = UnityEngine.Random.Range(0, 3);
            }

            // Unlike the common branch, counting runs even when nothing was granted, so an already
            // complete rare set still yields 3.
            if (pStash.RareJerseyArray.Contains(gearID))
            {
                rew.collectedGearItemType.Add(GearItemType.JERSEY);
                itemCollectedInThisSet++;
            }
            if (pStash.RareShoesArray.Contains(gearID))
            {
                rew.collectedGearItemType.Add(GearItemType.SHOES);
                itemCollectedInThisSet++;
            }

            if (pStash.RareShortsArray.Contains(gearID))
            {
                rew.collectedGearItemType.Add(GearItemType.SHORTS);
                itemCollectedInThisSet++;
            }
        }

        else if (cardType == CardType.EPIC)
        {
            rarityTag = "E";

            while (!dataSet && !(pStash.EpicJerseyArray.Contains(gearID) && pStash.EpicShoesArray.Contains(gearID) && pStash.EpicShortsArray.Contains(gearID)))
            {
                if (!pStash.EpicJerseyArray.Contains(gearID) && gearRand == 0)
                {
                    rew.Type = GearItemType.JERSEY;
                    pStash.EpicJerseyArray.Add(gearID);
                    dataSet = true;
                }
                else if (!pStash.EpicShoesArray.Contains(gearID) && gearRand == 1)
                {
                    rew.Type = GearItemType.SHOES;
                    pStash.EpicShoesArray.Add(gearID);
                    dataSet = true;
                }
                else if (!pStash.EpicShortsArray.Contains(gearID) && gearRand == 2)
                {
                    rew.Type = GearItemType.SHORTS;
                    pStash.EpicShortsArray.Add(gearID);
                    dataSet = true;
                }
                gearRand = UnityEngine.Random.Range(0, 3);
            }

            if (pStash.EpicJerseyArray.Contains(gearID))
            {
                rew.collectedGearItemType.Add(GearItemType.JERSEY);
                itemCollectedInThisSet++;
            }
            if (pStash.EpicShoesArray.Contains(gearID))
            {
                rew.collectedGearItemType.Add(GearItemType.SHOES);
                itemCollectedInThisSet++;
            }

            if (pStash.EpicShortsArray.Contains(gearID))
            {
                rew.collectedGearItemType.Add(GearItemType.SHORTS);
                itemCollectedInThisSet++;
            }
        }

        // The 0 passed here has no effect, because loadTexture replaces arrayId with the selected
        // university's bundle id.
        rew = loadTexture(rew, 0);
        rew.itemsCollectedInThisSet = itemCollectedInThisSet;
        rew.Name = gearName;
        Sprite gearSprite = null;
        Texture gearTexture = null;
        // Only the sprite is kept; rew.Texture keeps the texture that loadTexture already loaded.
        Singleton<GearManager>.Instance.getGearSprite(gearType, gearID, rew.Type, out gearSprite, out gearTexture);
        rew.m_Sprite = gearSprite;
        rew.cardType = cardType;
     
        if (gearID != "1001C")
            Singleton<BagManager>.Instance.addGearToNewlyAddedList(rew.Type, rew.Id);
        // Three means jersey, shoes and shorts of this id are all owned at this rarity.
        if (itemCollectedInThisSet == 3)
            Singleton<AllListeners>.Instance.achievementController.ForEach(x => x.handleEconomicalAchievements(InGameAchievements.OwnCompleteJersySet, 0));
        return rew;
    }

    void getNextRandomIndex(CardType cardType, int gearRarityStartingIndex, int gearRarityEndingIndex)
    {

    }

    /// <summary>
    /// Claim gear for bag claim
    /// </summary>
    /// <returns>It returns the reward.</returns>
    public BagRewardsInfo ClaimGear()
    {
        // DecideUnivOrCasual always returns Casual, so setRewardId's university branch is not
        // reached from this path.
        GearType gearType = DecideUnivOrCasual(); //return casual for now

        List<string> jerseyOwned = getOwnedGearList(GearItemType.JERSEY);
        List<string> shortsOwned = getOwnedGearList(GearItemType.SHORTS);
        List<string> shoesOwned = getOwnedGearList(GearItemType.SHOES);

        // Each list merges the common, rare and epic ids for one piece kind, so only the count per
        // kind affects which kind is chosen.
        return CheckCurrentGearItemsRatio(gearType, jerseyOwned, shortsOwned, shoesOwned);
    }

    /// <summary>
    /// Adds the currently selected jersey, shoes and shorts ids to the ever-equipped lists and
    /// reports how many were new, from 0 to 3. The count is sent even when it is 0.
    /// </summary>
    public void checkEquipGear_Achievement()
    {
        userStatsData userStatsdata = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
        ProfileData.myStash pStash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
        int equipped = 0;
        if (!pStash.equippedJerseyID_Ever.Contains(userStatsdata.SelectedJerseyId))
        {
            equipped += 1;
            pStash.equippedJerseyID_Ever.Add(userStatsdata.SelectedJerseyId);
        }

        if (!pStash.equippedShoesID_Ever.Contains(userStatsdata.SelectedShoesId))
        {
            equipped += 1;
            pStash.equippedShoesID_Ever.Add(userStatsdata.SelectedShoesId);
        }

        if (!pStash.equippedShortsID_Ever.Contains(userStatsdata.SelectedShortsId))
        {
            equipped += 1;
            pStash.equippedShortsID_Ever.Add(userStatsdata.SelectedShortsId);
        }

        Singleton<AllListeners>.Instance.achievementController.ForEach(x => x.handleEconomicalAchievements(InGameAchievements.EquipItems,equipped));
    }

    /// <summary>
    /// Hands out every not yet owned jersey, shorts and shoes of the pack's university gear sets.
    /// </summary>
    /// <param name="packIndex">Pack index</param>
    /// <returns>The rewards that were newly given.</returns>
    public List<BagRewardsInfo> handleUnivGearDistribution_Pack(int packIndex,int noOfSet)
    {
        // For example, a pack listing two set indices can return up to six rewards, one for each
        // piece of each set not yet owned.
        List<BagRewardsInfo> brf = new List<BagRewardsInfo>();
        
        CardType[] cd = Singleton<UIManager>.Instance.getUnivData<CardType[]>(univDataRetType.univGearCardType, -1);
        UniversityData[] univList = Singleton<UIManager>.Instance.getUnivData<UniversityData[]>(univDataRetType.univArray, -1);


        bool newGear = false;
        int[] arrUniversity = new int[] { 1 }; 
        // Pack indices 0 to 3 read their set-index lists from gear data; any other value uses set
        // index 1 alone.
        if (packIndex == 0)
        {
            int[] anp = Singleton<UIManager>.Instance.getGearData<int[]>(gearDataRetType.uSetIndex_IFPack, -1);
            
            arrUniversity = new int[anp.Length];
            arrUniversity = anp;
        }
        else if (packIndex == 1)
        {
            int[] anp = Singleton<UIManager>.Instance.getGearData<int[]>(gearDataRetType.uSetIndex_UCPack, -1);
            arrUniversity = new int[anp.Length];
            arrUniversity = anp;
        }
        else if (packIndex == 2)
        {
            int[] anp = Singleton<UIManager>.Instance.getGearData<int[]>(gearDataRetType.uSetIndex_AlumniPack, -1);
            arrUniversity = new int[anp.Length];
            arrUniversity = anp;
        }
        else if (packIndex == 3)
        {
            int[] anp = Singleton<UIManager>.Instance.getGearData<int[]>(gearDataRetType.usetIndex_StarterPack, -1);
            arrUniversity = new int[anp.Length];
            arrUniversity = anp;
        }
        else
        {
            int[] anp = new int[] { 1 };
            arrUniversity = new int[anp.Length];
            arrUniversity = anp;
        }

       
        String[] gearIDArr = new string[arrUniversity.Length];
        // Set position k takes rarity ct[k]: positions 0 to 3 are common, 4 and 5 are rare, and 6
        // is epic.
        CardType[] ct = new CardType[] { CardType.COMMON, CardType.COMMON, CardType.COMMON, 
            CardType.COMMON, CardType.RARE, CardType.RARE, CardType.EPIC };


        // Turns each set index into the selected university's gear id. If no university matches,
        // every entry stays null.
        foreach (UniversityData obj1 in univList) // find saved university
        {
            if (obj1.id == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId)
            {
                for (int i = 0; i < arrUniversity.Length; i++)
                {
                    gearIDArr[i] = obj1.GearId[arrUniversity[i]];
                }
            }
        }


        GearRewardInfo rew = new GearRewardInfo();
        // Only the first university whose id matches is used; the break below ends the search.
        foreach (UniversityData obj in univList) // find saved university
        {
            if (obj.id == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId)
            {
                for (int k = 0; k < gearIDArr.Length; k++)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        rew = new GearRewardInfo();
                        rew.Count = 1;
                        rew.GameObject = null;
                        rew.RewardType = RewardTypeForBag.GearSet;
                        rew.Texture = null;
                        rew.GearType = GearType.University;
                        rew.cardType = ct[k];

                        if (i == 0)
                        {
                            rew.Type = GearItemType.JERSEY;
                            rew.Name = "Jersey";
                        }
                        else if (i == 1)
                        {
                            rew.Type = GearItemType.SHORTS;
                            rew.Name = "Shorts";
                        }
                        else if (i == 2)
                        {
                            rew.Type = GearItemType.SHOES;
                            rew.Name = "Shoes";
                        }

                        // Ownership is checked against all three rarities of this piece kind, so
                        // an id owned at any rarity is skipped.
                        List<string> ls = getOwnedGearList(rew.Type); // get Id
                        if (!ls.Contains(gearIDArr[k]))
                        {
                            rew.Id = gearIDArr[k];
                            // The texture comes from the selected university's bundle, whatever
                            // AssetBundleArrayId holds.
                            rew = loadTexture(rew, obj.AssetBundleArrayId);
                            newGear = true;
                            saveReward(rew);
                            brf.Add(rew);
                        }
                    }

                }
                break;
            }
        }
        // Empty when every piece is already owned or when the selected university is not in the
        // list.
        return brf;
    }


    /// <summary>
    /// Builds a new list in common, rare, epic order. An id held at several rarities appears once
    /// per rarity.
    /// </summary>
    List<string> getOwnedGearList(GearItemType  gearItemType)
    {
        List<string> commonList = getItemsArray(CardType.COMMON, gearItemType);
        List<string> rareList = getItemsArray(CardType.RARE, gearItemType);
        List<string> epicList = getItemsArray(CardType.EPIC, gearItemType);

        List<string> concatenatedList = new List<string>();
        if (commonList.Count != 0)
            concatenatedList.AddRange(commonList);
        if (rareList.Count != 0)
            concatenatedList.AddRange(rareList);
        if (epicList.Count != 0)
            concatenatedList.AddRange(epicList);
        return concatenatedList;
    }


    GearType DecideUnivOrCasual()
    {
        return GearType.Casual;
    }

    /// <summary>
    /// Picks the piece kind whose share of owned items is furthest below the largest share, or
    /// picks randomly when that gives no clear winner. It then asks setRewardId for an unowned id
    /// of that kind. Returns null when no id is found.
    /// </summary>
    BagRewardsInfo CheckCurrentGearItemsRatio(GearType gearType, List<string> ownedJerseyArray, List<string> ownedShortsArray, List<string> ownedShoesArray)
    {
        int targetValue = 1;

        int maxDiffInItem = Singleton<UIManager>.Instance.getGearData<int>(gearDataRetType.MaxDiffInItem, -1);
        int ownedJerseyCount = ownedJerseyArray.Count, ownedShortsCount = ownedShortsArray.Count, ownedShoesCount = ownedShoesArray.Count;


        int jerseyOnWin = 0, shortsOnWin = 0, shoesOnWin = 0;
        int maxGearItemsOwned = ownedJerseyCount + ownedShortsCount + ownedShoesCount;

        int noOfPieces = 3;

        float idealDistribution = 1.0f / (noOfPieces);

        int pos = 0;

        int total = targetValue;

        // With nothing owned, the shares are undefined, so the choice is left entirely to the
        // random loop.
        if (maxGearItemsOwned > 0)
        {

            // Each piece kind's share of all owned items; the three shares add up to 1.
            float jp = (float)ownedJerseyCount / maxGearItemsOwned;
            float pp = (float)ownedShortsCount / maxGearItemsOwned;
            float sp = (float)ownedShoesCount / maxGearItemsOwned;


            // The deficit is how far each share falls below the largest one; the leading kind
            // always has a deficit of 0.
            float max = getMaxNum(new float[] { jp, pp, sp });
            float jdef = max - jp;
            float pdef = max - pp;
            float sdef = max - sp;

            float deffrate = jdef + pdef + sdef;

            // Equal counts make every share exactly one third, so this branch is skipped and the
            // draw is random.
            if ((((jp != idealDistribution) || (pp != idealDistribution)) || (sp != idealDistribution)))
            {
                // With 2 jerseys, 2 shorts and 1 shoes, the shares are .4, .4 and .2, and only
                // shoes has a deficit (.2 of a total .2), so shoes gets 1 and total becomes 0.
                // With 2 jerseys, 1 shorts and 1 shoes, shorts and shoes each get .5, which
                // Mathf.RoundToInt rounds to the even value 0, so total stays 1 and the loop
                // decides.
                jerseyOnWin += Mathf.RoundToInt(Mathf.Max(0, (jdef / deffrate) * total));
                shortsOnWin += Mathf.RoundToInt(Mathf.Max(0, (pdef / deffrate) * total));
                shoesOnWin += Mathf.RoundToInt(Mathf.Max(0, (sdef / deffrate) * total));
                total = total - (jerseyOnWin + shortsOnWin + shoesOnWin);
                if (total < 0)
                    Debug.Break();
            }

        }

        // Visits jersey, shorts and shoes in turn, adding 0 or 1 each time until exactly one item
        // is won. A single jersey is most likely: jersey 4/7, shorts 2/7, shoes 1/7.
        while (total > 0)
        {
            if (pos == 0)
            {
                jerseyOnWin = jerseyOnWin + UnityEngine.Random.Range(0, 2);
            }
            else if (pos == 1)
            {
                shortsOnWin = shortsOnWin + UnityEngine.Random.Range(0, 2);
            }
            else if (pos == 2)
            {
                shoesOnWin = shoesOnWin + UnityEngine.Random.Range(0, 2);
            }
            pos++;
            total = targetValue - (jerseyOnWin + shortsOnWin + shoesOnWin);
            if (pos >= 3)
                pos = 0;
        }

        GearRewardInfo rew = new GearRewardInfo();

        rew.Count = 1;
        rew.GameObject = null;
        rew.RewardType = RewardTypeForBag.GearSet;
        rew.Texture = null;
        rew.GearType = gearType;




        // Exactly one counter is 1 at this point, so its kind becomes the reward type.
        if (jerseyOnWin > 0)
        {
            rew.Type = GearItemType.JERSEY;
            rew.Name = "Jersey";
        }
        else if (shortsOnWin > 0)
        {
            rew.Type = GearItemType.SHORTS;
            rew.Name = "Shorts";
        }
        else if (shoesOnWin > 0)
        {
            rew.Type = GearItemType.SHOES;
            rew.Name = "Shoes";
        }


        // setRewardId also sets cardType and Id, and returns null when no unowned id of that
        // rarity exists.
        rew = setRewardId(rew);
        if (rew != null)
        {
            saveReward(rew);
            return rew;
        }
        else
            return null;
    }

    void saveReward(GearRewardInfo rew)
    {
        ProfileData.myStash rewardData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
    }

    /// <summary>
    /// Rolls a rarity, then takes the first catalog id of that rarity that is not owned as this
    /// piece kind. Failed university lookups fall back to casual gear. Returns null when no id is
    /// found.
    /// </summary>
    GearRewardInfo setRewardId(GearRewardInfo rew)
    {
        // Casts a random index below the number of CardType names, so every enum position is
        // equally likely.
        rew.cardType = (CardType)UnityEngine.Random.Range(0, Enum.GetNames(typeof(CardType)).Length);
        GearItemType type = rew.Type;

        CasualGearData[] casualData = Singleton<UIManager>.Instance.getCasualGearData<CasualGearData[]>(casualGearRetType.allData, -1);

        UniversityData[] univList = Singleton<UIManager>.Instance.getUnivData<UniversityData[]>(univDataRetType.univArray, -1);
        bool dataSet = false;

        List<string> ownedGearList = getOwnedGearList(rew.Type);

        // The placeholder is left in place only when nothing matches, and in that case the method
        // returns null.
        rew.Id = "0";

        if (rew.GearType == GearType.Casual)
        {
            foreach (CasualGearData data in casualData)
            {
                // Takes the first match in catalog order, so rewards come out in a fixed order
                // within a rarity.
                if (rew.cardType == data.cardType && !ownedGearList.Contains(data.id + string.Empty))
                {
                    rew.Id = data.id;
                    dataSet = true;
                    break;
                }
            }
        }
        else if (rew.GearType == GearType.University)
        {
            // Any exception here is swallowed, which leaves dataSet false and sends control to the
            // casual fallback below.
            try
            {
                int[] arrUniversity = new int[1];
                int[] anp = Singleton<UIManager>.Instance.getGearData<int[]>(gearDataRetType.uSetIndex_Bag, -1);
                arrUniversity = new int[anp.Length];
                arrUniversity = anp;

                String[] gearIDArr = new string[arrUniversity.Length];


                foreach (UniversityData obj1 in univList) // find saved university
                {
                    if (obj1.id == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId)
                    {
                        for (int i = 0; i < arrUniversity.Length; i++)
                        {
                            gearIDArr[i] = obj1.GearId[arrUniversity[i]];
                        }
                    }
                }

                // Card types are indexed by set position, in step with gearIDArr.
                CardType[] ct = Singleton<UIManager>.Instance.getUnivData<CardType[]>(univDataRetType.univGearCardType, -1);
                foreach (UniversityData obj in univList) // find saved university
                {
                    if (obj.id == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId)
                    {
                        for (int i = 0; i < gearIDArr.Length; i++)
                        {
                            if (rew.cardType == ct[i] && !ownedGearList.Contains(gearIDArr[i]))
                            {
                                rew.Id = gearIDArr[i];
                                rew = loadTexture(rew, obj.AssetBundleArrayId);
                                dataSet = true;
                                break;
                            }
                        }
                        // Stops after the selected university, whether or not an id was found.
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // Recurses at most once, because the call runs with Casual, which never takes this branch.
        // That call also rolls a new rarity.
        if (!dataSet && rew.GearType == GearType.University)
        {
            rew.GearType = GearType.Casual;
            return setRewardId(rew);
        }

        if (dataSet)
        {
            return rew;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Loads the texture if a reward is being distributed 
    /// </summary>
    /// <returns>The texture of item</returns>
    /// <param name="rew">Rew item</param>
    /// <param name="arrayId">Not used; the bundle id is taken from the selected university.</param>
    public GearRewardInfo loadTexture(GearRewardInfo rew, int arrayId)
    {
        // Builds the bundle URL from the gear type, then loads a texture whose asset name is the
        // piece letter plus the id, prefixed with the university id for university gear. The same
        // reward object is returned.
        string url = string.Empty;
        // Whatever the caller passed is replaced by the bundle id of the selected university.
        arrayId = Singleton<EnvironmentManager>.Instance.getUnivData<int>(univDataRetType.univBundleId, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
        if (rew.GearType == GearType.University)
            url = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.getUniversityBundleURL(arrayId);
        else if (rew.GearType == GearType.Casual)
            url = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.gearsURL.CasualGearsURL;

        // For a gear type that is neither university nor casual, url stays empty.
        AssetBundle localBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(url);

        // Jersey is the default letter; shoes map to S and shorts to P.
        string type = "J";
        if (rew.Type == GearItemType.SHOES)
        {
            type = "S";
        }
        else if (rew.Type == GearItemType.SHORTS)
        {
            type = "P";
        }
        if (rew.GearType == GearType.University)
        {
            // For example, university 5, shorts and id 12 give the asset name 5_P12.
            string univName = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId + "_" + type + rew.Id;
            rew.Texture = Singleton<AssetBundleManager>.Instance.loadAsset<Texture>(univName, localBundle);
            // Unity's object test, so the name is set only when a texture was found.
            if (rew.Texture)
                rew.Texture.name = univName;
        }
        else
        {
            if (rew.GearType == GearType.Casual)
            {
                string str = type;
                // The asset is looked up by letter plus id, but the texture is renamed to the
                // letter alone.
                rew.Texture = Singleton<AssetBundleManager>.Instance.loadAsset<Texture>(type + rew.Id, localBundle);
                if (rew.Texture)
                    rew.Texture.name = str;
            }
        }
        return rew;
    }

    /// <summary>
    /// Gets the items array.
    /// </summary>
    /// <returns>string list of owned items</returns>
    /// <param name="gearItemType">Gear item type.</param>
    private List<string> getItemsArray(CardType cardType, GearItemType gearItemType)
    {
        // Returns the stash list for the given rarity and piece kind.
        ProfileData.myStash pStash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
        List<string> commonIdList = new List<string>();
        List<string> rareIdList = new List<string>();
        List<string> epicIdList = new List<string>();

        switch (gearItemType)
        {
            case GearItemType.JERSEY:
                commonIdList = pStash.CommonJerseyArray;
                rareIdList = pStash.RareJerseyArray;
                epicIdList = pStash.EpicJerseyArray;
                break;
            case GearItemType.SHORTS:
                commonIdList = pStash.CommonShortsArray;
                rareIdList = pStash.RareShortsArray;
                epicIdList = pStash.EpicShortsArray;
                break;
            case GearItemType.SHOES:
                commonIdList = pStash.CommonShoesArray;
                rareIdList = pStash.RareShoesArray;
                epicIdList = pStash.EpicShoesArray;
                break;
        }

        // A piece kind outside the three cases yields empty lists; a card type outside the three
        // cases yields null.
        if (cardType == CardType.COMMON)
            return commonIdList;
        else if (cardType == CardType.RARE)
            return rareIdList;
        else if (cardType == CardType.EPIC)
            return epicIdList;
        else
            return null;
    }

    /// <summary>
    /// Returns the largest value, or negative infinity for an empty array.
    /// </summary>
    float getMaxNum(float[] floatArary)
    {
        float m = Mathf.NegativeInfinity;
        for (int i = 0; i < floatArary.Length; i++)
        {
            if (floatArary[i] > m)
                m = floatArary[i];
        }
        return m;
    }

}
