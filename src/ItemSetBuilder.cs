/*
 * Builds a shared, process-wide table of ColorizerPack entries and attaches a BannerColorizer
 * component to given GameObjects. The static createColorPacks walks a fixed list of sixteen target
 * piece names (strings such as piece_banner01 or jute_carpet), pairing each with eight color
 * skins. For each pair it picks a material from the loader and looks up the dye item by name. It
 * hands each combination to buildPack, which wraps it in a ColorizerPack and appends it to the
 * static colorizerPacks list. The method then returns that same list object. setupColorizer works
 * on one GameObject: it adds a new BannerColorizer and calls filterPacks on it straight away.
 */
using BepInEx;
using HarmonyLib;
using System.Collections.Generic;
using System.Reflection.Emit;
using UnityEngine;

namespace WelreRo
{
    /// <summary>
    /// Two independent halves share this class. One is the static createColorPacks/buildPack pair,
    /// which fills the class-wide list and needs no instance, so it can be called as
    /// ItemSetBuilder.createColorPacks(loader). The other is the instance method setupColorizer,
    /// which acts on a single GameObject passed in by the caller.
    /// </summary>
    public class ItemSetBuilder
    {
        public List<GameObject> prefabs = new List<GameObject>();
        /// <summary>
        /// Starts as null and is not read by anything in this class. createColorPacks is static and
        /// takes its loader as a parameter, so setting this field has no effect on the packs that
        /// get built.
        /// </summary>
        public ModResourceLoader modResourceLoader = null;
        /// <summary>
        /// Static, so one list is shared by every ItemSetBuilder instance and every caller of
        /// createColorPacks. It lives for as long as the class is loaded. Entries are only ever
        /// appended here, and nothing in this class removes or clears them.
        /// </summary>
        public static List<ColorizerPack> colorizerPacks = new List<ColorizerPack>();

        /// <summary>
        /// Needs a non-null loader whose items list is non-null; otherwise the first lookup throws
        /// a NullReferenceException and no packs are added. Material fields on the loader are
        /// passed through as they are, so a null material becomes a null body in its pack. Each
        /// call appends exactly 128 packs: sixteen piece names times eight colors. Calling it a
        /// second time leaves every piece/color pair in the list twice. Entries are grouped by
        /// piece, and colors always come in the order black, blue, green, orange, purple, red,
        /// white, yellow.
        /// </summary>
        public static List<ColorizerPack> createColorPacks(ModResourceLoader modResourceLoader)
        {
            // Starting from an empty list, the entry for piece index p and color index c lands at
            // p * 8 + c. For example, piece_banner03 (p = 2) in red (c = 5) sits at 2 * 8 + 5 =
            // 21, and jute_carpet_blue (p = 15) in yellow (c = 7) is the last entry at 127. Each
            // Find is a linear, exact, case-sensitive match on the GameObject name, so the eight
            // dye names are each searched sixteen times. When no item has the name, List.Find
            // returns null, and that null becomes the pack's dye item.
            buildPack(modResourceLoader.banner01black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner01", "black");
            buildPack(modResourceLoader.banner01blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner01", "blue");
            buildPack(modResourceLoader.banner01green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner01", "green");
            buildPack(modResourceLoader.banner01orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner01", "orange");
            buildPack(modResourceLoader.banner01purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner01", "purple");
            buildPack(modResourceLoader.banner01red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner01", "red");
            buildPack(modResourceLoader.banner01white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner01", "white");
            buildPack(modResourceLoader.banner01yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner01", "yellow");
            // From here to the hanging-door lines, each group of eight repeats the same pattern as
            // piece_banner01. The only changes are the loader field prefix (banner02, banner03 and
            // so on) and the piece name string. The dye lookups and skin strings stay identical
            // across groups, so a new color has to be added to every group to keep the p * 8 + c
            // layout.
            buildPack(modResourceLoader.banner02black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner02", "black");
            buildPack(modResourceLoader.banner02blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner02", "blue");
            buildPack(modResourceLoader.banner02green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner02", "green");
            buildPack(modResourceLoader.banner02orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner02", "orange");
            buildPack(modResourceLoader.banner02purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner02", "purple");
            buildPack(modResourceLoader.banner02red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner02", "red");
            buildPack(modResourceLoader.banner02white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner02", "white");
            buildPack(modResourceLoader.banner02yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner02", "yellow");
            buildPack(modResourceLoader.banner03black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner03", "black");
            buildPack(modResourceLoader.banner03blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner03", "blue");
            buildPack(modResourceLoader.banner03green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner03", "green");
            buildPack(modResourceLoader.banner03orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner03", "orange");
            buildPack(modResourceLoader.banner03purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner03", "purple");
            buildPack(modResourceLoader.banner03red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner03", "red");
            buildPack(modResourceLoader.banner03white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner03", "white");
            buildPack(modResourceLoader.banner03yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner03", "yellow");
            buildPack(modResourceLoader.banner04black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner04", "black");
            buildPack(modResourceLoader.banner04blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner04", "blue");
            buildPack(modResourceLoader.banner04green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner04", "green");
            buildPack(modResourceLoader.banner04orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner04", "orange");
            buildPack(modResourceLoader.banner04purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner04", "purple");
            buildPack(modResourceLoader.banner04red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner04", "red");
            buildPack(modResourceLoader.banner04white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner04", "white");
            buildPack(modResourceLoader.banner04yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner04", "yellow");
            buildPack(modResourceLoader.banner05black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner05", "black");
            buildPack(modResourceLoader.banner05blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner05", "blue");
            buildPack(modResourceLoader.banner05green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner05", "green");
            buildPack(modResourceLoader.banner05orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner05", "orange");
            buildPack(modResourceLoader.banner05purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner05", "purple");
            buildPack(modResourceLoader.banner05red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner05", "red");
            buildPack(modResourceLoader.banner05white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner05", "white");
            buildPack(modResourceLoader.banner05yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner05", "yellow");
            buildPack(modResourceLoader.banner06black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner06", "black");
            buildPack(modResourceLoader.banner06blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner06", "blue");
            buildPack(modResourceLoader.banner06green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner06", "green");
            buildPack(modResourceLoader.banner06orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner06", "orange");
            buildPack(modResourceLoader.banner06purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner06", "purple");
            buildPack(modResourceLoader.banner06red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner06", "red");
            buildPack(modResourceLoader.banner06white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner06", "white");
            buildPack(modResourceLoader.banner06yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner06", "yellow");
            buildPack(modResourceLoader.banner07black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner07", "black");
            buildPack(modResourceLoader.banner07blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner07", "blue");
            buildPack(modResourceLoader.banner07green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner07", "green");
            buildPack(modResourceLoader.banner07orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner07", "orange");
            buildPack(modResourceLoader.banner07purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner07", "purple");
            buildPack(modResourceLoader.banner07red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner07", "red");
            buildPack(modResourceLoader.banner07white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner07", "white");
            buildPack(modResourceLoader.banner07yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner07", "yellow");
            buildPack(modResourceLoader.banner08black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner08", "black");
            buildPack(modResourceLoader.banner08blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner08", "blue");
            buildPack(modResourceLoader.banner08green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner08", "green");
            buildPack(modResourceLoader.banner08orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner08", "orange");
            buildPack(modResourceLoader.banner08purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner08", "purple");
            buildPack(modResourceLoader.banner08red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner08", "red");
            buildPack(modResourceLoader.banner08white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner08", "white");
            buildPack(modResourceLoader.banner08yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner08", "yellow");
            buildPack(modResourceLoader.banner09black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner09", "black");
            buildPack(modResourceLoader.banner09blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner09", "blue");
            buildPack(modResourceLoader.banner09green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner09", "green");
            buildPack(modResourceLoader.banner09orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner09", "orange");
            buildPack(modResourceLoader.banner09purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner09", "purple");
            buildPack(modResourceLoader.banner09red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner09", "red");
            buildPack(modResourceLoader.banner09white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner09", "white");
            buildPack(modResourceLoader.banner09yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner09", "yellow");
            buildPack(modResourceLoader.banner10black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner10", "black");
            buildPack(modResourceLoader.banner10blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner10", "blue");
            buildPack(modResourceLoader.banner10green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner10", "green");
            buildPack(modResourceLoader.banner10orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner10", "orange");
            buildPack(modResourceLoader.banner10purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner10", "purple");
            buildPack(modResourceLoader.banner10red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner10", "red");
            buildPack(modResourceLoader.banner10white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner10", "white");
            buildPack(modResourceLoader.banner10yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner10", "yellow");
            buildPack(modResourceLoader.banner11black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_banner11", "black");
            buildPack(modResourceLoader.banner11blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_banner11", "blue");
            buildPack(modResourceLoader.banner11green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_banner11", "green");
            buildPack(modResourceLoader.banner11orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_banner11", "orange");
            buildPack(modResourceLoader.banner11purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_banner11", "purple");
            buildPack(modResourceLoader.banner11red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_banner11", "red");
            buildPack(modResourceLoader.banner11white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_banner11", "white");
            buildPack(modResourceLoader.banner11yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_banner11", "yellow");
            // The three hanging-door names map to three separate material sets.
            // piece_cloth_hanging_door uses bannerHanging*, the _blue variant uses
            // bannerHanging2*, and the _blue2 variant uses bannerHanging3*. Although the names
            // contain a color word, each of them still gets all eight skins, blue included.
            buildPack(modResourceLoader.bannerHangingblack, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_cloth_hanging_door", "black");
            buildPack(modResourceLoader.bannerHangingblue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_cloth_hanging_door", "blue");
            buildPack(modResourceLoader.bannerHanginggreen, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_cloth_hanging_door", "green");
            buildPack(modResourceLoader.bannerHangingorange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_cloth_hanging_door", "orange");
            buildPack(modResourceLoader.bannerHangingpurple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_cloth_hanging_door", "purple");
            buildPack(modResourceLoader.bannerHangingred, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_cloth_hanging_door", "red");
            buildPack(modResourceLoader.bannerHangingwhite, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_cloth_hanging_door", "white");
            buildPack(modResourceLoader.bannerHangingyellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_cloth_hanging_door", "yellow");
            buildPack(modResourceLoader.bannerHanging2black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_cloth_hanging_door_blue", "black");
            buildPack(modResourceLoader.bannerHanging2blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_cloth_hanging_door_blue", "blue");
            buildPack(modResourceLoader.bannerHanging2green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_cloth_hanging_door_blue", "green");
            buildPack(modResourceLoader.bannerHanging2orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_cloth_hanging_door_blue", "orange");
            buildPack(modResourceLoader.bannerHanging2purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_cloth_hanging_door_blue", "purple");
            buildPack(modResourceLoader.bannerHanging2red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_cloth_hanging_door_blue", "red");
            buildPack(modResourceLoader.bannerHanging2white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_cloth_hanging_door_blue", "white");
            buildPack(modResourceLoader.bannerHanging2yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_cloth_hanging_door_blue", "yellow");
            buildPack(modResourceLoader.bannerHanging3black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "piece_cloth_hanging_door_blue2", "black");
            buildPack(modResourceLoader.bannerHanging3blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "piece_cloth_hanging_door_blue2", "blue");
            buildPack(modResourceLoader.bannerHanging3green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "piece_cloth_hanging_door_blue2", "green");
            buildPack(modResourceLoader.bannerHanging3orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "piece_cloth_hanging_door_blue2", "orange");
            buildPack(modResourceLoader.bannerHanging3purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "piece_cloth_hanging_door_blue2", "purple");
            buildPack(modResourceLoader.bannerHanging3red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "piece_cloth_hanging_door_blue2", "red");
            buildPack(modResourceLoader.bannerHanging3white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "piece_cloth_hanging_door_blue2", "white");
            buildPack(modResourceLoader.bannerHanging3yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "piece_cloth_hanging_door_blue2", "yellow");
            // Only the sixteen jute carpet calls pass the two trailing material arguments, a Main
            // and a Destruction material per color. The 112 banner and hanging-door calls above
            // leave rug and rugdestruction at their null defaults. Any code that reads those two
            // fields from a pack will find null for every non-carpet entry.
            buildPack(modResourceLoader.juteCarpetblack, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "jute_carpet", "black", modResourceLoader.juteCarpetMainblack, modResourceLoader.juteCarpetDestructionblack);
            buildPack(modResourceLoader.juteCarpetblue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "jute_carpet", "blue", modResourceLoader.juteCarpetMainblue, modResourceLoader.juteCarpetDestructionblue);
            buildPack(modResourceLoader.juteCarpetgreen, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "jute_carpet", "green", modResourceLoader.juteCarpetMaingreen, modResourceLoader.juteCarpetDestructiongreen);
            buildPack(modResourceLoader.juteCarpetorange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "jute_carpet", "orange", modResourceLoader.juteCarpetMainorange, modResourceLoader.juteCarpetDestructionorange);
            buildPack(modResourceLoader.juteCarpetpurple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "jute_carpet", "purple", modResourceLoader.juteCarpetMainpurple, modResourceLoader.juteCarpetDestructionpurple);
            buildPack(modResourceLoader.juteCarpetred, modResourceLoader.items.Find(x => x.name == "DyeRed"), "jute_carpet", "red", modResourceLoader.juteCarpetMainred, modResourceLoader.juteCarpetDestructionred);
            buildPack(modResourceLoader.juteCarpetwhite, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "jute_carpet", "white", modResourceLoader.juteCarpetMainwhite, modResourceLoader.juteCarpetDestructionwhite);
            buildPack(modResourceLoader.juteCarpetyellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "jute_carpet", "yellow", modResourceLoader.juteCarpetMainyellow, modResourceLoader.juteCarpetDestructionyellow);
            // jute_carpet_blue draws on the numbered "2" material set (juteCarpet2*,
            // juteCarpetMain2*, juteCarpetDestruction2*). jute_carpet above uses the unnumbered
            // set. Swapping the two would recolor the wrong carpet without any error.
            buildPack(modResourceLoader.juteCarpet2black, modResourceLoader.items.Find(x => x.name == "DyeBlack"), "jute_carpet_blue", "black", modResourceLoader.juteCarpetMain2black, modResourceLoader.juteCarpetDestruction2black);
            buildPack(modResourceLoader.juteCarpet2blue, modResourceLoader.items.Find(x => x.name == "DyeBlue"), "jute_carpet_blue", "blue", modResourceLoader.juteCarpetMain2blue, modResourceLoader.juteCarpetDestruction2blue);
            buildPack(modResourceLoader.juteCarpet2green, modResourceLoader.items.Find(x => x.name == "DyeGreen"), "jute_carpet_blue", "green", modResourceLoader.juteCarpetMain2green, modResourceLoader.juteCarpetDestruction2green);
            buildPack(modResourceLoader.juteCarpet2orange, modResourceLoader.items.Find(x => x.name == "DyeOrange"), "jute_carpet_blue", "orange", modResourceLoader.juteCarpetMain2orange, modResourceLoader.juteCarpetDestruction2orange);
            buildPack(modResourceLoader.juteCarpet2purple, modResourceLoader.items.Find(x => x.name == "DyePurple"), "jute_carpet_blue", "purple", modResourceLoader.juteCarpetMain2purple, modResourceLoader.juteCarpetDestruction2purple);
            buildPack(modResourceLoader.juteCarpet2red, modResourceLoader.items.Find(x => x.name == "DyeRed"), "jute_carpet_blue", "red", modResourceLoader.juteCarpetMain2red, modResourceLoader.juteCarpetDestruction2red);
            buildPack(modResourceLoader.juteCarpet2white, modResourceLoader.items.Find(x => x.name == "DyeWhite"), "jute_carpet_blue", "white", modResourceLoader.juteCarpetMain2white, modResourceLoader.juteCarpetDestruction2white);
            buildPack(modResourceLoader.juteCarpet2yellow, modResourceLoader.items.Find(x => x.name == "DyeYellow"), "jute_carpet_blue", "yellow", modResourceLoader.juteCarpetMain2yellow, modResourceLoader.juteCarpetDestruction2yellow);

            // Returns the static list itself, not a copy, so the caller and this class hold the
            // same object. Anything the caller adds or removes changes colorizerPacks for every
            // other user. The list can also hold entries from earlier calls.
            return colorizerPacks;
        }

        /// <summary>
        /// The parameter order here differs from the ColorizerPack constructor: buildPack takes
        /// dyeItem before name, while the constructor call below takes name before dyeItem. When
        /// adding arguments or calling the constructor directly, keep that swap in mind, because
        /// the types differ and a mismatch shows up as a compile error. rug and rugdestruction
        /// default to null, so two-material pieces only need the first four arguments.
        /// </summary>
        private static void buildPack(Material body, GameObject dyeItem, string name, string skin, Material rug = null, Material rugdestruction = null)
        {
            // Appends unconditionally, with no check for an existing entry with the same name and
            // skin and no null checks on the arguments. Whatever validation exists has to live in
            // ColorizerPack or in the code that later reads the list.
            colorizerPacks.Add(new ColorizerPack(body, name, dyeItem, skin, rug, rugdestruction));
        }

        // Set the colorizer for built banners
        public void setupColorizer(GameObject piece)
        {
            // AddComponent creates a new BannerColorizer and attaches it to the given GameObject,
            // which must be non-null. The component stays on that GameObject for its lifetime, and
            // this method does not keep a reference to it.
            BannerColorizer bannerColorizer = piece.AddComponent<BannerColorizer>();
            // filterPacks runs synchronously inside this call on the component just added, so
            // whatever it relies on has to be ready before setupColorizer is called. If
            // createColorPacks has not yet run in this process, the static colorizerPacks list is
            // still empty at this point.
            bannerColorizer.filterPacks();
        }
    }
}
