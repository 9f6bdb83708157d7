/*
 * Holds UI settings as a BData<UIData> asset: a contact subject, loading texts, and two Vector3
 * values for the bottom and top bars.
 */
using com.quavovel.data;
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.ui
{
    public class UIData : BData<UIData>

    {
        public const string UI_DATA = "_UI/Scripts/Data";

        public string contactSubject = "Quavovel U Bball Feedback";
        public string[] loadingTexts;
        public Vector3 bottomBar;
        public Vector3 topBar;

        /// <summary>
        /// Only a null name is replaced with BasicUI. The name and UI_DATA are passed to
        /// C.LoadScriptableObject, and its result is returned unchanged.
        /// </summary>
        public static UIData LoadData(string uiDataName = null)
        {
            uiDataName = uiDataName ?? "BasicUI";
            UIData data = C.LoadScriptableObject<UIData>(uiDataName, UI_DATA);
            return data;
        }

        /// <summary>
        /// Returns the same constant that LoadData uses, so both agree on the path.
        /// </summary>
        public override string getResrcPath()
        {
            return UI_DATA;
        }
    }
}
