/*
 * Adds two carry-weight items and a recipe for Chain to the game through Jotunn's item manager.
 * Awake runs the steps in a fixed order: the asset bundle loads first so the backpack prefab
 * exists, and the status effects are built before the cloned items that point at them. The Lift
 * Belt and Vagabond's Backpack are clones of existing game items with changed stats, each tied to
 * an SE_Stats effect that raises max carry weight while it is equipped. Harmony patches from this
 * assembly are applied last.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using JetBrains.Annotations;
using System.Reflection;
using UnityEngine;

namespace SolriTec
{
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    [BepInDependency(Jotunn.Main.ModGuid)]
  
    public class SolriTec : BaseUnityPlugin
    {
        public const string PluginGUID = "dalmelor.SolriTec";
        public const string PluginName = "SolriTec";
        public const string PluginVersion = "0.1.1";

        /// <summary>
        /// Set by AddStatusEffects and read by AddClonedItems, so AddClonedItems would hit a null
        /// reference if it ran first.
        /// </summary>
        private static CustomStatusEffect LiftBeltEffect;
        private static CustomStatusEffect VagabondBackpackEffect;

        private Harmony _harmony;

        public AssetBundle BackpackResourceBundle { get; private set; }
        public GameObject BackpackPrefab { get; private set; }

        [UsedImplicitly]
        private void Awake()
        {
            // LoadAssets must run before AddPrefabItems, which reads BackpackPrefab and unloads
            // BackpackResourceBundle.
            LoadAssets();
            AddStatusEffects();
            AddPrefabItems();
            AddClonedItems();
            AddRecipes();
            _harmony = new Harmony(PluginGUID);
            // PatchAll applies every Harmony-attributed patch class in this assembly.
            _harmony.PatchAll(Assembly.GetExecutingAssembly());
        }

        public static void AddStatusEffects()
        {
            // LIFT BELT
            SE_Stats statusEffect = ScriptableObject.CreateInstance<SE_Stats>();
            statusEffect.name = "Lift Belt";
            statusEffect.m_name = "Lift Belt On";
            statusEffect.m_startMessageType = MessageHud.MessageType.Center;
            statusEffect.m_startMessage = "You equip A Lift Belt and your back feels more supported";
            // The carry limit rises by this amount only while the effect is active, which the
            // belt's m_equipStatusEffect ties to the belt being equipped.
            statusEffect.m_addMaxCarryWeight = 50f;
            // fixReference is false because the effect is built in code and has no Jotunn mock
            // references to resolve.
            LiftBeltEffect = new CustomStatusEffect(statusEffect, fixReference: false);
            ItemManager.Instance.AddStatusEffect(LiftBeltEffect);
            // VAGABOND BACKPACK
            SE_Stats backstatusEffect = ScriptableObject.CreateInstance<SE_Stats>();
            backstatusEffect.name = "Backpack";
            backstatusEffect.m_name = "Backpack On";
            backstatusEffect.m_startMessageType = MessageHud.MessageType.Center;
            backstatusEffect.m_startMessage = "You equip A Vagabond's Backpack";
            backstatusEffect.m_addMaxCarryWeight = 250f;
            VagabondBackpackEffect = new CustomStatusEffect(backstatusEffect, fixReference: false);
            ItemManager.Instance.AddStatusEffect(VagabondBackpackEffect);
        }

        private void AddPrefabItems() // items from prefabs
        {
            // Unity objects compare false when null or destroyed, so a missing prefab only logs a
            // warning and the item is skipped.
            if (!BackpackPrefab) // snippet to load prefabs directly
            {
                Jotunn.Logger.LogWarning($"Failed to load asset from bundle: {BackpackResourceBundle}");
            }
            else
            {
                // fixReference true lets Jotunn replace mock references in the bundled prefab with
                // the game's real assets.
                var backpack = new CustomItem(BackpackPrefab, fixReference: true);
                ItemManager.Instance.AddItem(backpack); // add to game
                BoneReorder.ApplyOnEquipmentChanged(); // back stuff
            }
            // Unloading with false frees the bundle but keeps objects already loaded from it, so
            // BackpackPrefab stays usable.
            BackpackResourceBundle.Unload(false); // unload none-needed prefabs
        }

        public static void AddClonedItems()
        {
            // LIFT BELT
            Jotunn.Entities.CustomItem LiftBelt = new Jotunn.Entities.CustomItem("LiftBelt", "LeatherBelt"); // add into game
            ItemManager.Instance.AddItem(LiftBelt);
            ItemDrop iDrop = LiftBelt.ItemDrop;
            iDrop.m_itemData.m_shared.m_weight = 2f;
            iDrop.m_itemData.m_shared.m_maxDurability = 150f;
            iDrop.m_itemData.m_shared.m_equipStatusEffect = LiftBeltEffect.StatusEffect;

            iDrop.m_itemData.m_shared.m_name = "Lift Belt"; // names
            iDrop.m_itemData.m_shared.m_description = "Do you even lift? With this, you really do! Increases your max carry weight by 50";

            // Under the game's per-level scaling, each quality step above 1 adds the PerLevel
            // values: with 3 levels, durability goes 150, 200, 250 and armor 1, 2, 3.
            iDrop.m_itemData.m_shared.m_maxQuality = 3;
            iDrop.m_itemData.m_shared.m_armor = 1f;
            iDrop.m_itemData.m_shared.m_maxQuality = 3;
            iDrop.m_itemData.m_shared.m_durabilityPerLevel = 50f;
            iDrop.m_itemData.m_shared.m_armorPerLevel = 1f;
            
            // A persistent ZNetView keeps a dropped copy of the item saved with the world.
            LiftBelt.ItemPrefab.gameObject.GetComponent<ZNetView>().m_persistent = true;
            
            // VAGABOND BACKPACK
            Jotunn.Entities.CustomItem VagabondBackpack = new Jotunn.Entities.CustomItem("VagabondBackpack", "CapeSilverBackpack"); // add into game
            ItemManager.Instance.AddItem(VagabondBackpack);
            iDrop = VagabondBackpack.ItemDrop;
            // Its carry bonus of 250 outweighs its own weight of 15, leaving a net gain of 235.
            iDrop.m_itemData.m_shared.m_weight = 15f;
            iDrop.m_itemData.m_shared.m_maxDurability = 250f;
            // The modifier is a fraction, so -0.2 cuts movement speed by 20% while the backpack is
            // worn.
            iDrop.m_itemData.m_shared.m_movementModifier = -0.2f; // back 20% slower
            iDrop.m_itemData.m_shared.m_equipStatusEffect = VagabondBackpackEffect.StatusEffect;

            iDrop.m_itemData.m_shared.m_name = "Vagabond's Backpack"; // names
            iDrop.m_itemData.m_shared.m_description = "When you don't know where you are going exactly and when, this is for hoarders and travelers all sorts. Increases max carry weight by 250";

            iDrop.m_itemData.m_shared.m_armor = 4f;
            // Over 3 quality levels durability goes 250, 350, 450 and armor 4, 6, 8.
            iDrop.m_itemData.m_shared.m_maxQuality = 3;
            iDrop.m_itemData.m_shared.m_durabilityPerLevel = 100f;
            iDrop.m_itemData.m_shared.m_armorPerLevel = 2f;
            
            VagabondBackpack.ItemPrefab.gameObject.GetComponent<ZNetView>().m_persistent = true;
            
        }

        public static void AddRecipes()
        {
            var chainrecipe = new Jotunn.Configs.RecipeConfig();
            // This adds a recipe for Chain, an item that already exists in the game, instead of
            // creating a new item.
            chainrecipe.Item = "Chain";
            chainrecipe.CraftingStation = "forge";
            // The forge has to be upgraded to level 6 before this recipe shows up.
            chainrecipe.MinStationLevel = 6;
            chainrecipe.Requirements = new RequirementConfig[]
            {
                new ()
                {
                    Item = "Iron",
                    Amount = 5
                },
                new ()
                {
                    Item = "Coal",
                    Amount = 20
                }
            };
            var ChainRecipe = new CustomRecipe(chainrecipe);
            ItemManager.Instance.AddRecipe(ChainRecipe);
            
            var liftbeltrecipe = new Jotunn.Configs.RecipeConfig();
            // The item name must match the name given to the clone in AddClonedItems so the recipe
            // produces that item.
            liftbeltrecipe.Item = "LiftBelt";
            // No MinStationLevel is set here, so the belt uses the config's default station level.
            liftbeltrecipe.CraftingStation = "piece_workbench";
            liftbeltrecipe.Requirements = new RequirementConfig[]
            {
                new ()
                {
                    Item = "LeatherScraps",
                    Amount = 5
                },
                new ()
                {
                    Item = "DeerHide",
                    Amount = 5
                },
                new ()
                {
                    Item = "Bronze",
                    Amount = 3
                }
            };
            var LiftBeltRecipe = new CustomRecipe(liftbeltrecipe);
            ItemManager.Instance.AddRecipe(LiftBeltRecipe);
            var backpackrecipe = new Jotunn.Configs.RecipeConfig();
            backpackrecipe.Item = "VagabondBackpack";
            backpackrecipe.CraftingStation = "piece_workbench";
            // A level 4 workbench is required, unlike the belt recipe, which leaves the level at
            // its default.
            backpackrecipe.MinStationLevel = 4;
            backpackrecipe.Requirements = new RequirementConfig[]
            {
                new ()
                {
                    Item = "DeerHide",
                    Amount = 25
                },
                new ()
                {
                    Item = "LeatherScraps",
                    Amount = 10
                },
                new ()
                {
                    Item = "Bronze",
                    Amount = 6
                },
                new ()
                {
                    Item = "Iron",
                    Amount = 2
                }
            };
            var VagabondBackpackRecipe = new CustomRecipe(backpackrecipe);
            ItemManager.Instance.AddRecipe(VagabondBackpackRecipe);
        }

        private void LoadAssets()
        {
            // Load asset bundle
            BackpackResourceBundle =
                Jotunn.Utils.AssetUtils.LoadAssetBundle("Galretec-Galretec_Valheim_Public_configs/Assets/eviesbackpacks");
            // This prefab is read from the bundle by its full asset path, and AddPrefabItems only
            // registers it when the lookup returns an object.
            BackpackPrefab =
                BackpackResourceBundle.LoadAsset<GameObject>(
                    "Assets/Calvobex/CapeSilverBackpack.prefab"); // prefab from bundle please
        }
    }
}
