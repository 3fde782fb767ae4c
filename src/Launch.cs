/*
 * BepInEx plugin entry that loads the mod's assets, registers dye items and their recipes in
 * ObjectDB, and adds a dye crafting table to each scene and to the Hammer's build list. Awake
 * builds a hidden, persistent prefab container, loads assets through modResourceLoader and applies
 * the assembly's Harmony patches. The ObjectDB patches add items and recipes when the database
 * wakes or is copied. The ZNetScene patch registers the table and items with each scene and, once
 * per session, wires up the hammer and colorizers. State shared across these steps lives in static
 * fields.
 */
using System.Collections.Generic;
using HarmonyLib;
using BepInEx;
using UnityEngine;
using System.Linq;

namespace WelreRo
{
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    public class Launch : BaseUnityPlugin
    {
        public const string PluginGUID = "brivovel.beldevio.WelreRo";
        public const string PluginName = "WelreRo";
        public const string PluginVersion = "1.0.1";
        /// <summary>
        /// Keyed by the plugin GUID, so UnpatchSelf in OnDestroy removes only this plugin's
        /// patches.
        /// </summary>
        private readonly Harmony harmony = new Harmony(PluginGUID);

        public static GameObject RootObject;
        public static GameObject PrefabContainer;

        public static ModResourceLoader modResourceLoader = new ModResourceLoader();
        public static ItemEdits itemEdits = new ItemEdits();
        public static DatabaseAddMethods databaseAddMethods = new DatabaseAddMethods();
		public static ItemSetBuilder itemSetBuilder = new ItemSetBuilder();
        public static List<ColorizerPack> colorizerPacks = new List<ColorizerPack>();
        /// <summary>
        /// Vanilla prefab names that get a colorizer on the first scene load. A name absent from
        /// the scene's prefab list is skipped.
        /// </summary>
        public static string[] buildPieceNames =
        {
            "piece_banner01",
            "piece_banner02",
            "piece_banner03",
            "piece_banner04",
            "piece_banner05",
            "piece_banner06",
            "piece_banner07",
            "piece_banner08",
            "piece_banner09",
            "piece_banner10",
            "piece_banner11",
            "piece_cloth_hanging_door",
            "piece_cloth_hanging_door_blue",
            "piece_cloth_hanging_door_blue2",
            "jute_carpet",
            "jute_carpet_blue"
        };
        void Awake()
        {
            createPrefabContainer();
            modResourceLoader.loadAssets();
            harmony.PatchAll();
        }
        void OnDestroy()
        {
            harmony.UnpatchSelf();
        }

        /// <summary>
        /// The root survives scene loads. The Prefabs child is deactivated, so anything
        /// instantiated under it stays inactive in the hierarchy and out of the live world while
        /// still usable as a template.
        /// </summary>
        public void createPrefabContainer()
        {
            RootObject = new GameObject("_ValheimReforgedRoot");
            DontDestroyOnLoad(RootObject);
            PrefabContainer = new GameObject("Prefabs");
            PrefabContainer.transform.parent = RootObject.transform;
            PrefabContainer.SetActive(false);
        }

        /// <summary>
        /// Overwrites the name because Instantiate appends "(Clone)". For example, cloneMe(x,
        /// "DyeRed") yields an inactive object named DyeRed.
        /// </summary>
        public static GameObject cloneMe(GameObject source, string name)
        {
            GameObject gameObject = Instantiate(source, PrefabContainer.transform);
            gameObject.name = name;
            return gameObject;
        }

        [HarmonyPatch(typeof(ObjectDB), "CopyOtherDB")]
        public static class ObjectDB_CopyOtherDB_Patch
        {
            /// <summary>
            /// Runs after ObjectDB.CopyOtherDB. Items are added before recipes are built, and
            /// ingredients are looked up in the full m_items list, so mod items are among the
            /// candidates.
            /// </summary>
            public static void Postfix()
            {
                if (!IsObjectDBValid())
                {
                    return;
                }

                databaseAddMethods.AddItems(modResourceLoader.items);
                List<Recipe> recipes = createRecipesForDye(ObjectDB.instance.m_items);
                databaseAddMethods.AddRecipes(recipes);
            }
        }
        [HarmonyPatch(typeof(ObjectDB), "Awake")]
        public static class ObjectDB_Awake_Patch
        {
            /// <summary>
            /// Same sequence as the CopyOtherDB patch, run when ObjectDB wakes. Entries added by
            /// both paths are dropped by the adders' existence checks.
            /// </summary>
            public static void Postfix()
            {
                if (!IsObjectDBValid())
                {
                    return;
                }
                databaseAddMethods.AddItems(modResourceLoader.items);
                List<Recipe> recipes = createRecipesForDye(ObjectDB.instance.m_items);
                databaseAddMethods.AddRecipes(recipes);
            }
        }
        private static bool IsObjectDBValid()
        {
            return ObjectDB.instance != null && ObjectDB.instance.m_items.Count != 0 && ObjectDB.instance.m_recipes.Count != 0 && ObjectDB.instance.GetItemPrefab("Amber") != null;
        }

        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        public static class ZNetScene_Awake_Patch
        {
            /// <summary>
            /// This is static so the setup runs once per session; later scene loads skip it,
            /// because the prefabs it edits persist. Each new scene still gets the dyes and the
            /// station in its own prefab list.
            /// </summary>
            public static bool hasSpawned = false;
            /// <summary>
            /// Runs before ZNetScene.Awake. On every call the dye table's cost (5 Wood, 5 Resin)
            /// and its raven guide are resolved against this scene's prefab list, and the table
            /// plus the items are appended to that list. The hammer and colorizer setup below the
            /// hasSpawned check runs once.
            /// </summary>
            public static void Prefix(ZNetScene __instance)
            {
                if (__instance == null)
                {
                    Debug.LogWarning("WelreRo: No ZnetScene found");
                    return;
                }
                Piece componentPiece = modResourceLoader.dyeTable.GetComponent<Piece>();
                List<Piece.Requirement> requirements = new List<Piece.Requirement>();
                requirements.Add(createReq("Wood", 5, 0, __instance.m_prefabs));
                requirements.Add(createReq("Resin", 5, 0, __instance.m_prefabs));
                componentPiece.m_resources = requirements.ToArray();

                setupRavenGuide(modResourceLoader.dyeTable, __instance.m_prefabs);

				__instance.m_prefabs.AddRange(modResourceLoader.items);
				__instance.m_prefabs.Add(modResourceLoader.dyeTable);
                if (hasSpawned)
                {
                    return;
                }


                GameObject hammer = __instance.m_prefabs.Find(x => x.name == "Hammer");
                // Checked by name so the table is added to the hammer's piece list only when it is
                // not already there.
                GameObject findPiece = hammer.GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces.m_pieces.Find(x => x.name == modResourceLoader.dyeTable.name);

                if (findPiece == null)
                {
                    hammer.GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces.m_pieces.Add(modResourceLoader.dyeTable);
                }

                // colorizerPacks is replaced, not appended to, before the listed pieces are passed
                // to setupColorizer.
                colorizerPacks = ItemSetBuilder.createColorPacks(modResourceLoader);
                foreach (string name in buildPieceNames)
                {
                    GameObject piece = __instance.m_prefabs.Find(x => x.name == name);
                    if (piece != null)
                    {
                        itemSetBuilder.setupColorizer(piece);
                    }
                }
                // Set only after the whole one-time block finishes, so an exception above leaves
                // it false and the block is tried again on the next scene.
                hasSpawned = true;
            }

        }
        /// <summary>
        /// Expects a child named GuidePoint carrying a GuidePoint component and gives it the Ravens
        /// prefab from the list. List.Find yields null if Ravens is absent.
        /// </summary>
        public static void setupRavenGuide(GameObject gameObject, List<GameObject> gameObjects)
        {
            GameObject guidePoint = gameObject.transform.Find("GuidePoint").gameObject;
            guidePoint.GetComponent<GuidePoint>().m_ravenPrefab = gameObjects.Find(x => x.name == "Ravens");
        }
        /// <summary>
        /// Builds one recipe per entry in modResourceLoader.items, and the items argument is used
        /// only to resolve ingredients. Each recipe is named Recipe_ plus the item name, needs the
        /// dye table at level 1, and uses the same table for repair.
        /// </summary>
        public static List<Recipe> createRecipesForDye(List<GameObject> items)
        {
            List<Recipe> recipes = new List<Recipe>();
            foreach (GameObject x in modResourceLoader.items)
            {
                Recipe recipe = ScriptableObject.CreateInstance<Recipe>();
                recipe.name = "Recipe_" + x.name;
                recipe.m_minStationLevel = 1;
                recipe.m_craftingStation = modResourceLoader.dyeTable.GetComponent<CraftingStation>();
                recipe.m_repairStation = recipe.m_craftingStation;
                recipe.m_item = x.GetComponent<ItemDrop>();
                recipe.m_resources = createRecipeResource(x, items);
                recipes.Add(recipe);

            }
            return recipes;
        }
        /// <summary>
        /// Maps a dye name to its ingredients. For example, DyeOrange needs 1 Raspberry and 1
        /// Cloudberry, and DyeWhite needs 2 BoneFragments. Any other name gives an empty array.
        /// </summary>
        public static Piece.Requirement[] createRecipeResource(GameObject item, List<GameObject> items)
        {
            List<Piece.Requirement> requirements = new List<Piece.Requirement>();

            switch (item.name)
            {
                case "DyeBlack":
                    requirements.Add(createReq("Coal", 1, 0, items));
                    break;
                case "DyeBlue":
                    requirements.Add(createReq("Blueberries", 2, 0, items));
                    break;
                case "DyeGreen":
                    requirements.Add(createReq("Guck", 1, 0, items));
                    break;
                case "DyeOrange":
                    requirements.Add(createReq("Raspberry", 1, 0, items));
                    requirements.Add(createReq("Cloudberry", 1, 0, items));
                    break;
                case "DyePurple":
                    requirements.Add(createReq("Raspberry", 1, 0, items));
                    requirements.Add(createReq("Blueberries", 1, 0, items));
                    break;
                case "DyeRed":
                    requirements.Add(createReq("Bloodbag", 1, 0, items));
                    break;
                case "DyeWhite":
                    requirements.Add(createReq("BoneFragments", 2, 0, items));
                    break;
                case "DyeYellow":
                    requirements.Add(createReq("Cloudberry", 2, 0, items));
                    break;
            }

            return requirements.ToArray();
        }
        /// <summary>
        /// Builds one requirement with m_recover set to true. The item comes from FindItem, so a
        /// missing name falls back to Wood. Every caller here passes 0 for amountPerLevel.
        /// </summary>
        public static Piece.Requirement createReq(string name, int amount, int amountPerLevel, List<GameObject> items)
        {
            Piece.Requirement requirement = new Piece.Requirement();
            requirement.m_recover = true;
            ItemDrop itemDrop = FindItem(name, items).GetComponent<ItemDrop>();
            requirement.m_resItem = itemDrop;
            requirement.m_amount = amount;
            requirement.m_amountPerLevel = amountPerLevel;
            return requirement;
        }
        /// <summary>
        /// Looks up an item by exact prefab name. When it is absent, logs a warning and returns the
        /// Wood prefab from the same list instead.
        /// </summary>
        public static GameObject FindItem(string name, List<GameObject> items)
        {
            GameObject item = items.Find(x => x.name == name);
            if (item == null)
            {
                Debug.LogWarning("Item Not Found - " + name + ", Replaced With Wood");
                return items.Find(x => x.name == "Wood");
            }
            if (item != null)
                return item;

            Debug.LogWarning("Item Not Found At All - " + name + ", Replaced With Wood");

            return items.Find(x => x.name == "Wood");
        }
    }
}
