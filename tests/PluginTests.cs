/*
 * Checks with xUnit the items and recipes that the mod registers in ItemManager, under the same
 * host setup as the example. The static constructor puts LeatherBelt into ObjectDB and then adds
 * the plugin, so every fact reads one shared ItemManager that is already filled. Item and
 * AssertRecipe find entries by prefab name or recipe item through Single, which throws when there
 * is no match or more than one.
 */
using System.Linq;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;
using Xunit;

public class PluginTests
{
    /// <summary>
    /// This runs once before the first fact, so the plugin loads a single time; a second load would
    /// add new, unequal CustomItem and CustomRecipe objects to the HashSets, and Single would then
    /// throw.
    /// </summary>
    static PluginTests()
    {
        GameObject leatherBelt = new GameObject("LeatherBelt");
        leatherBelt.AddComponent<ItemDrop>();
        leatherBelt.AddComponent<ZNetView>();
        new GameObject("ObjectDB").AddComponent<ObjectDB>().m_items.Add(leatherBelt);
        new GameObject("BepInEx_Manager").AddComponent<SolriTec.SolriTec>();
    }

    private static GameObject Item(string name)
    {
        return ItemManager.Instance.Items.Single(item => item.ItemPrefab.name == name).ItemPrefab;
    }

    private static void AssertRecipe(string item, string craftingStation, int minStationLevel, params string[] requirements)
    {
        RecipeConfig recipe = ItemManager.Instance.Recipes.Single(customRecipe => customRecipe.Config.Item == item).Config;
        Assert.Equal(craftingStation, recipe.CraftingStation);
        Assert.Equal(minStationLevel, recipe.MinStationLevel);
        // Requirements are compared in order as "Amount Item" strings, such as "5 LeatherScraps",
        // so the same requirements listed in another order fail.
        Assert.Equal(requirements, recipe.Requirements.Select(requirement => $"{requirement.Amount} {requirement.Item}"));
    }

    [Fact]
    public void LiftBelt()
    {
        GameObject liftBelt = Item("LiftBelt");
        ItemDrop.ItemData.SharedData shared = liftBelt.GetComponent<ItemDrop>().m_itemData.m_shared;
        Assert.Equal(("Lift Belt", 2f, 3, 150f, 50f, 1f, 1f), (shared.m_name, shared.m_weight, shared.m_maxQuality, shared.m_maxDurability, shared.m_durabilityPerLevel, shared.m_armor, shared.m_armorPerLevel));
        SE_Stats effect = Assert.IsType<SE_Stats>(shared.m_equipStatusEffect);
        Assert.Equal((50f, MessageHud.MessageType.Center), (effect.m_addMaxCarryWeight, effect.m_startMessageType));
        Assert.True(liftBelt.GetComponent<ZNetView>().m_persistent);
        AssertRecipe("LiftBelt", "piece_workbench", 1, "5 LeatherScraps", "5 DeerHide", "3 Bronze");
    }

    [Fact]
    public void VagabondBackpack()
    {
        // The flag is set only when the plugin called ApplyOnEquipmentChanged while loading.
        Assert.True(BoneReorder.Applied);
        ItemDrop.ItemData.SharedData original = Item("CapeSilverBackpack").GetComponent<ItemDrop>().m_itemData.m_shared;
        // The base backpack must keep zero weight and armor and no equip effect, asserting that
        // the changes made to VagabondBackpack did not reach it.
        Assert.Equal((0f, 0f, null), (original.m_weight, original.m_armor, original.m_equipStatusEffect));
        GameObject backpack = Item("VagabondBackpack");
        ItemDrop.ItemData.SharedData shared = backpack.GetComponent<ItemDrop>().m_itemData.m_shared;
        Assert.Equal(("Vagabond's Backpack", 15f, -0.2f, 250f, 4f, 3, 100f, 2f), (shared.m_name, shared.m_weight, shared.m_movementModifier, shared.m_maxDurability, shared.m_armor, shared.m_maxQuality, shared.m_durabilityPerLevel, shared.m_armorPerLevel));
        Assert.Equal(250f, Assert.IsType<SE_Stats>(shared.m_equipStatusEffect).m_addMaxCarryWeight);
        Assert.True(backpack.GetComponent<ZNetView>().m_persistent);
        AssertRecipe("VagabondBackpack", "piece_workbench", 4, "25 DeerHide", "10 LeatherScraps", "6 Bronze", "2 Iron");
    }

    [Fact]
    public void Chain()
    {
        AssertRecipe("Chain", "forge", 6, "5 Iron", "20 Coal");
    }
}
