/*
 * ThreePC reward bundle: cred, card counts by rarity, and total prize worth.
 */
namespace com.quavovel.bball.tournament
{
    public struct ThreePCRewardContent
    {
        public int cred;
        public int epicCard;
        public int rareCard;
        public int commonCard;
        public int totalPrizeWorth;
    }
}
