/*
 * Enumerates reward bag and pack kinds; None is an alias that equals none, the zero default.
 */
namespace com.quavovel.bball.util{
    public enum RewardBagType{
        none, FreshmanBag, SeniorBag, MVPBag,RookieBag, StarterBag, HallOfFamerBag, StudentPack, GraduatePack,DonorPack,DiamondBag1, DiamondBag5,DiamondBag10, 
        StarterPack, FTUEPack, SilverBag, SwishBag, GoldBag, PlatinumBag, MVPNewBag, FreeBag, SpecialBag,
        None = none
    }
}
