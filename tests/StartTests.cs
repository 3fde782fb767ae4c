/*
 * Checks what Plugin.Start leaves behind: dye prefabs and the dye station loaded with their
 * components, material fields on the game's shaders, and a hidden container for cloned prefabs.
 * The second test checks that the Harmony patches go away on OnDestroy.
 */
using System.Linq;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace WelreRo.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLoadsTheBundleWithTheGamesShadersAndPatches()
        {
            ModResourceLoader loader = Plugin.Start();

            Assert.Equal(loader.prefabNames, loader.items.Select(i => i.name));
            Assert.Equal(loader.prefabNames, loader.items.Select(i => i.GetComponent<ItemDrop>().m_itemData.m_shared.m_name));
            Assert.NotNull(loader.dyeTable.GetComponent<Piece>());
            Assert.NotNull(loader.dyeTable.GetComponent<CraftingStation>());
            Assert.NotNull(loader.dyeTable.transform.Find("GuidePoint").GetComponent<GuidePoint>());
            // Reads every public Material field of the loader by reflection: there must be 160,
            // with juteCarpet ones on Custom/Rug and the rest on Custom/Piece.
            var materials = typeof(ModResourceLoader).GetFields().Where(f => f.FieldType == typeof(Material))
                .ToDictionary(f => f.Name, f => (Material)f.GetValue(loader));
            Assert.Equal(160, materials.Count);
            Assert.All(materials, m => Assert.Equal(m.Key.StartsWith("juteCarpet") ? "Custom/Rug" : "Custom/Piece", m.Value.shader.name));
            Assert.Equal("black", loader.banner01black.name);

            Assert.False(Launch.PrefabContainer.activeSelf);
            Assert.Same(Launch.RootObject.transform, Launch.PrefabContainer.transform.parent);
            // A clone is placed under the inactive container, so it is inactive in the hierarchy
            // even though its own active flag is not checked.
            GameObject template = Launch.cloneMe(loader.dyeTable, "dyestation_template");
            Assert.Same(Launch.PrefabContainer.transform, template.transform.parent);
            Assert.Equal("dyestation_template", template.name);
            Assert.False(template.activeInHierarchy);
        }

        [Fact]
        public void OnDestroyRemovesThePluginsPatches()
        {
            Plugin.Start();
            var patched = new[] { AccessTools.Method(typeof(ObjectDB), "Awake"), AccessTools.Method(typeof(ObjectDB), "CopyOtherDB"), AccessTools.Method(typeof(ZNetScene), "Awake") };
            Assert.All(patched, m => Assert.Contains(Launch.PluginGUID, Harmony.GetPatchInfo(m).Owners));
            try
            {
                Object.Destroy(Plugin.Loader.GetComponent<Launch>());
                // GetPatchInfo can return null once a method has no patches left, hence the
                // fallback to an empty array.
                Assert.All(patched, m => Assert.DoesNotContain(Launch.PluginGUID, (Harmony.GetPatchInfo(m)?.Owners.ToArray() ?? new string[0])));
            }
            finally
            {
                // Reapplies the plugin's patches so later tests in the same process still run with
                // them.
                new Harmony(Launch.PluginGUID).PatchAll(typeof(Launch).Assembly);
            }
        }
    }
}
