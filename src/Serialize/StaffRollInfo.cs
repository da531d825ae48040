/*
 * Declares an empty ScriptableObject asset type and a serializable generic key/value pair that
 * Unity can store in fields.
 */
using UnityEngine;
using System;
using Serialize;
using System.Xml.Serialization;

public class StaffRollInfo : ScriptableObject
{
    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
namespace Serialize
{
    [System.Serializable]
    public class KeyAndValue<TKey, TValue>
    {
        public TKey Key;
        public TValue Value;
    }
}
