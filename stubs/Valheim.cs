// Stand-in for Valheim's own assembly, which is not rebuilt here: only the members that SolriTec, its example and the other stand-ins use.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StatusEffect : ScriptableObject
{
    public string m_name;
    public MessageHud.MessageType m_startMessageType;
    public string m_startMessage;
}

public class SE_Stats : StatusEffect
{
    public float m_addMaxCarryWeight;
}

public class MessageHud : MonoBehaviour
{
    public enum MessageType
    {
        TopLeft,
        Center
    }
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new();

    [Serializable]
    public class ItemData
    {
        public SharedData m_shared = new();

        [Serializable]
        public class SharedData
        {
            public string m_name;
            public string m_description;
            public float m_weight;
            public int m_maxQuality;
            public float m_maxDurability;
            public float m_durabilityPerLevel;
            public float m_movementModifier;
            public float m_armor;
            public float m_armorPerLevel;
            public StatusEffect m_equipStatusEffect;
        }
    }
}

public class ZNetView : MonoBehaviour
{
    public bool m_persistent;
}

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance { get; private set; }

    public List<GameObject> m_items = new();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Searches m_items by name on each call, where Valheim looks the name's hash up in a table
    /// that Awake fills.
    /// </summary>
    public GameObject GetItemPrefab(string name)
    {
        return m_items.Find(item => item.name == name);
    }
}
