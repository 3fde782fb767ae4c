/*
 * Exercises the helpers on hand-built GameObjects, without starting the plugin: damage edits on
 * items, build piece targeting and material modifiers, effect prefab swapping and shader
 * replacement. Each object gets only the components a helper reads. Components are often added by
 * reflection through the generic AddComponent, so one local builder can cover many types.
 * Plugin.Logs captures log output so the warnings for missing names can be asserted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ZallaTro;
using Xunit;
using Modifier = HitData.DamageModifier;

namespace WelreRo.Tests
{
    public class HelperTests
    {
        [Fact]
        public void ItemEditsSetSpiritDamageAndSkipAMissingName()
        {
            // draugr_axe is not in this list, so the editor has one name it cannot find and must
            // log a warning for instead of failing.
            string[] names = { "draugr_sword", "draugr_bow", "skeleton_bow", "skeleton_mace", "skeleton_sword2", "imp_fireball_attack", "GoblinKing_Beam" };
            List<GameObject> attacks = names.Select(n => new GameObject(n)).ToList();
            // Every attack starts at 5 blunt and 3 spirit, so any other value below was set by the
            // editor.
            attacks.ForEach(a => a.AddComponent<ItemDrop>().m_itemData.m_shared.m_damages = new HitData.DamageTypes { m_blunt = 5, m_spirit = 3 });

            string logs = Plugin.Logs(() => new ItemEdits().editItems(attacks));

            HitData.DamageTypes[] damages = attacks.Select(a => a.GetComponent<ItemDrop>().m_itemData.m_shared.m_damages).ToArray();
            // Results follow name order: spirit goes from 25 for draugr_sword down to 10 for
            // skeleton_bow and the fireball. Only skeleton_mace (25) and imp_fireball_attack (15)
            // have their blunt changed from 5.
            Assert.Equal(new float[] { 25, 15, 10, 20, 20, 10, 20 }, damages.Select(d => d.m_spirit));
            Assert.Equal(new float[] { 5, 5, 5, 25, 5, 15, 5 }, damages.Select(d => d.m_blunt));
            Assert.Contains("[Warning] Could not find: draugr_axe", logs);
        }

        [Fact]
        public void BuildPiecesBecomeTargetsAndTakeModifiersByMaterial()
        {
            // Builds a Piece with a WearNTear of the given material and one extra component of the
            // given type. Its chop, pickaxe and fire modifiers all start Immune, so any modifier
            // still Immune afterwards was left alone.
            GameObject Build(WearNTear.MaterialType material, System.Type kind)
            {
                GameObject piece = new GameObject(material.ToString());
                piece.AddComponent<Piece>();
                piece.AddComponent<WearNTear>().m_materialType = material;
                piece.GetComponent<WearNTear>().m_damages = new HitData.DamageModifiers { m_chop = Modifier.Immune, m_pickaxe = Modifier.Immune, m_fire = Modifier.Immune };
                typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(kind).Invoke(piece, null);
                return piece;
            }
            List<GameObject> pieces = new List<GameObject>
            {
                Build(WearNTear.MaterialType.Wood, typeof(Door)),
                Build(WearNTear.MaterialType.Stone, typeof(CraftingStation)),
                Build(WearNTear.MaterialType.Iron, typeof(StationExtension)),
                Build(WearNTear.MaterialType.HardWood, typeof(Container)),
                Build(WearNTear.MaterialType.Marble, typeof(MeshRenderer))
            };
            // A sign with a Door but no WearNTear; it is expected not to become a primary target.
            GameObject noWear = new GameObject("sign");
            noWear.AddComponent<Piece>();
            noWear.AddComponent<Door>();
            pieces.Add(noWear);

            new BuildPieceTargeting().changePieceTargeting(pieces);

            // Door, CraftingStation and StationExtension pieces become primary targets; the
            // Container, the plain renderer and the sign do not.
            Assert.Equal(new[] { true, true, true, false, false, false }, pieces.Select(p => p.GetComponent<Piece>().m_primaryTarget));
            // Tuples are (chop, pickaxe, fire). For example, Wood becomes very weak to chop and
            // fire, Stone becomes very resistant to fire, and Marble keeps all three Immune.
            Assert.Equal(new[]
            {
                (Modifier.VeryWeak, Modifier.Normal, Modifier.VeryWeak),
                (Modifier.Resistant, Modifier.VeryWeak, Modifier.VeryResistant),
                (Modifier.VeryResistant, Modifier.Weak, Modifier.Normal),
                (Modifier.Weak, Modifier.Resistant, Modifier.Weak),
                (Modifier.Immune, Modifier.Immune, Modifier.Immune)
            }, pieces.Take(5).Select(p => p.GetComponent<WearNTear>().m_damages).Select(d => (d.m_chop, d.m_pickaxe, d.m_fire)));
        }

        [Fact]
        public void EffectsWithASameNamedPrefabAreSwappedAndOthersKept()
        {
            // replacement and old share the name vfx_hit, and the swap matches on that name;
            // sfx_other has no counterpart and must be kept.
            GameObject replacement = new GameObject("vfx_hit"), old = new GameObject("vfx_hit"), unmatched = new GameObject("sfx_other");
            FxReplacment fx = new FxReplacment();
            // vfx_unused matches nothing in any list and must not appear after replacement.
            fx.setInstance(new List<GameObject> { replacement, new GameObject("vfx_unused") });
            List<object> holders = new List<object>();
            GameObject With(params System.Type[] kinds)
            {
                GameObject go = new GameObject("target");
                foreach (System.Type kind in kinds)
                {
                    object component = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(kind).Invoke(go, null);
                    // For an ItemDrop the effect lists sit on the shared item data, so that object
                    // is recorded instead of the component.
                    holders.Add(component is ItemDrop drop ? drop.m_itemData.m_shared : component);
                }
                return go;
            }
            GameObject spawner = With(typeof(SpawnArea), typeof(Destructible), typeof(Projectile));
            GameObject plant = With(typeof(Pickable), typeof(Destructible), typeof(MineRock5), typeof(MineRock));
            GameObject monster = With(typeof(Humanoid), typeof(FootStep));
            GameObject item = With(typeof(ItemDrop));
            GameObject piece = With(typeof(Piece), typeof(WearNTear));
            // Finds the public EffectList fields of a holder; the setup and the checks both rely
            // on this same query.
            IEnumerable<FieldInfo> Lists(object holder) => holder.GetType().GetFields().Where(f => f.FieldType == typeof(EffectList));
            foreach (object holder in holders)
            {
                foreach (FieldInfo field in Lists(holder))
                {
                    // Each field gets a fresh two-entry list, with one entry to be swapped and one
                    // to be kept.
                    field.SetValue(holder, new EffectList { m_effectPrefabs = new[] { new EffectList.EffectData { m_prefab = old }, new EffectList.EffectData { m_prefab = unmatched } } });
                }
            }
            // Footstep effects hold plain prefab arrays rather than EffectLists, so they get their
            // own entry and their own check.
            monster.GetComponent<FootStep>().m_effects.Add(new FootStep.StepEffect { m_effectPrefabs = new[] { old, unmatched } });

            fx.ReplaceOnObject(spawner);
            fx.ReplaceOnVegetation(plant);
            fx.ReplaceOnMonster(monster);
            fx.ReplaceOnItem(item);
            fx.ReplaceFxOnPiece(piece);

            // Guards the reflection query itself: if it found no fields, the All check below would
            // pass on an empty set.
            Assert.Equal(32, holders.Sum(h => Lists(h).Count()));
            Assert.All(holders.SelectMany(h => Lists(h).Select(f => (EffectList)f.GetValue(h))), list =>
                Assert.Equal(new[] { replacement, unmatched }, list.m_effectPrefabs.Select(e => e.m_prefab)));
            Assert.Equal(new[] { replacement, unmatched }, monster.GetComponent<FootStep>().m_effects[0].m_effectPrefabs);
        }

        [Fact]
        public void PlaceholderShadersAreSwappedForTheGamesByTheirNamingRules()
        {
            ShaderReplacment replacment = new ShaderReplacment();
            replacment.findShadersByName();
            // Only the names that Shader.Find resolves are kept, in shaderlist order. The range
            // check needs at least two found and at least one name in the list missing.
            Assert.Equal(replacment.shaderlist.Where(n => Shader.Find(n) != null), replacment.shaders.Select(s => s.name));
            Assert.Contains("Custom/Piece", replacment.shaders.Select(s => s.name));
            Assert.InRange(replacment.shaders.Count, 2, replacment.shaderlist.Length - 1);

            Material Made(string shader) => new Material(new Shader(shader));
            GameObject banner = new GameObject("banner");
            // The null entry checks that an empty material slot is skipped rather than failing the
            // whole renderer.
            Material[] shared = { Made("Brivovel/Piece"), Made("Standard"), Made("Brivovel/Water"), null };
            banner.AddComponent<MeshRenderer>().sharedMaterials = shared;
            // The rug is a child of the banner, so replacing on the banner must reach child
            // renderers too.
            GameObject rug = new GameObject("rug") { transform = { parent = banner.transform } };
            rug.AddComponent<MeshRenderer>().sharedMaterial = Made("Brivovel/Rug");
            string logs = Plugin.Logs(() => replacment.ReplaceShadersInObject(banner));
            // "Brivovel/Piece" becomes "Custom/Piece". Standard has no such prefix and stays.
            // "Brivovel/Water" also stays because Custom/Water cannot be found, which logs the
            // warning checked below.
            Assert.Equal(new[] { "Custom/Piece", "Standard", "Brivovel/Water" }, shared.Take(3).Select(m => m.shader.name));
            Assert.Equal("Custom/Rug", rug.GetComponent<MeshRenderer>().sharedMaterial.shader.name);
            Assert.Contains("[Warning] Shader not found Custom/Water", logs);

            // setProperValue covers names that do not map by a plain prefix swap; both Standard
            // Unlit forms, for example, end up on Particles/Standard Unlit2.
            string Swapped(string shader) => replacment.setProperValue(Made(shader), shader).shader.name;
            Assert.Equal("Lux Lit Particles/ Bumped", Swapped("Brivovel/ Bumped"));
            Assert.Equal("Lux Lit Particles/ Tess Bumped", Swapped("Brivovel/ Tess Bumped"));
            Assert.Equal("Particles/Standard Unlit2", Swapped("Brivovel/Standard Unlit"));
            Assert.Equal("Particles/Standard Unlit2", Swapped("Brivovel/Standard Unlit2"));
            Assert.Equal("Particles/Standard Surface2", Swapped("Brivovel/Standard Surface2"));

            // On a dedicated server no shader is swapped, whether through setProperValue or
            // ReplaceShadersInObject.
            ZNet.m_isDedicated = true;
            try
            {
                Assert.Equal("Brivovel/Piece", Swapped("Brivovel/Piece"));
                rug.GetComponent<MeshRenderer>().sharedMaterial = Made("Brivovel/Rug");
                replacment.ReplaceShadersInObject(rug);
                Assert.Equal("Brivovel/Rug", rug.GetComponent<MeshRenderer>().sharedMaterial.shader.name);
            }
            finally
            {
                // Resets the static flag so other tests run as a client.
                ZNet.m_isDedicated = false;
            }
        }
    }
}
