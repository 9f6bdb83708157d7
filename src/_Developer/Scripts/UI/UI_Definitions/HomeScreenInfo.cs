/*
 * Empty type that only implements IInfo; it declares no members.
 */
using com.quavovel.util;
using UnityEngine;


namespace com.quavovel.bball.ui
{
    public class HomeScreenInfo : IInfo
    {   
         
    }
}
