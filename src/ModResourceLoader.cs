/*
 * Loads one asset bundle embedded in the running assembly and pulls from it eight dye prefabs, a
 * dye station prefab and 160 colored materials, keeping each in a public field for other code to
 * read. loadAssets is the only method that fills these fields. It opens the bundle through
 * GetAssetBundleFromResources and stores it in assetBundle, then walks prefabNames, then calls
 * twenty Create methods, one per banner or carpet folder. Each Create method builds eight paths
 * under the shared "Assets/WelreRo/" prefix, one per color, and hands each loaded material with
 * its shader name to shaderReplacment.setProperValue, storing whatever that returns. Until
 * loadAssets has run, every prefab and material field is null and items is empty.
 */
using BepInEx;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using System.Reflection;
using ZallaTro;


namespace WelreRo
{
    /// <summary>
    /// Nothing here is static, so code that reads the loaded prefabs and materials must hold the
    /// same instance on which loadAssets was called; a fresh instance starts with an empty list and
    /// null fields.
    /// </summary>
    public class ModResourceLoader
    {
        /// <summary>
        /// Assigned once at the start of loadAssets and then read by every Create method for its
        /// LoadAsset calls. If AssetBundle.LoadFromStream fails it returns null, and the first
        /// LoadAsset call in loadAssets then throws NullReferenceException before any prefab or
        /// material is stored.
        /// </summary>
        public AssetBundle assetBundle;
        #region variables
        /// <summary>
        /// Filled in prefabNames order with each dye prefab the bundle holds. The list is never
        /// cleared, so a second loadAssets call on the same instance appends a second run of
        /// prefabs after the first eight.
        /// </summary>
        public List<GameObject> items = new List<GameObject>();
        /// <summary>
        /// A single helper instance used by all twenty Create methods. Every material passes
        /// through its setProperValue together with the material's shader name, and the field
        /// stores the value that call returns.
        /// </summary>
        public ShaderReplacment shaderReplacment = new ShaderReplacment();

        /// <summary>
        /// The color suffixes of these eight names follow the same order, black, blue, green,
        /// orange, purple, red, white, yellow, that every Create method uses for its eight loads.
        /// Each name becomes the file name in prefabs/&lt;name&gt;.prefab, so a new entry needs a
        /// prefab of exactly that name in the bundle.
        /// </summary>
        public string[] prefabNames = { "DyeBlack", "DyeBlue", "DyeGreen", "DyeOrange", "DyePurple",
            "DyeRed", "DyeWhite", "DyeYellow" };


        #endregion

        #region matVariables

        /// <summary>
        /// Read from prefabs/piece_dyestation.prefab during loadAssets. It stays null until then,
        /// and also afterwards if the bundle has no GameObject at that path.
        /// </summary>
        public GameObject dyeTable;

        //Banners
        public Material banner01black;
        /// <summary>
        /// With banner01black above, the fields down to banner11yellow form eleven groups of eight,
        /// one group per numbered banner folder. Each group is filled by the matching
        /// CreateBannerNN method from &lt;folder&gt;/&lt;color&gt;.mat; for example banner04purple
        /// comes from Assets/WelreRo/banner04/purple.mat.
        /// </summary>
        public Material banner01blue;
        public Material banner01green;
        public Material banner01orange;
        public Material banner01purple;
        public Material banner01red;
        public Material banner01white;
        public Material banner01yellow;
        public Material banner02black;
        public Material banner02blue;
        public Material banner02green;
        public Material banner02orange;
        public Material banner02purple;
        public Material banner02red;
        public Material banner02white;
        public Material banner02yellow;
        public Material banner03black;
        public Material banner03blue;
        public Material banner03green;
        public Material banner03orange;
        public Material banner03purple;
        public Material banner03red;
        public Material banner03white;
        public Material banner03yellow;
        public Material banner04black;
        public Material banner04blue;
        public Material banner04green;
        public Material banner04orange;
        public Material banner04purple;
        public Material banner04red;
        public Material banner04white;
        public Material banner04yellow;
        public Material banner05black;
        public Material banner05blue;
        public Material banner05green;
        public Material banner05orange;
        public Material banner05purple;
        public Material banner05red;
        public Material banner05white;
        public Material banner05yellow;
        public Material banner06black;
        public Material banner06blue;
        public Material banner06green;
        public Material banner06orange;
        public Material banner06purple;
        public Material banner06red;
        public Material banner06white;
        public Material banner06yellow;
        public Material banner07black;
        public Material banner07blue;
        public Material banner07green;
        public Material banner07orange;
        public Material banner07purple;
        public Material banner07red;
        public Material banner07white;
        public Material banner07yellow;
        public Material banner08black;
        public Material banner08blue;
        public Material banner08green;
        public Material banner08orange;
        public Material banner08purple;
        public Material banner08red;
        public Material banner08white;
        public Material banner08yellow;
        public Material banner09black;
        public Material banner09blue;
        public Material banner09green;
        public Material banner09orange;
        public Material banner09purple;
        public Material banner09red;
        public Material banner09white;
        public Material banner09yellow;
        public Material banner10black;
        public Material banner10blue;
        public Material banner10green;
        public Material banner10orange;
        public Material banner10purple;
        public Material banner10red;
        public Material banner10white;
        public Material banner10yellow;
        public Material banner11black;
        public Material banner11blue;
        public Material banner11green;
        public Material banner11orange;
        public Material banner11purple;
        public Material banner11red;
        public Material banner11white;
        public Material banner11yellow;
        /// <summary>
        /// The three hanging groups follow the same eight-color pattern and are read from the
        /// bannerHanging, bannerHanging2 and bannerHanging3 folders. Each field prefix is spelled
        /// exactly like its folder name, with no 1 on the first group.
        /// </summary>
        public Material bannerHangingblack;
        public Material bannerHangingblue;
        public Material bannerHanginggreen;
        public Material bannerHangingorange;
        public Material bannerHangingpurple;
        public Material bannerHangingred;
        public Material bannerHangingwhite;
        public Material bannerHangingyellow;
        public Material bannerHanging2black;
        public Material bannerHanging2blue;
        public Material bannerHanging2green;
        public Material bannerHanging2orange;
        public Material bannerHanging2purple;
        public Material bannerHanging2red;
        public Material bannerHanging2white;
        public Material bannerHanging2yellow;
        public Material bannerHanging3black;
        public Material bannerHanging3blue;
        public Material bannerHanging3green;
        public Material bannerHanging3orange;
        public Material bannerHanging3purple;
        public Material bannerHanging3red;
        public Material bannerHanging3white;
        public Material bannerHanging3yellow;

        //Carpets
        public Material juteCarpetblack;
        /// <summary>
        /// With juteCarpetblack above, the six carpet groups of eight are filled by the six
        /// Createjute methods, each reading from a folder spelled like its field prefix. For
        /// example juteCarpetDestruction2white comes from juteCarpetDestruction2/white.mat.
        /// </summary>
        public Material juteCarpetblue;
        public Material juteCarpetgreen;
        public Material juteCarpetorange;
        public Material juteCarpetpurple;
        public Material juteCarpetred;
        public Material juteCarpetwhite;
        public Material juteCarpetyellow;
        public Material juteCarpetMainblack;
        public Material juteCarpetMainblue;
        public Material juteCarpetMaingreen;
        public Material juteCarpetMainorange;
        public Material juteCarpetMainpurple;
        public Material juteCarpetMainred;
        public Material juteCarpetMainwhite;
        public Material juteCarpetMainyellow;
        public Material juteCarpetDestructionblack;
        public Material juteCarpetDestructionblue;
        public Material juteCarpetDestructiongreen;
        public Material juteCarpetDestructionorange;
        public Material juteCarpetDestructionpurple;
        public Material juteCarpetDestructionred;
        public Material juteCarpetDestructionwhite;
        public Material juteCarpetDestructionyellow;
        public Material juteCarpet2black;
        public Material juteCarpet2blue;
        public Material juteCarpet2green;
        public Material juteCarpet2orange;
        public Material juteCarpet2purple;
        public Material juteCarpet2red;
        public Material juteCarpet2white;
        public Material juteCarpet2yellow;
        public Material juteCarpetMain2black;
        public Material juteCarpetMain2blue;
        public Material juteCarpetMain2green;
        public Material juteCarpetMain2orange;
        public Material juteCarpetMain2purple;
        public Material juteCarpetMain2red;
        public Material juteCarpetMain2white;
        public Material juteCarpetMain2yellow;
        public Material juteCarpetDestruction2black;
        public Material juteCarpetDestruction2blue;
        public Material juteCarpetDestruction2green;
        public Material juteCarpetDestruction2orange;
        public Material juteCarpetDestruction2purple;
        public Material juteCarpetDestruction2red;
        public Material juteCarpetDestruction2white;
        public Material juteCarpetDestruction2yellow;


		#endregion

		#region loadAssets
		/// <summary>
		/// Runs the whole load in a fixed order. The bundle must be assigned before any LoadAsset
		/// call, so GetAssetBundleFromResources comes first, followed by the dye prefabs, the dye
		/// station and the twenty material groups. An exception from a Create method ends the call.
		/// Groups loaded before it keep their values, and the groups after it stay null.
		/// </summary>
		public void loadAssets()
        {
            // The text passed here must match the end of exactly one embedded resource name,
            // because GetAssetBundleFromResources picks that name with Single and throws
            // otherwise.
            assetBundle = GetAssetBundleFromResources("bannercolorizer");
            // Shared prefix for every asset path. It ends in a slash so relative parts can be
            // appended directly, giving for example Assets/WelreRo/banner07/green.mat.
            var path = "Assets/WelreRo/";

            // Each dye prefab is looked up at "Assets/WelreRo/prefabs/<name>.prefab". A missing
            // prefab is logged and skipped rather than stopping the load, so items can end up
            // shorter than prefabNames. When that happens, the positions in the two no longer line
            // up.
            foreach (var prefabName in prefabNames)
            {
                // LoadAsset<GameObject> returns null both when the path is absent and when the
                // asset at that path is not a GameObject, and the check below catches either case.
                var prefab = assetBundle.LoadAsset<GameObject>(path + $"prefabs/{prefabName}.prefab");

                if (prefab == null)
                {
                    // The warning names only the prefab, not the full path. To trace a failure,
                    // rebuild the path as the prefix plus prefabs/<name>.prefab.
                    Debug.LogWarning("Sail not found: " + prefabName);
                    continue;
                }

                items.Add(prefab);
            }

            // No null check or warning follows, unlike the dye prefab loop, so a missing dye
            // station is silent at load time and shows up only where dyeTable is read.
            dyeTable = assetBundle.LoadAsset<GameObject>(path + "prefabs/piece_dyestation.prefab");

            // Loaded from banner01/black.mat and passed as the first argument to all twenty Create
            // calls below. A missing file here gives null without throwing, because nothing reads
            // its shader at this point.
            var temp1 = assetBundle.LoadAsset<Material>(path + "banner01/black.mat");

            // Each call fills eight fields, so the twenty calls make 160 LoadAsset and
            // setProperValue calls. If banner01/red.mat were missing, for example, CreateBanner01
            // would throw at its sixth load. banner01black to banner01purple would keep their
            // values, and every later field would stay null.
            CreateBanner01(temp1, path);
            CreateBanner02(temp1, path);
            CreateBanner03(temp1, path);
            CreateBanner04(temp1, path);
            CreateBanner05(temp1, path);
            CreateBanner06(temp1, path);
            CreateBanner07(temp1, path);
            CreateBanner08(temp1, path);
            CreateBanner09(temp1, path);
            CreateBanner10(temp1, path);
            CreateBanner11(temp1, path);
            // The three hanging banner groups load after the eleven numbered ones; together these
            // fourteen calls fill the 112 banner fields.
            CreatebannerHanging(temp1, path);
            CreatebannerHanging2(temp1, path);
            CreatebannerHanging3(temp1, path);
            // The six carpet groups run last, filling the 48 jute carpet fields in the order they
            // are declared.
            CreatejuteCarpet(temp1, path);
            CreatejuteCarpetMain(temp1, path);
            CreatejuteCarpetDestruction(temp1, path);
            CreatejuteCarpet2(temp1, path);
            CreatejuteCarpetMain2(temp1, path);
            CreatejuteCarpetDestruction2(temp1, path);


		}

		

		#endregion

		#region banners
		/// <summary>
		/// Uses temp as scratch for each of its eight loads: each pair of lines loads one color and
		/// stores the setProperValue result in its field. A missing file makes LoadAsset return
		/// null, and reading temp.shader on the next line then throws NullReferenceException. No
		/// field is set for that color or for any color after it.
		/// </summary>
		void CreateBanner01(Material temp, string mainPath)
        {
            // With the prefix from loadAssets this resolves to Assets/WelreRo/banner01/black.mat.
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner01/black.mat");
            // The shader name is read from the freshly loaded material before the call, so
            // setProperValue receives both the material and its current shader name. The field
            // keeps the value that call returns.
            banner01black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner01/blue.mat");
            banner01blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner01/green.mat");
            banner01green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner01/orange.mat");
            banner01orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner01/purple.mat");
            banner01purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner01/red.mat");
            banner01red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner01/white.mat");
            banner01white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner01/yellow.mat");
            banner01yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}

		/// <summary>
		/// Follows the CreateBanner01 pattern against the banner02 folder. A path typo here shows
		/// up at runtime as a NullReferenceException on temp.shader, not as a compile error,
		/// because the paths are plain strings.
		/// </summary>
		void CreateBanner02(Material temp, string mainPath)
        {
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner02/black.mat");
            banner02black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner02/blue.mat");
            banner02blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner02/green.mat");
            banner02green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner02/orange.mat");
            banner02orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner02/purple.mat");
            banner02purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner02/red.mat");
            banner02red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner02/white.mat");
            banner02white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner02/yellow.mat");
            banner02yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}

		/// <summary>
		/// Same eight loads for banner03. Each assignment depends on the line before it having put
		/// that color's material into temp, so the load and the assignment for a color have to stay
		/// adjacent and in that order.
		/// </summary>
		void CreateBanner03(Material temp, string mainPath)
        {
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner03/black.mat");
            banner03black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner03/blue.mat");
            banner03blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner03/green.mat");
            banner03green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner03/orange.mat");
            banner03orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner03/purple.mat");
            banner03purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner03/red.mat");
            banner03red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner03/white.mat");
            banner03white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner03/yellow.mat");
            banner03yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Loads banner04 in the fixed color order; for example the fifth pair reads
        /// Assets/WelreRo/banner04/purple.mat into banner04purple.
        /// </summary>
        void CreateBanner04(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner04/black.mat");
            banner04black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner04/blue.mat");
            banner04blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner04/green.mat");
            banner04green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner04/orange.mat");
            banner04orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner04/purple.mat");
            banner04purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner04/red.mat");
            banner04red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner04/white.mat");
            banner04white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner04/yellow.mat");
            banner04yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}

		/// <summary>
		/// Fills the banner05 group. As in every Create method, the eight colors run
		/// alphabetically, matching the suffix order of prefabNames.
		/// </summary>
		void CreateBanner05(Material temp, string mainPath)
        {
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner05/black.mat");
            banner05black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner05/blue.mat");
            banner05blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner05/green.mat");
            banner05green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner05/orange.mat");
            banner05orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner05/purple.mat");
            banner05purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner05/red.mat");
            banner05red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner05/white.mat");
            banner05white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner05/yellow.mat");
            banner05yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills the banner06 group from the banner06 folder. A throw partway through leaves the
        /// colors before it set and the rest of this group null.
        /// </summary>
        void CreateBanner06(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner06/black.mat");
            banner06black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner06/blue.mat");
            banner06blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner06/green.mat");
            banner06green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner06/orange.mat");
            banner06orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner06/purple.mat");
            banner06purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner06/red.mat");
            banner06red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner06/white.mat");
            banner06white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner06/yellow.mat");
            banner06yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}

        /// <summary>
        /// Fills the banner07 group; the third pair, for example, loads
        /// Assets/WelreRo/banner07/green.mat into banner07green.
        /// </summary>
        void CreateBanner07(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner07/black.mat");
            banner07black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner07/blue.mat");
            banner07blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner07/green.mat");
            banner07green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner07/orange.mat");
            banner07orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner07/purple.mat");
            banner07purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner07/red.mat");
            banner07red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner07/white.mat");
            banner07white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner07/yellow.mat");
            banner07yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills the banner08 group with the same load-then-replace pair for each color.
        /// </summary>
        void CreateBanner08(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner08/black.mat");
            banner08black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner08/blue.mat");
            banner08blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner08/green.mat");
            banner08green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner08/orange.mat");
            banner08orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner08/purple.mat");
            banner08purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner08/red.mat");
            banner08red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner08/white.mat");
            banner08white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner08/yellow.mat");
            banner08yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills the banner09 group from the banner09 folder in the standard eight-color order.
        /// </summary>
        void CreateBanner09(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner09/black.mat");
            banner09black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner09/blue.mat");
            banner09blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner09/green.mat");
            banner09green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner09/orange.mat");
            banner09orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner09/purple.mat");
            banner09purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner09/red.mat");
            banner09red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner09/white.mat");
            banner09white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner09/yellow.mat");
            banner09yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}

        /// <summary>
        /// Fills the banner10 group. Two-digit folder numbers are written out as text, so banner10
        /// sits next to banner01 to banner09 without any formatting code.
        /// </summary>
        void CreateBanner10(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner10/black.mat");
            banner10black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner10/blue.mat");
            banner10blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner10/green.mat");
            banner10green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner10/orange.mat");
            banner10orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner10/purple.mat");
            banner10purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner10/red.mat");
            banner10red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner10/white.mat");
            banner10white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner10/yellow.mat");
            banner10yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills banner11, the last numbered group; once it returns, 88 numbered banner fields are
        /// set.
        /// </summary>
        void CreateBanner11(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner11/black.mat");
            banner11black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner11/blue.mat");
            banner11blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner11/green.mat");
            banner11green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner11/orange.mat");
            banner11orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner11/purple.mat");
            banner11purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner11/red.mat");
            banner11red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner11/white.mat");
            banner11white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "banner11/yellow.mat");
            banner11yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}

        /// <summary>
        /// Fills the first hanging banner group from the bannerHanging folder, which has no number
        /// suffix, so its paths read like Assets/WelreRo/bannerHanging/red.mat.
        /// </summary>
        void CreatebannerHanging(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging/black.mat");
            bannerHangingblack = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging/blue.mat");
            bannerHangingblue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging/green.mat");
            bannerHanginggreen = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging/orange.mat");
            bannerHangingorange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging/purple.mat");
            bannerHangingpurple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging/red.mat");
            bannerHangingred = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging/white.mat");
            bannerHangingwhite = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging/yellow.mat");
            bannerHangingyellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills the bannerHanging2 group. The folder name keeps the lowercase banner prefix and
        /// capital H, and asset paths in a bundle are matched as written in this string.
        /// </summary>
        void CreatebannerHanging2(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging2/black.mat");
            bannerHanging2black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging2/blue.mat");
            bannerHanging2blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging2/green.mat");
            bannerHanging2green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging2/orange.mat");
            bannerHanging2orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging2/purple.mat");
            bannerHanging2purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging2/red.mat");
            bannerHanging2red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging2/white.mat");
            bannerHanging2white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging2/yellow.mat");
            bannerHanging2yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills bannerHanging3, the last banner group loadAssets calls before the carpets; after
        /// it the banner fields hold 112 results from setProperValue.
        /// </summary>
        void CreatebannerHanging3(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging3/black.mat");
            bannerHanging3black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging3/blue.mat");
            bannerHanging3blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging3/green.mat");
            bannerHanging3green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging3/orange.mat");
            bannerHanging3orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging3/purple.mat");
            bannerHanging3purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging3/red.mat");
            bannerHanging3red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging3/white.mat");
            bannerHanging3white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "bannerHanging3/yellow.mat");
            bannerHanging3yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}

		#endregion

		#region carpets

		/// <summary>
		/// Fills the base jute carpet group from the juteCarpet folder using the same pattern as
		/// the banner methods. A missing carpet file throws here and leaves all five later carpet
		/// groups null.
		/// </summary>
		void CreatejuteCarpet(Material temp, string mainPath)
        {
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet/black.mat");
            juteCarpetblack = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet/blue.mat");
            juteCarpetblue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet/green.mat");
            juteCarpetgreen = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet/orange.mat");
            juteCarpetorange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet/purple.mat");
            juteCarpetpurple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet/red.mat");
            juteCarpetred = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet/white.mat");
            juteCarpetwhite = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet/yellow.mat");
            juteCarpetyellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills the juteCarpetMain group; for example the seventh pair loads
        /// Assets/WelreRo/juteCarpetMain/white.mat into juteCarpetMainwhite.
        /// </summary>
        void CreatejuteCarpetMain(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain/black.mat");
            juteCarpetMainblack = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain/blue.mat");
            juteCarpetMainblue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain/green.mat");
            juteCarpetMaingreen = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain/orange.mat");
            juteCarpetMainorange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain/purple.mat");
            juteCarpetMainpurple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain/red.mat");
            juteCarpetMainred = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain/white.mat");
            juteCarpetMainwhite = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain/yellow.mat");
            juteCarpetMainyellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills the juteCarpetDestruction group, again keeping the load-then-replace pair for each
        /// of the eight colors.
        /// </summary>
        void CreatejuteCarpetDestruction(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction/black.mat");
            juteCarpetDestructionblack = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction/blue.mat");
            juteCarpetDestructionblue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction/green.mat");
            juteCarpetDestructiongreen = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction/orange.mat");
            juteCarpetDestructionorange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction/purple.mat");
            juteCarpetDestructionpurple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction/red.mat");
            juteCarpetDestructionred = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction/white.mat");
            juteCarpetDestructionwhite = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction/yellow.mat");
            juteCarpetDestructionyellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills the juteCarpet2 group. The 2 sits directly after the base name in both the folder
        /// and the fields, unlike the Main2 and Destruction2 groups, where it follows the suffix.
        /// </summary>
        void CreatejuteCarpet2(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet2/black.mat");
            juteCarpet2black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet2/blue.mat");
            juteCarpet2blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet2/green.mat");
            juteCarpet2green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet2/orange.mat");
            juteCarpet2orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet2/purple.mat");
            juteCarpet2purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet2/red.mat");
            juteCarpet2red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet2/white.mat");
            juteCarpet2white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpet2/yellow.mat");
            juteCarpet2yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills the juteCarpetMain2 group from the juteCarpetMain2 folder in the standard color
        /// order.
        /// </summary>
        void CreatejuteCarpetMain2(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain2/black.mat");
            juteCarpetMain2black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain2/blue.mat");
            juteCarpetMain2blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain2/green.mat");
            juteCarpetMain2green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain2/orange.mat");
            juteCarpetMain2orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain2/purple.mat");
            juteCarpetMain2purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain2/red.mat");
            juteCarpetMain2red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain2/white.mat");
            juteCarpetMain2white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetMain2/yellow.mat");
            juteCarpetMain2yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}
        /// <summary>
        /// Fills juteCarpetDestruction2, the last group loadAssets calls. A successful return here
        /// means every one of the 160 material loads reached its field.
        /// </summary>
        void CreatejuteCarpetDestruction2(Material temp, string mainPath)
		{
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction2/black.mat");
            juteCarpetDestruction2black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction2/blue.mat");
            juteCarpetDestruction2blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction2/green.mat");
            juteCarpetDestruction2green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction2/orange.mat");
            juteCarpetDestruction2orange = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction2/purple.mat");
            juteCarpetDestruction2purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction2/red.mat");
            juteCarpetDestruction2red = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction2/white.mat");
            juteCarpetDestruction2white = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "juteCarpetDestruction2/yellow.mat");
            juteCarpetDestruction2yellow = shaderReplacment.setProperValue(temp, temp.shader.name);
		}

		#endregion

		#region embededResourceLoader

		/// <summary>
		/// Finds the embedded resource by the end of its name, so the caller passes only the file
		/// name. Single throws InvalidOperationException when no resource name ends with filename
		/// and also when more than one does. EndsWith with a plain string argument is
		/// case-sensitive.
		/// </summary>
		private AssetBundle GetAssetBundleFromResources(string filename)
        {
            // The executing assembly is the one that contains this method, so the bundle has to be
            // embedded in the same assembly as this class.
            var execAssembly = Assembly.GetExecutingAssembly();

            // Every embedded resource name is checked. With "bannercolorizer" passed in, a second
            // resource whose name also ends in that text would make Single throw instead of
            // choosing one.
            var resourceName = execAssembly.GetManifestResourceNames()
                .Single(str => str.EndsWith(filename));

            // The name comes from GetManifestResourceNames on the same assembly, so a matching
            // resource exists for this call.
            using (var stream = execAssembly.GetManifestResourceStream(resourceName))
            {
                // LoadFromStream builds the bundle from the stream's bytes, and the using block
                // disposes the stream once the call returns. If the bytes are not a readable
                // bundle the result is null, and loadAssets stores that in assetBundle as is.
                return AssetBundle.LoadFromStream(stream);
            }
        }
		#endregion
	}

}
