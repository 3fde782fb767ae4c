/*
 * Recolors supported banner, hanging-door and carpet build pieces when a player uses a dye item on
 * them, and keeps the chosen dye in the piece's ZDO. Awake narrows the shared pack list to packs
 * whose buildPieceName matches this object's cleaned name. It then registers RPC_Paint, collects
 * the renderers to recolor with setupColorizer, and repaints from the stored dye or the per-piece
 * default. UseItem matches the held item to a pack by drop-prefab name, removes one item and calls
 * Paint. Paint broadcasts RPC_Paint; each receiver records the dye id in the ZDO and swaps
 * materials through useDye.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
namespace WelreRo
{
    [Serializable]
    public class BannerColorizer : MonoBehaviour, Hoverable, Interactable
    {
        /// <summary>
        /// Skin of the pack last applied by useDye; empty until a paint succeeds. It is shown in
        /// the hover text and compared in UseItem to refuse applying the same dye twice.
        /// </summary>
        private string skinName = "";
        /// <summary>
        /// Filled by setDefaultDyeName from the cleaned prefab name; setDye falls back to it when
        /// the ZDO holds no dye.
        /// </summary>
        public string defaultSkinName = "";
        /// <summary>
        /// Assigned by setupColorizer with this piece's packs; Awake only logs a warning when it
        /// ends up empty.
        /// </summary>
        public List<ColorizerPack> m_packs;

        /// <summary>
        /// Packs whose buildPieceName equals this piece's cleaned name, built by filterPacks;
        /// findDyeByName and getColorPackByItemData search only this list.
        /// </summary>
        private List<ColorizerPack> colorizerPacks = new List<ColorizerPack>();
        /// <summary>
        /// Shared pack list read from Launch when the component is created; filterPacks skips its
        /// null entries.
        /// </summary>
        private List<ColorizerPack> colorizerPacksFull = Launch.colorizerPacks;
        /// <summary>
        /// Static, so it is read from Launch once when this type is initialized; Awake checks one
        /// of its assets only to log a warning.
        /// </summary>
        public static ModResourceLoader modResourceLoader = Launch.modResourceLoader;
        /// <summary>
        /// Renderers that receive each pack's body material; setupColorizer fills it for every
        /// supported prefab.
        /// </summary>
        public List<MeshRenderer> banner = new();
        /// <summary>
        /// Carpet destruction renderers, recolored with the pack's rugdestruction material.
        /// </summary>
        private List<MeshRenderer> m_destruction = new();
        private ColorizerPack m_colorizerPack;
        /// <summary>
        /// Main carpet renderer, set only for the two jute carpets and recolored with rugmain; it
        /// stays null for banners and doors.
        /// </summary>
        private MeshRenderer main;


        private string m_useItemText = "Add dye";
        private ZNetView m_zview;
        private Piece m_piece;

        /// <summary>
        /// The order of steps matters. Packs must be filtered before setupColorizer reads them.
        /// RPC_Paint must be registered before setDye's Paint broadcasts it. setupColorizer must
        /// fill the renderer lists before setDye, or useDye would have nothing to recolor.
        /// </summary>
        void Awake()
        {
            m_piece = GetComponent<Piece>();
            // Unsupported pieces stop here, before RPC_Paint is registered; only the hover text
            // and the refusal of items run for them.
            if (!validatePrefab())
            {
                Debug.LogWarning("I should not  be randomized: " + gameObject.name);
                return;
            }
            // Filtering runs before the ZNetView check, so colorizerPacks is filled even when
            // Awake stops at a later check.
            filterPacks();
            if (modResourceLoader.banner01black == null)
            {
                Debug.LogWarning("Nothing loaded");
            }
            m_zview = GetComponent<ZNetView>();
            // Without a valid ZNetView and ZDO, nothing can be stored or broadcast, so the piece
            // keeps its prefab materials.
            if (m_zview == null || !m_zview.IsValid() || m_zview.GetZDO() == null)
            {
                Debug.LogWarning(name + " - invalid znet view !");
                return;
            }
            m_zview.Register<string>("RPC_Paint", new System.Action<long, string>(this.RPC_Paint));
            // The default must be set before setDye, which falls back to it.
            setDefaultDyeName();
            bool result = setupColorizer();
            if (!result)
            {
                Debug.LogWarning("Unable to setup colorizer");
                return;
            }
            if (m_packs.Count == 0)
            {
                Debug.LogWarning("Material list is empty");
            }
            // The flag is written only by setColorizerId, so a piece that was never painted reads
            // false and is painted with its default dye.
            bool isColorizerActive = IsColorizerActive();

            setDye(isColorizerActive);
        }

        /// <summary>
        /// Appends to colorizerPacks each time it is called; Awake calls it once. Comparing cleaned
        /// names lets an instance named "piece_banner01(Clone)" match packs for "piece_banner01".
        /// </summary>
        public void filterPacks()
        {
            foreach (var pack in colorizerPacksFull)
            {
                if (pack == null)
                {
                    continue;
                }
                if (editZnetName(name) == pack.buildPieceName)
                {
                    colorizerPacks.Add(pack);
                }
            }
        }
        /// <summary>
        /// Stores the dye id and sets the active flag in the ZDO, so a later Awake of this piece
        /// restores the dye through setDye.
        /// </summary>
        private void setColorizerId(string id)
        {
            if (m_zview.IsValid())
            {
                m_zview.m_zdo.Set("colorizerSet", id);
                Debug.Log("the color id: " + id);
                m_zview.m_zdo.Set("colorizerIsActive", true);
            }
        }
        private bool IsColorizerActive()
        {
            // Reads false when the key was never written.
            bool isActive = m_zview.m_zdo.GetBool("colorizerIsActive", false);
            Debug.Log("the colorizer is active: " + isActive);
            return isActive;
        }

        /// <summary>
        /// Names of the prefabs this component handles. The same names appear in setDefaultDyeName
        /// and setupColorizer, so a piece added here also needs a case in both.
        /// </summary>
        private bool validatePrefab()
        {
            string[] names = { "piece_banner01", "piece_banner02", "piece_banner03", "piece_banner04", "piece_banner05", "piece_banner06", "piece_banner07", "piece_banner08", "piece_banner09", "piece_banner10", "piece_banner11", "piece_cloth_hanging_door", "piece_cloth_hanging_door_blue", "piece_cloth_hanging_door_blue2", "jute_carpet", "jute_carpet_blue" };
            var name = gameObject.name;
            name = editZnetName(name);
            return names.Contains(name);
        }
        /// <summary>
        /// Maps each handled prefab to its default skin name; for example, piece_banner03 and
        /// piece_banner04 both map to "red".
        /// </summary>
        private void setDefaultDyeName()
        {
            var name = gameObject.name;
            name = editZnetName(name);

            switch (name)
            {
                case "piece_banner01":
                    defaultSkinName = "black";
                    break;
                case "piece_banner02":
                    defaultSkinName = "blue";
                    break;
                case "piece_banner03":
                    defaultSkinName = "red";
                    break;
                case "piece_banner04":
                    defaultSkinName = "red";
                    break;
                case "piece_banner05":
                    defaultSkinName = "green";
                    break;
                case "piece_banner06":
                    defaultSkinName = "blue";
                    break;
                case "piece_banner07":
                    defaultSkinName = "blue";
                    break;
                case "piece_banner08":
                    defaultSkinName = "yellow";
                    break;
                case "piece_banner09":
                    defaultSkinName = "purple";
                    break;
                case "piece_banner10":
                    defaultSkinName = "orange";
                    break;
                case "piece_banner11":
                    defaultSkinName = "white";
                    break;
                case "piece_cloth_hanging_door":
                    defaultSkinName = "red";
                    break;
                case "piece_cloth_hanging_door_blue":
                    defaultSkinName = "blue";
                    break;
                case "piece_cloth_hanging_door_blue2":
                    defaultSkinName = "blue";
                    break;
                case "jute_carpet":
                    defaultSkinName = "red";
                    break;
                case "jute_carpet_blue":
                    defaultSkinName = "blue";
                    break;

            }

        }
        /// <summary>
        /// Removes every "(Clone)", then cuts at the first remaining "(" and trims. For example,
        /// "piece_banner01(Clone)" gives "piece_banner01", and "jute_carpet (1)" is cut to
        /// "jute_carpet " and trimmed to "jute_carpet".
        /// </summary>
        private string editZnetName(string name)
        {
            name = name.Replace("(Clone)", "");
            int blockStart = name.IndexOf("(");
            if (blockStart >= 0) name = name.Substring(0, blockStart);
            return name.Trim();
        }
        /// <summary>
        /// The stored dye is used only when the active flag is set, and an empty stored string
        /// falls back to the default. Paint then broadcasts the result, even when it equals what
        /// the ZDO already holds.
        /// </summary>
        private void setDye(bool isColorizerActive)
        {
            string skin = defaultSkinName;
            if(isColorizerActive)
            {
                skin = m_zview.m_zdo.GetString("colorizerSet", "");
            }
            if (string.IsNullOrEmpty(skin))
            {
                skin = defaultSkinName;
            }

            Paint(skin);
        }

        public string GetHoverText()
        {
            // skinName stays empty on a client until useDye has applied a pack there.
            return Localization.instance.Localize(this.m_piece.m_name + "\n[<color=yellow><b>1-8</b></color>] " + this.m_useItemText + "\n[Current dye] " + skinName + ")\n[<color=yellow>Default dye</color>] " + defaultSkinName + ")");
        }

        public string GetHoverName() => this.m_piece.m_name;

        /// <summary>
        /// Plain interaction does nothing; dyeing happens only through UseItem.
        /// </summary>
        public bool Interact(Humanoid character, bool repeat, bool alt) => false;

        /// <summary>
        /// Without ward access the use is swallowed and true is returned. A dye matching the
        /// current skin, or an item with no pack for this piece, shows $msg_wrongitem and returns
        /// false. Otherwise one item of that shared name is removed from the user's inventory and
        /// the pack's skin is painted.
        /// </summary>
        public bool UseItem(Humanoid user, ItemDrop.ItemData item)
        {
            var canInteract = PrivateArea.CheckAccess(this.transform.position);
            if (!canInteract)
            {
                return true;
            }

            var dyePack = getColorPackByItemData(item);

            if (item != null && dyePack != null && skinName == dyePack.skin)
            {
                user.Message(MessageHud.MessageType.Center, "$msg_wrongitem");
                return false;
            }

            if (item != null && dyePack == null)
            {
                user.Message(MessageHud.MessageType.Center, "$msg_wrongitem");
                return false;
            }
            user.Message(MessageHud.MessageType.Center, "$msg_added " + item.m_shared.m_name);
            user.GetInventory().RemoveItem(item.m_shared.m_name, 1, -1, true);

            this.Paint(dyePack.skin);
            return true;
        }

        /// <summary>
        /// Sends RPC_Paint to ZNetView.Everybody with the dye name as its only argument.
        /// </summary>
        private void Paint(string dyeName) => this.m_zview.InvokeRPC(ZNetView.Everybody, "RPC_Paint", new object[] { dyeName });

        /// <summary>
        /// Runs on each receiver. The id is stored before the lookup, so an unknown dye name is
        /// still saved in the ZDO, while useDye returns on the null pack and leaves the materials
        /// unchanged.
        /// </summary>
        private void RPC_Paint(long caller, string dyeName)
        {
            setColorizerId(dyeName);
            var dyeFound = findDyeByName(dyeName);
            useDye(dyeFound);
        }
        private ColorizerPack findDyeByName(string name)
        {
            foreach (ColorizerPack pack in colorizerPacks)
            {
                if (pack == null)
                {
                    continue;
                }
                // The buildPieceName test repeats filterPacks' filter, so it holds for every pack
                // in colorizerPacks; only the skin decides the match.
                if (name == pack.skin && editZnetName(this.name) == pack.buildPieceName)
                {
                    return pack;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the item's drop prefab name with each pack's dyeItem name. The first match
        /// wins, so two packs sharing a dye item resolve to the earlier one.
        /// </summary>
        private ColorizerPack getColorPackByItemData(ItemDrop.ItemData itemData)
        {

            foreach (ColorizerPack pack in colorizerPacks)
            {
                if (pack == null)
                {
                    continue;
                }
                if (itemData.m_dropPrefab.name == pack.dyeItem.name)
                {
                    return pack;
                }
            }
            return null;
        }

        /// <summary>
        /// skinName and m_colorizerPack are set inside the banner loop, so they change only when
        /// banner holds at least one renderer.
        /// </summary>
        private void useDye(ColorizerPack colorizerPack)
        {
            if (colorizerPack == null)
            {
                return;
            }
            foreach (var item in banner)
            {
                // Both properties get the same fresh copy of the pack material, so recoloring one
                // piece never changes another piece or the pack asset.
                item.material = item.sharedMaterial = new Material(colorizerPack.body);
                skinName = colorizerPack.skin;
                m_colorizerPack = colorizerPack;
            }
            if (main != null)
            {
                // rugmain and rugdestruction take effect only for the carpets, since main and
                // m_destruction are filled only there.
                main.material = main.sharedMaterial = new Material(colorizerPack.rugmain);
            }
            foreach (var item in m_destruction)
            {
                item.material = item.sharedMaterial = new Material(colorizerPack.rugdestruction);
            }
        }

        /// <summary>
        /// Finds renderers by fixed child paths and child indices of each prefab's hierarchy, so a
        /// changed prefab layout breaks these lookups. It returns true whenever it completes.
        /// </summary>
        private bool setupColorizer()
        {
            string name = gameObject.name;
            name = editZnetName(name);
            // colorizerPacks holds no nulls and was filtered by the same name, so m_packs gets the
            // same packs.
            List<ColorizerPack> result = colorizerPacks.FindAll(x => x.buildPieceName == name);
            m_packs = result;

            switch (name)
            {
                case "piece_banner01":
                case "piece_banner02":
                case "piece_banner03":
                case "piece_banner04":
                case "piece_banner05":
                case "piece_banner06":
                case "piece_banner07":
                case "piece_banner08":
                case "piece_banner09":
                case "piece_banner10":
                case "piece_banner11":
                    banner.Add(transform.Find("default").GetComponent<MeshRenderer>());
                    break;
                case "piece_cloth_hanging_door":
                    banner.Add(transform.Find("new/cloth").GetComponent<MeshRenderer>());
                    break;
                case "piece_cloth_hanging_door_blue":
                    Transform new_blue = transform.Find("new");
                    banner.Add(new_blue.GetChild(0).GetComponent<MeshRenderer>());
                    banner.Add(new_blue.GetChild(1).GetComponent<MeshRenderer>());
                    break;
                // Children 1 and 2 of the new, worn and broken variants, plus child 0 of
                // destruction, are all added, so the dye also appears on the damaged models.
                case "piece_cloth_hanging_door_blue2":
                    Transform new_blue2 = transform.Find("new");
                    banner.Add(new_blue2.GetChild(1).GetComponent<MeshRenderer>());
                    banner.Add(new_blue2.GetChild(2).GetComponent<MeshRenderer>());
                    Transform worn = transform.Find("worn");
                    banner.Add(worn.GetChild(1).GetComponent<MeshRenderer>());
                    banner.Add(worn.GetChild(2).GetComponent<MeshRenderer>());
                    Transform broken = transform.Find("broken");
                    banner.Add(broken.GetChild(1).GetComponent<MeshRenderer>());
                    banner.Add(broken.GetChild(2).GetComponent<MeshRenderer>());
                    Transform destruction = transform.Find("destruction");
                    banner.Add(destruction.GetChild(0).GetComponent<MeshRenderer>());
                    break;
                case "jute_carpet":
                        // Child 1 is the main rug. Children 2 and 3 take the body material, and
                        // every renderer under destruction takes rugdestruction.
                        main = transform.GetChild(1).GetComponent<MeshRenderer>();
                        banner.Add(transform.GetChild(2).GetComponent<MeshRenderer>());
                        banner.Add(transform.GetChild(3).GetComponent<MeshRenderer>());
                        Transform destruction2 = transform.Find("destruction");
                        m_destruction.AddRange(destruction2.GetComponentsInChildren<MeshRenderer>());
                    break;
                case "jute_carpet_blue":
                        main = transform.GetChild(1).GetComponent<MeshRenderer>();
                        banner.Add(transform.GetChild(2).GetComponent<MeshRenderer>());
                        banner.Add(transform.GetChild(3).GetComponent<MeshRenderer>());
                        Transform destruction4 = transform.Find("destruction");
                        m_destruction.AddRange(destruction4.GetComponentsInChildren<MeshRenderer>());
                    break;
                default:
                    break;
            }
            return true;
        }
    }
}
