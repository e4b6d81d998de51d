// Plays the host's part, as Valheim and BepInEx do, and no more: then prints what the mod added.
using System;
using System.Linq;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

// CustomItem's cloning constructor looks base prefabs up in ObjectDB.instance, so LeatherBelt must
// be in m_items, with its ItemDrop and ZNetView, before the plugin starts.
GameObject leatherBelt = new GameObject("LeatherBelt");
leatherBelt.AddComponent<ItemDrop>();
leatherBelt.AddComponent<ZNetView>();
new GameObject("ObjectDB").AddComponent<ObjectDB>().m_items.Add(leatherBelt);
// The stub's AddComponent runs Awake at once, so ItemManager is filled before the loops below;
// this is also why ObjectDB has to be added first.
new GameObject("BepInEx_Manager").AddComponent<SolriTec.SolriTec>();

foreach (CustomItem item in ItemManager.Instance.Items)
{
    ItemDrop.ItemData.SharedData shared = item.ItemDrop.m_itemData.m_shared;
    // The as cast gives null when there is no SE_Stats equip effect, and the ?. operators then
    // print empty fields.
    SE_Stats effect = shared.m_equipStatusEffect as SE_Stats;
    Console.WriteLine($"{item.ItemPrefab.name}: {shared.m_name}, weight {shared.m_weight}, armor {shared.m_armor}, durability {shared.m_maxDurability}, movement {shared.m_movementModifier}, equip effect {effect?.m_name} +{effect?.m_addMaxCarryWeight} \"{effect?.m_startMessage}\"");
}
foreach (CustomRecipe recipe in ItemManager.Instance.Recipes)
{
    Console.WriteLine($"{recipe.Config.Item} at {recipe.Config.CraftingStation} level {recipe.Config.MinStationLevel}: {string.Join(", ", recipe.Config.Requirements.Select(requirement => $"{requirement.Amount} {requirement.Item}"))}");
}
