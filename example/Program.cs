// Plays the mod loader's and the game's part: adds WelreRo to a GameObject as BepInEx adds a
// plug-in, boots the game's stand-in, and prints what the plug-in loaded. Given a piece name and
// item names, it places that piece and has a player use each item on it in turn.
using System;
using System.Linq;
using UnityEngine;
using WelreRo;

// A piece name given as the first argument must be one that Launch.buildPieceNames lists. An
// unknown name exits with code 1 before any object is made.
if (args.Length > 0 && !Launch.buildPieceNames.Contains(args[0]))
{
    Console.Error.WriteLine($"error: {args[0]} is not a piece WelreRo recolours; one of: {string.Join(", ", Launch.buildPieceNames)}");
    return 1;
}

// The new object is active, so AddComponent wakes Launch at once, before GameWorld.Boot runs.
// Launch.modResourceLoader is read only after both have run.
new GameObject("BepInEx_Manager").AddComponent<Launch>();
GameWorld.Boot();
ModResourceLoader loader = Launch.modResourceLoader;

// Each requirement prints as the item's name and count, joined by " + ". For example, 5 of Wood
// and 2 of Resin give "Wood x5 + Resin x2".
string Cost(Piece.Requirement[] resources) => string.Join(" + ", resources.Select(r => $"{r.m_resItem.name} x{r.m_amount}"));
// A renderer on a direct child of the piece prints under its own name, and a deeper one gets its
// parent's name in front, as in "new/cloth: red (Custom/Piece)". A renderer without a material
// prints "none".
string Materials(GameObject piece) => string.Join(", ", piece.GetComponentsInChildren<MeshRenderer>()
    .Select(r => (r.transform.parent == piece.transform ? "" : r.transform.parent.name + "/") + r.name + ": " + (r.sharedMaterial == null ? "none" : $"{r.sharedMaterial.name} ({r.sharedMaterial.shader.name})")));

if (args.Length == 0)
{
    Console.WriteLine("Dye items: " + string.Join(", ", loader.items.Select(i => i.name)));
    Console.WriteLine("Banner material banner01black: " + loader.banner01black.shader.name + "; carpet material juteCarpetMainred: " + loader.juteCarpetMainred.shader.name);
    // Lists only the recipes whose crafted item is one of the loader's dye items.
    foreach (Recipe recipe in ObjectDB.instance.m_recipes.Where(r => loader.items.Contains(r.m_item.gameObject)))
    {
        Console.WriteLine($"{recipe.name}: {Cost(recipe.m_resources)} at {recipe.m_craftingStation.name}, level {recipe.m_minStationLevel}");
    }
    Console.WriteLine($"Station {loader.dyeTable.name} costs {Cost(loader.dyeTable.GetComponent<Piece>().m_resources)}");
    // Counts how often the dye table appears in the Hammer's piece list, so a value above 1 shows
    // the table was added more than once.
    int listed = ZNetScene.instance.GetPrefab("Hammer").GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces.m_pieces.Count(p => p == loader.dyeTable);
    Console.WriteLine($"The Hammer lists the station {listed} time(s)");
    return 0;
}

GameObject placed = GameWorld.Place(args[0]);
BannerColorizer colorizer = placed.GetComponent<BannerColorizer>();
Humanoid player = new GameObject("Player").AddComponent<Humanoid>();
Console.WriteLine($"Placed {args[0]}: {colorizer.GetHoverText()}");
Console.WriteLine("Materials: " + Materials(placed));
// Every item name is checked before any item is added, so one bad name exits with code 1 and
// nothing is used.
string missing = args.Skip(1).FirstOrDefault(n => ObjectDB.instance.GetItemPrefab(n) == null);
if (missing != null)
{
    Console.Error.WriteLine($"error: no item named {missing}");
    return 1;
}
ItemDrop.ItemData[] items = args.Skip(1).Select(n => player.GetInventory().AddItem(ObjectDB.instance.GetItemPrefab(n), 1)).ToArray();
foreach (ItemDrop.ItemData item in items)
{
    string itemName = item.m_dropPrefab.name;
    bool answer = colorizer.UseItem(player, item);
    // The count is read after the use, so a dye that was used up shows 0.
    Console.WriteLine($"Use {itemName}: {answer}; message {player.m_lastMessage}; {itemName} left: {player.GetInventory().CountItems(item.m_shared.m_name)}");
    Console.WriteLine("Hover: " + colorizer.GetHoverText());
    Console.WriteLine("Materials: " + Materials(placed));
}
// Placing the piece again with the first piece's ZDO shows that the chosen dye comes back from the
// stored values alone.
GameObject loaded = GameWorld.Place(args[0], placed.GetComponent<ZNetView>().GetZDO());
Console.WriteLine("Loaded again from its ZDO: " + loaded.GetComponent<BannerColorizer>().GetHoverText());
return 0;
