/*
 * Checks what ZNetScene's Awake does once the plugin has started. The dye station's build cost and
 * guide raven are taken from the scene, and the dyes and station become scene prefabs and a Hammer
 * build piece. Every piece in Launch.buildPieceNames gets a BannerColorizer and one ColorizerPack
 * per colour. The second test wakes a fresh scene to check that prefab registration repeats but
 * the one-time setup does not.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace WelreRo.Tests
{
    public class SceneTests
    {
        /// <summary>
        /// The build pieces offered by the scene's Hammer item.
        /// </summary>
        private static List<GameObject> HammerPieces() =>
            ZNetScene.instance.GetPrefab("Hammer").GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces.m_pieces;

        [Fact]
        public void SceneWakeSetsUpTheStationAndTheColorizers()
        {
            ModResourceLoader loader = Plugin.Start();
            ZNetScene scene = ZNetScene.instance;

            Piece station = loader.dyeTable.GetComponent<Piece>();
            Assert.Equal(new[] { "Wood 5", "Resin 5" }, station.m_resources.Select(r => r.m_resItem.name + " " + r.m_amount));
            Assert.All(station.m_resources, r => Assert.Same(scene.GetPrefab(r.m_resItem.name), r.m_resItem.gameObject));
            Assert.All(station.m_resources, r => Assert.True(r.m_recover));
            Assert.Same(scene.GetPrefab("Ravens"), loader.dyeTable.transform.Find("GuidePoint").GetComponent<GuidePoint>().m_ravenPrefab);
            Assert.All(loader.items.Append(loader.dyeTable), p => Assert.Single(scene.m_prefabs, x => x == p));
            Assert.Single(HammerPieces(), p => p == loader.dyeTable);

            // Each listed piece must have eight packs, one per colour in this order, paired with
            // the dyes in prefabNames order.
            Assert.Equal(128, Launch.colorizerPacks.Count);
            string[] colours = { "black", "blue", "green", "orange", "purple", "red", "white", "yellow" };
            foreach (string name in Launch.buildPieceNames)
            {
                GameObject prefab = scene.GetPrefab(name);
                Assert.NotNull(prefab.GetComponent<BannerColorizer>());
                List<ColorizerPack> packs = Launch.colorizerPacks.FindAll(p => p.buildPieceName == name);
                Assert.Equal(colours, packs.Select(p => p.skin));
                Assert.Equal(loader.prefabNames, packs.Select(p => p.dyeItem.name));
                Assert.All(packs, p => Assert.NotNull(p.body));
                // Only jute carpet pieces carry the rug materials, and all of their packs must
                // have both of them.
                Assert.Equal(name.StartsWith("jute_carpet"), packs.All(p => p.rugmain != null && p.rugdestruction != null));
                // Setup is expected to leave every renderer under the piece without a shared
                // material.
                Assert.All(prefab.GetComponentsInChildren<MeshRenderer>(), r => Assert.Null(r.sharedMaterial));
            }
        }

        [Fact]
        public void ASecondSceneGetsTheDyesAndStationButNoSecondSetup()
        {
            ModResourceLoader loader = Plugin.Start();
            ZNetScene live = ZNetScene.instance;
            GameObject holder = new GameObject("_SecondScene");
            // The holder starts inactive so the scene's Awake waits until m_prefabs, without the
            // dyes and station, is in place.
            holder.SetActive(false);
            ZNetScene second = holder.AddComponent<ZNetScene>();
            second.m_prefabs = live.m_prefabs.Where(p => !loader.items.Contains(p) && p != loader.dyeTable).ToList();
            try
            {
                // Activating runs Awake. The dyes and station must be registered again, while the
                // Hammer entry, the 128 packs and the single colorizer per piece stay unchanged.
                holder.SetActive(true);

                Assert.Same(second, ZNetScene.instance);
                Assert.All(loader.items.Append(loader.dyeTable), p => Assert.Single(second.m_prefabs, x => x == p));
                Assert.Single(HammerPieces(), p => p == loader.dyeTable);
                Assert.Equal(128, Launch.colorizerPacks.Count);
                Assert.All(Launch.buildPieceNames, n => Assert.Single(second.GetPrefab(n).GetComponentsInChildren<BannerColorizer>()));
            }
            finally
            {
                // Puts the live scene back for other tests.
                ZNetScene.instance = live;
            }
        }
    }
}
