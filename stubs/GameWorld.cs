// Stand-in for the game's content and its boot, which can't be had here: the shaders it loads, the
// prefabs the plug-in looks up by name (in the plain-text form the AssetBundle stand-in reads), and
// placing a piece in the world. The example and the tests share it.
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class GameWorld
{
    /// <summary>
    /// The names of ShaderReplacment.shaderlist that the game has loaded; not all of them. The
    /// game's build ships them, so they are loaded from the start, before the mod loader runs.
    /// </summary>
    internal static readonly string[] loadedShaders = { "Custom/Creature", "Custom/LitParticles", "Custom/Piece", "Custom/Rug", "Custom/Vegetation", "Lux Lit Particles/ Bumped", "Lux Lit Particles/ Tess Bumped", "Particles/Standard Surface2", "Particles/Standard Unlit2", "Standard TwoSided" };

    private static readonly string[] itemNames = { "Amber", "Wood", "Resin", "Coal", "Blueberries", "Guck", "Raspberry", "Cloudberry", "Bloodbag", "BoneFragments", "Hammer" };

    /// <summary>
    /// The child layout of each piece that WelreRo recolours, as the piece's renderers stand.
    /// </summary>
    private static readonly string[] pieces =
    {
        "piece_banner01 default/MeshRenderer",
        "piece_banner02 default/MeshRenderer",
        "piece_banner03 default/MeshRenderer",
        "piece_banner04 default/MeshRenderer",
        "piece_banner05 default/MeshRenderer",
        "piece_banner06 default/MeshRenderer",
        "piece_banner07 default/MeshRenderer",
        "piece_banner08 default/MeshRenderer",
        "piece_banner09 default/MeshRenderer",
        "piece_banner10 default/MeshRenderer",
        "piece_banner11 default/MeshRenderer",
        "piece_cloth_hanging_door new/frame/MeshRenderer new/cloth/MeshRenderer",
        "piece_cloth_hanging_door_blue new/cloth0/MeshRenderer new/cloth1/MeshRenderer new/frame/MeshRenderer",
        "piece_cloth_hanging_door_blue2 new/frame/MeshRenderer new/cloth0/MeshRenderer new/cloth1/MeshRenderer worn/frame/MeshRenderer worn/cloth0/MeshRenderer worn/cloth1/MeshRenderer broken/frame/MeshRenderer broken/cloth0/MeshRenderer broken/cloth1/MeshRenderer destruction/cloth/MeshRenderer destruction/frame/MeshRenderer",
        "jute_carpet collider/Transform rug/MeshRenderer edge0/MeshRenderer edge1/MeshRenderer destruction/piece0/MeshRenderer destruction/piece1/MeshRenderer",
        "jute_carpet_blue collider/Transform rug/MeshRenderer edge0/MeshRenderer edge1/MeshRenderer destruction/piece0/MeshRenderer destruction/piece1/MeshRenderer"
    };

    private static string[] PieceNames => pieces.Select(p => p.Split(' ')[0]).ToArray();

    /// <summary>
    /// Loads the game's shaders and prefabs, then wakes ObjectDB with the items and one recipe,
    /// then ZNetScene with all prefabs, as the game does.
    /// </summary>
    public static void Boot()
    {
        string text = string.Join("\n", itemNames.Select(n => $"{n} ItemDrop.m_itemData.m_shared.m_name=$item_{n.ToLower()}")
            .Append("Ravens")
            .Concat(pieces.Select(p => p.Split(' ')[0] + $" Piece.m_name=${p.Split(' ')[0]} ZNetView " + p.Split(' ', 2)[1])));
        AssetBundle content = AssetBundle.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes(text)));

        GameObject[] items = itemNames.Select(n => content.LoadAsset<GameObject>(n)).ToArray();
        GameObject[] buildPieces = PieceNames.Select(n => content.LoadAsset<GameObject>(n)).ToArray();
        ItemDrop hammer = items.Last().GetComponent<ItemDrop>();
        hammer.m_itemData.m_shared.m_buildPieces = new GameObject("_HammerPieceTable").AddComponent<PieceTable>();
        hammer.m_itemData.m_shared.m_buildPieces.m_pieces.AddRange(buildPieces);
        Recipe recipe = ScriptableObject.CreateInstance<Recipe>();
        recipe.name = "Recipe_Hammer";
        recipe.m_item = hammer;
        recipe.m_resources = new[] { new Piece.Requirement { m_resItem = items[1].GetComponent<ItemDrop>(), m_amount = 3 } };

        GameObject main = new GameObject("_GameMain");
        main.SetActive(false);
        ObjectDB objectDB = main.AddComponent<ObjectDB>();
        objectDB.m_items.AddRange(items);
        objectDB.m_recipes.Add(recipe);
        ZNetScene scene = main.AddComponent<ZNetScene>();
        scene.m_prefabs.AddRange(items.Append(content.LoadAsset<GameObject>("Ravens")).Concat(buildPieces));
        main.SetActive(true);
    }

    /// <summary>
    /// Places a copy of the scene's prefab in the world, with a fresh ZDO or, for a saved piece
    /// loaded again, the stored one.
    /// </summary>
    public static GameObject Place(string prefabName, ZDO zdo = null, Vector3 position = default)
    {
        ZNetView.m_initZDO = zdo ?? new ZDO();
        GameObject placed = UnityEngine.Object.Instantiate(ZNetScene.instance.GetPrefab(prefabName));
        placed.transform.position = position;
        return placed;
    }
}
