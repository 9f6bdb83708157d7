/*
 * Serializable wrapper that lets Unity serialize a list of strings.
 */
using System;
using UnityEngine;

namespace com.quavovel.bball.api
{
    [System.Serializable]
    public class M2GUnivListData
    {
        [SerializeField]
        public String[] m2gUnivList;
    }
}
