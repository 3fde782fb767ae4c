/*
 * Checks how the plugin registers its dyes, dye recipes and status effects in the game's ObjectDB.
 * Each test starts the plugin through Plugin.Start and then inspects the shared ObjectDB.instance.
 * Tests that swap that instance or add entries to it restore it in a finally block or remove what
 * they added. Unwoken builds databases with set contents, so the Awake postfix and CopyOtherDB can
 * be fed databases that are incomplete or already filled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace WelreRo.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// Unity does not call Awake on a component added to an inactive GameObject, so the
        /// returned database holds exactly the lists assigned here.
        /// </summary>
        private static ObjectDB Unwoken(List<GameObject> items, List<Recipe> recipes)
        {
            GameObject holder = new GameObject("_Unwoken");
            holder.SetActive(false);
            ObjectDB db = holder.AddComponent<ObjectDB>();
            db.m_items = items;
            db.m_recipes = recipes;
            return db;
        }

        [Fact]
        public void DyesAndTheirRecipesJoinTheDatabaseOnce()
        {
            ModResourceLoader loader = Plugin.Start();
            ObjectDB db = ObjectDB.instance;

            Assert.All(loader.items, dye => Assert.Same(dye, db.GetItemPrefab(dye.name)));
            // Each dye must be found by name and appear in m_items exactly once, so a second
            // registration fails the Single check.
            Assert.All(loader.items, dye => Assert.Single(db.m_items, i => i == dye));
            List<Recipe> recipes = db.m_recipes.Where(r => r.name.StartsWith("Recipe_Dye")).ToList();
            // There is one recipe per dye, named "Recipe_" plus the prefab name and in prefabNames
            // order; the indexed checks below rely on that order.
            Assert.Equal(loader.prefabNames.Select(n => "Recipe_" + n), recipes.Select(r => r.name));
            CraftingStation station = loader.dyeTable.GetComponent<CraftingStation>();
            Assert.All(recipes, r => Assert.Same(station, r.m_craftingStation));
            Assert.All(recipes, r => Assert.Same(station, r.m_repairStation));
            Assert.All(recipes, r => Assert.Equal(1, r.m_minStationLevel));
            Assert.All(recipes.SelectMany(r => r.m_resources), q => Assert.True(q.m_recover));
            Assert.All(recipes.SelectMany(r => r.m_resources), q => Assert.Same(db.GetItemPrefab(q.m_resItem.name), q.m_resItem.gameObject));
            Assert.Equal(new[] { "Raspberry 1", "Cloudberry 1" }, recipes[3].m_resources.Select(q => q.m_resItem.name + " " + q.m_amount));
            Assert.Equal(new[] { "BoneFragments 2" }, recipes[6].m_resources.Select(q => q.m_resItem.name + " " + q.m_amount));
            Assert.Same(loader.items[3].GetComponent<ItemDrop>(), db.GetRecipe(loader.items[3].GetComponent<ItemDrop>().m_itemData).m_item);

            // These counts are the baseline: running the postfix again and merging a database with
            // the same contents must add nothing.
            int items = db.m_items.Count, recipeCount = db.m_recipes.Count;
            Launch.ObjectDB_Awake_Patch.Postfix();
            db.CopyOtherDB(Unwoken(new List<GameObject>(db.m_items), new List<Recipe>(db.m_recipes)));
            Assert.Equal(items, db.m_items.Count);
            Assert.Equal(recipeCount, db.m_recipes.Count);
            Assert.Same(loader.items[0], db.GetItemPrefab("DyeBlack"));
        }

        [Fact]
        public void ADatabaseThatIsNotReadyGetsNothing()
        {
            Plugin.Start();
            ObjectDB live = ObjectDB.instance;
            // This list holds only Wood. The three databases have no items, no recipes, or this
            // cut-down item list, and each must be left untouched.
            List<GameObject> noAmber = live.m_items.Where(i => i.name == "Wood").ToList();
            ObjectDB[] notReady =
            {
                Unwoken(new List<GameObject>(), live.m_recipes.Where(r => r.name == "Recipe_Hammer").ToList()),
                Unwoken(new List<GameObject>(live.m_items), new List<Recipe>()),
                Unwoken(noAmber, live.m_recipes.Where(r => r.name == "Recipe_Hammer").ToList())
            };
            try
            {
                foreach (ObjectDB db in notReady)
                {
                    int items = db.m_items.Count, recipes = db.m_recipes.Count;
                    // Swapping the global instance is what points the postfix and AddStatuseffects
                    // at the database under test.
                    ObjectDB.instance = db;
                    Launch.ObjectDB_Awake_Patch.Postfix();
                    Launch.databaseAddMethods.AddStatuseffects(new List<StatusEffect> { ScriptableObject.CreateInstance<StatusEffect>() });
                    Assert.Equal(items, db.m_items.Count);
                    Assert.Equal(recipes, db.m_recipes.Count);
                    Assert.Empty(db.m_StatusEffects);
                }
            }
            finally
            {
                // Puts the live database back so later tests see the registered dyes.
                ObjectDB.instance = live;
            }
        }

        [Fact]
        public void AMissingIngredientBecomesWoodWithAWarning()
        {
            ModResourceLoader loader = Plugin.Start();
            // Coal is removed only from this lookup list; the first dye's single ingredient is
            // then expected to fall back to Wood.
            List<GameObject> noCoal = ObjectDB.instance.m_items.Where(i => i.name != "Coal").ToList();
            Piece.Requirement[] requirements = null;

            string logs = Plugin.Logs(() => requirements = Launch.createRecipeResource(loader.items[0], noCoal));

            Assert.Equal("Wood", Assert.Single(requirements).m_resItem.name);
            Assert.Contains("[Warning] Item Not Found - Coal, Replaced With Wood", logs);
        }

        [Fact]
        public void StatusEffectsJoinOnceAndANullOneLogsAnError()
        {
            Plugin.Start();
            StatusEffect rested = ScriptableObject.CreateInstance<StatusEffect>();
            StatusEffect wet = ScriptableObject.CreateInstance<StatusEffect>();
            rested.name = "Rested";
            wet.name = "Wet";

            // The list holds a duplicate and a null: rested must be added once, the null must log
            // an error, and wet after it must still be added.
            string logs = Plugin.Logs(() => Launch.databaseAddMethods.AddStatuseffects(new List<StatusEffect> { rested, rested, null, wet }));

            Assert.Single(ObjectDB.instance.m_StatusEffects, s => s == rested);
            Assert.Single(ObjectDB.instance.m_StatusEffects, s => s == wet);
            Assert.Contains("[Error  ] WelreRo:  Status not found", logs);
            // Removes the added effects so other tests sharing the database do not see them.
            ObjectDB.instance.m_StatusEffects.RemoveAll(s => s == rested || s == wet);
        }
    }
}
