// Stand-in for Jotunn, the Valheim modding library, which is not served here: only the members that SolriTec, its example and its tests use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace Jotunn
{
    public class Main
    {
        public const string ModGuid = "com.jotunn.jotunn";
    }

    public static class Logger
    {
        public static void LogWarning(object data)
        {
            Console.WriteLine($"[Warning: Jotunn] {data}");
        }
    }
}

namespace Jotunn.Configs
{
    public class RecipeConfig
    {
        public string Item { get; set; }
        public string CraftingStation { get; set; }
        public int MinStationLevel { get; set; } = 1;
        public RequirementConfig[] Requirements { get; set; }
    }

    public class RequirementConfig
    {
        public string Item { get; set; }
        public int Amount { get; set; }
    }
}

namespace Jotunn.Entities
{
    public class CustomStatusEffect
    {
        public StatusEffect StatusEffect { get; }

        public CustomStatusEffect(StatusEffect statusEffect, bool fixReference)
        {
            StatusEffect = statusEffect;
        }
    }

    public class CustomItem
    {
        public GameObject ItemPrefab { get; }
        public ItemDrop ItemDrop { get; }

        /// <summary>
        /// The fixReference argument is ignored in this stub, while Jotunn uses it to resolve mock
        /// references on the prefab.
        /// </summary>
        public CustomItem(GameObject itemPrefab, bool fixReference)
        {
            ItemPrefab = itemPrefab;
            ItemDrop = itemPrefab.GetComponent<ItemDrop>();
        }

        public CustomItem(string name, string basePrefabName)
        {
            GameObject basePrefab = ItemManager.Instance.Items.FirstOrDefault(item => item.ItemPrefab.name == basePrefabName)?.ItemPrefab ?? ObjectDB.instance.GetItemPrefab(basePrefabName);
            if (!basePrefab)
            {
                Logger.LogWarning($"Failed to clone item {name}: no prefab named {basePrefabName}");
                return;
            }
            ItemPrefab = UnityEngine.Object.Instantiate(basePrefab);
            ItemPrefab.name = name;
            ItemDrop = ItemPrefab.GetComponent<ItemDrop>();
        }
    }

    public class CustomRecipe
    {
        public RecipeConfig Config { get; }

        public CustomRecipe(RecipeConfig recipeConfig)
        {
            Config = recipeConfig;
        }
    }
}

namespace Jotunn.Managers
{
    public class ItemManager
    {
        public static ItemManager Instance { get; } = new();

        public HashSet<CustomStatusEffect> StatusEffects { get; } = new();
        public HashSet<CustomItem> Items { get; } = new();
        public HashSet<CustomRecipe> Recipes { get; } = new();

        public bool AddStatusEffect(CustomStatusEffect customStatusEffect)
        {
            return StatusEffects.Add(customStatusEffect);
        }

        public bool AddItem(CustomItem customItem)
        {
            return Items.Add(customItem);
        }

        public bool AddRecipe(CustomRecipe customRecipe)
        {
            return Recipes.Add(customRecipe);
        }
    }
}

namespace Jotunn.Utils
{
    public static class AssetUtils
    {
        public static AssetBundle LoadAssetBundle(string bundlePath)
        {
            // Relative paths resolve against the program's base directory in this stub, while
            // Jotunn resolves them against the BepInEx plugin folder.
            return AssetBundle.LoadFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, bundlePath));
        }
    }

    public static class BoneReorder
    {
        public static bool Applied { get; private set; }

        public static void ApplyOnEquipmentChanged()
        {
            // Only records the call, while Jotunn's version hooks equipment changes to reorder
            // bones.
            Applied = true;
        }
    }
}
