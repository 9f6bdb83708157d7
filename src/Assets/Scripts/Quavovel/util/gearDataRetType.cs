/*
 * Gear data keys: set counts, max item difference, and set indexes per bag or pack.
 */
namespace com.quavovel.bball.util
{
	public enum gearDataRetType
	{
		NoOfCasualSet,
		NoOfUnivSet,
        MaxDiffInItem,
        uSetIndex_Bag,
        uSetIndex_IFPack,
        uSetIndex_UCPack,
        uSetIndex_AlumniPack,
        usetIndex_StarterPack
    }
}
