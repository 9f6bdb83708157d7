/*
 * Forwards in-app data lookups to the ItemsDataManager singleton, passing the index through
 * unchanged.
 */
using com.quavovel.bball.data;
using com.quavovel.bball.util;

public class ItemsDataManager_Ref {
    public T getInAppData<T>(inAppDataRetType typeInApp, int index = -1) {
        return ItemsDataManager.Instance.inAppDataClass.ReturnInAppData<T>(typeInApp, index);
    }
}
