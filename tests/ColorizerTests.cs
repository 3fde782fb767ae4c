/*
 * Checks BannerColorizer from start to end. Each test starts the plug-in with Plugin.Start, places
 * pieces through GameWorld and gives a fresh Humanoid items through PlayerWith. It then reads the
 * results from the cloth renderers, the hover text, the player's last message and inventory, and
 * the piece's ZDO. Cloth paths such as "default" and "new/cloth" follow each piece's own child
 * layout. Wards live in PrivateArea's static list, so a test that adds one must destroy it again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace WelreRo.Tests
{
    public class ColorizerTests
    {
        /// <summary>
        /// The path follows child names step by step. A missing step makes Find return null, so the
        /// GetComponent call then throws.
        /// </summary>
        private static Material Cloth(GameObject piece, string path) => piece.transform.Find(path).GetComponent<MeshRenderer>().sharedMaterial;

        /// <summary>
        /// Each named item becomes its own stack of 1. An unknown name makes GetItemPrefab return
        /// null, and AddItem then fails on that null prefab.
        /// </summary>
        private static (Humanoid, ItemDrop.ItemData[]) PlayerWith(params string[] items)
        {
            Humanoid player = new GameObject("Player").AddComponent<Humanoid>();
            return (player, items.Select(n => player.GetInventory().AddItem(ObjectDB.instance.GetItemPrefab(n), 1)).ToArray());
        }

        [Fact]
        public void ADyePaintsThePieceStoresItAndIsConsumed()
        {
            ModResourceLoader loader = Plugin.Start();
            GameObject banner = GameWorld.Place("piece_banner01");
            // A second banner of the same kind shows that painting one piece leaves the other
            // piece's cloth black.
            GameObject other = GameWorld.Place("piece_banner01");
            BannerColorizer colorizer = banner.GetComponent<BannerColorizer>();
            Assert.Contains("[Current dye] black)", colorizer.GetHoverText());
            Assert.Contains("Default dye</color>] black)", colorizer.GetHoverText());
            Assert.Equal("black", Cloth(banner, "default").name);
            (Humanoid player, ItemDrop.ItemData[] items) = PlayerWith("DyeRed");

            Assert.True(colorizer.UseItem(player, items[0]));

            Assert.Equal("$msg_added DyeRed", player.m_lastMessage);
            Assert.Equal(0, player.GetInventory().CountItems("DyeRed"));
            Assert.Contains("[Current dye] red)", colorizer.GetHoverText());
            Assert.Equal("red", Cloth(banner, "default").name);
            Assert.Equal("Custom/Piece", Cloth(banner, "default").shader.name);
            // The painted cloth is a separate material, not the loader's own, and the loader's
            // material keeps its name.
            Assert.NotSame(loader.banner01red, Cloth(banner, "default"));
            Assert.Equal("red", loader.banner01red.name);
            Assert.Equal("black", Cloth(other, "default").name);
            ZDO zdo = banner.GetComponent<ZNetView>().GetZDO();
            Assert.Equal("red", zdo.GetString("colorizerSet"));
            Assert.True(zdo.GetBool("colorizerIsActive"));
            // A new piece built from the same ZDO must come back red, reading only colorizerSet
            // and colorizerIsActive. It must also get a material object of its own.
            GameObject loaded = GameWorld.Place("piece_banner01", zdo);
            Assert.Contains("[Current dye] red)", loaded.GetComponent<BannerColorizer>().GetHoverText());
            Assert.Equal("red", Cloth(loaded, "default").name);
            Assert.NotSame(Cloth(banner, "default"), Cloth(loaded, "default"));
        }

        [Fact]
        public void AnUnsupportedPieceStillShowsItsHoverText()
        {
            Plugin.Start();
            GameObject sign = new GameObject("piece_sign");
            sign.AddComponent<Piece>().m_name = "$piece_sign";
            sign.AddComponent<ZNetView>();

            // piece_sign is not one of the recoloured layouts, yet its hover text still starts
            // with the piece name and a line break.
            Assert.StartsWith("$piece_sign\n", sign.AddComponent<BannerColorizer>().GetHoverText());
        }

        [Fact]
        public void TheSameDyeOrAnItemThatIsNoDyeIsRefused()
        {
            Plugin.Start();
            GameObject carpet = GameWorld.Place("jute_carpet");
            BannerColorizer colorizer = carpet.GetComponent<BannerColorizer>();
            (Humanoid player, ItemDrop.ItemData[] items) = PlayerWith("DyeRed", "Wood");

            // The jute carpet starts red, so DyeRed is the dye it already has and Wood is no dye
            // at all. Both are refused with $msg_wrongitem, and nothing is taken.
            foreach (ItemDrop.ItemData item in items)
            {
                player.m_lastMessage = null;
                Assert.False(colorizer.UseItem(player, item));
                Assert.Equal("$msg_wrongitem", player.m_lastMessage);
                Assert.Equal(1, player.GetInventory().CountItems(item.m_shared.m_name));
            }
            Assert.Equal("red", carpet.GetComponent<ZNetView>().GetZDO().GetString("colorizerSet"));
        }

        [Fact]
        public void InAWardWithoutAccessTheDyeIsHandledButNothingIsPainted()
        {
            Plugin.Start();
            // The ward's default radius of 10 covers a door placed at the same point.
            // m_localPlayerPermitted defaults to false, so the player has no access.
            Vector3 place = new Vector3(500, 0, 0);
            GameObject ward = new GameObject("guard_stone");
            ward.transform.position = place;
            ward.AddComponent<PrivateArea>();
            try
            {
                GameObject door = GameWorld.Place("piece_cloth_hanging_door", position: place);
                (Humanoid player, ItemDrop.ItemData[] items) = PlayerWith("DyeBlue");

                // The use still counts as handled, yet no message is shown, no dye is taken and
                // the cloth stays red.
                Assert.True(door.GetComponent<BannerColorizer>().UseItem(player, items[0]));

                Assert.Null(player.m_lastMessage);
                Assert.Equal(1, player.GetInventory().CountItems("DyeBlue"));
                Assert.Equal("red", Cloth(door, "new/cloth").name);
            }
            finally
            {
                // Without this the ward would stay in the static list and block pieces near this
                // point in later tests.
                Object.Destroy(ward);
            }
        }

        [Theory]
        [InlineData("piece_cloth_hanging_door")]
        [InlineData("piece_cloth_hanging_door_blue")]
        [InlineData("piece_cloth_hanging_door_blue2")]
        [InlineData("jute_carpet_blue")]
        public void EachLayoutPaintsItsClothAndNothingElse(string name)
        {
            Plugin.Start();
            GameObject piece = GameWorld.Place(name);
            (Humanoid player, ItemDrop.ItemData[] items) = PlayerWith("DyeYellow");

            Assert.True(piece.GetComponent<BannerColorizer>().UseItem(player, items[0]));

            MeshRenderer[] renderers = piece.GetComponentsInChildren<MeshRenderer>();
            // Every renderer except those named frame must turn yellow, and frames must keep a
            // null material, so a layout that paints its frame fails.
            Assert.All(renderers.Where(r => r.name != "frame"), r => Assert.Equal("yellow", r.sharedMaterial?.name));
            Assert.All(renderers.Where(r => r.name == "frame"), r => Assert.Null(r.sharedMaterial));
        }
    }
}
