// Stand-in for the game's own types (global namespace, as the plug-in names them), which can't be
// had here. Each holds the members the plug-in calls and what GameWorld needs to play the game's
// part, written from those callers and the comments in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class StringExtensionMethods
{
    /// <summary>
    /// A hash of the text that is the same in every process, which the game keys its tables by.
    /// </summary>
    public static int GetStableHashCode(this string text)
    {
        // These are not the game's own hash values, so a hash from here never matches the game's.
        // Equal text still gives equal hashes within a run and across runs.
        int hash = 17;
        foreach (char c in text)
        {
            hash = unchecked(hash * 31 + c);
        }
        return hash;
    }
}

public interface Hoverable
{
    string GetHoverText();
    string GetHoverName();
}

public interface Interactable
{
    bool Interact(Humanoid user, bool hold, bool alt);
    bool UseItem(Humanoid user, ItemDrop.ItemData item);
}

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;
    public List<GameObject> m_items = new List<GameObject>();
    public List<Recipe> m_recipes = new List<Recipe>();
    public List<StatusEffect> m_StatusEffects = new List<StatusEffect>();
    private Dictionary<int, GameObject> m_itemByHash = new Dictionary<int, GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        instance = this;
        UpdateRegisters();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CopyOtherDB(ObjectDB other)
    {
        m_items = new List<GameObject>(other.m_items);
        m_recipes = new List<Recipe>(other.m_recipes);
        m_StatusEffects = new List<StatusEffect>(other.m_StatusEffects);
        UpdateRegisters();
    }

    private void UpdateRegisters()
    {
        m_itemByHash.Clear();
        foreach (GameObject item in m_items)
        {
            m_itemByHash[item.name.GetStableHashCode()] = item;
        }
    }

    public GameObject GetItemPrefab(string name) => m_itemByHash.TryGetValue(name.GetStableHashCode(), out GameObject item) ? item : null;

    public Recipe GetRecipe(ItemDrop.ItemData item) => m_recipes.Find(r => r.m_item != null && r.m_item.m_itemData.m_shared.m_name == item.m_shared.m_name);

    public StatusEffect GetStatusEffect(int nameHash) => m_StatusEffects.Find(s => s.name.GetStableHashCode() == nameHash);
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    public List<GameObject> m_prefabs = new List<GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        instance = this;
    }

    public GameObject GetPrefab(string name) => m_prefabs.Find(p => p.name == name);
}

public class ZNet : MonoBehaviour
{
    /// <summary>
    /// Set only when the game runs as a dedicated server.
    /// </summary>
    public static bool m_isDedicated;

    public bool IsDedicated() => m_isDedicated;
}

/// <summary>
/// A networked object's stored data.
/// </summary>
public class ZDO
{
    private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

    public void Set(string name, string value) => m_values[name] = value;
    public void Set(string name, bool value) => m_values[name] = value;
    public string GetString(string name, string defaultValue = "") => m_values.TryGetValue(name, out object v) && v is string s ? s : defaultValue;
    public bool GetBool(string name, bool defaultValue = false) => m_values.TryGetValue(name, out object v) && v is bool b ? b : defaultValue;
}

public class ZNetView : MonoBehaviour
{
    public const long Everybody = 0;
    private const long m_localPeerID = 1;
    /// <summary>
    /// The ZDO the next object woken takes; GameWorld sets it when it places an object.
    /// </summary>
    internal static ZDO m_initZDO;
    public ZDO m_zdo;
    private readonly Dictionary<string, Action<long, object[]>> m_functions = new Dictionary<string, Action<long, object[]>>();

    private void Awake()
    {
        m_zdo = m_initZDO;
        m_initZDO = null;
    }

    public bool IsValid() => m_zdo != null;
    public ZDO GetZDO() => m_zdo;

    public void Register<T>(string name, Action<long, T> f) => m_functions[name] = (sender, args) => f(sender, (T)args[0]);

    /// <summary>
    /// This process is the only peer, so a call to everybody runs here, sent by this peer.
    /// </summary>
    public void InvokeRPC(long targetPeerID, string method, params object[] parameters)
    {
        // Only a call to Everybody runs, and it runs here at once. Any other target runs nothing,
        // whereas the game sends calls to other peers over the network.
        if (targetPeerID == Everybody && m_functions.TryGetValue(method, out Action<long, object[]> f))
        {
            f(m_localPeerID, parameters);
        }
    }
}

public class Localization
{
    public static Localization instance = new Localization();

    /// <summary>
    /// Returns the text unchanged, so tokens such as $msg_wrongitem stay as written; the game
    /// replaces them with translated words.
    /// </summary>
    public string Localize(string text) => text;
}

public class MessageHud : MonoBehaviour
{
    public enum MessageType
    {
        TopLeft = 1,
        Center = 2
    }
}

public class StatusEffect : ScriptableObject { }

public class Recipe : ScriptableObject
{
    public ItemDrop m_item;
    public CraftingStation m_craftingStation;
    public CraftingStation m_repairStation;
    public int m_minStationLevel = 1;
    public Piece.Requirement[] m_resources = new Piece.Requirement[0];
}

public class EffectList
{
    public EffectData[] m_effectPrefabs = new EffectData[0];

    public class EffectData
    {
        public GameObject m_prefab;
    }
}

public class HitData
{
    public enum DamageModifier
    {
        Normal,
        Resistant,
        Weak,
        Immune,
        Ignore,
        VeryResistant,
        VeryWeak
    }

    public struct DamageTypes
    {
        public float m_blunt;
        public float m_spirit;
    }

    public struct DamageModifiers
    {
        public DamageModifier m_chop;
        public DamageModifier m_pickaxe;
        public DamageModifier m_fire;
    }
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new ItemData();

    public class ItemData
    {
        public SharedData m_shared = new SharedData();
        public GameObject m_dropPrefab;
        public int m_stack = 1;

        public class SharedData
        {
            public string m_name = "";
            public PieceTable m_buildPieces;
            public HitData.DamageTypes m_damages;
            public float m_food;
            public float m_foodStamina;
            public float m_foodEitr;
            public float m_foodRegen;
            public float m_foodBurnTime;
            public EffectList m_hitEffect = new EffectList();
            public EffectList m_hitTerrainEffect = new EffectList();
            public EffectList m_holdStartEffect = new EffectList();
            public EffectList m_trailStartEffect = new EffectList();
            public EffectList m_blockEffect = new EffectList();
        }
    }
}

public class PieceTable : MonoBehaviour
{
    public List<GameObject> m_pieces = new List<GameObject>();
}

public class Piece : MonoBehaviour
{
    public string m_name = "";
    public Requirement[] m_resources = new Requirement[0];
    public bool m_primaryTarget;
    public EffectList m_placeEffect = new EffectList();

    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount = 1;
        public int m_amountPerLevel = 1;
        public bool m_recover = true;
    }
}

public class CraftingStation : MonoBehaviour
{
    public string m_name = "";
}

public class GuidePoint : MonoBehaviour
{
    public GameObject m_ravenPrefab;
}

public class StationExtension : MonoBehaviour { }

public class Door : MonoBehaviour { }

public class Container : MonoBehaviour { }

public class WearNTear : MonoBehaviour
{
    public MaterialType m_materialType;
    public HitData.DamageModifiers m_damages;
    public EffectList m_hitEffect = new EffectList();

    public enum MaterialType
    {
        Wood,
        Stone,
        Iron,
        HardWood,
        Marble
    }
}

public class SpawnArea : MonoBehaviour
{
    public EffectList m_spawnEffects = new EffectList();
}

public class Destructible : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}

public class MineRock : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}

public class MineRock5 : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}

public class Projectile : MonoBehaviour
{
    public EffectList m_hitEffects = new EffectList();
    public EffectList m_hitWaterEffects = new EffectList();
    public EffectList m_spawnOnHitEffects = new EffectList();
}

public class Pickable : MonoBehaviour
{
    public EffectList m_pickEffector = new EffectList();
}

public class FootStep : MonoBehaviour
{
    public List<StepEffect> m_effects = new List<StepEffect>();

    public class StepEffect
    {
        public GameObject[] m_effectPrefabs = new GameObject[0];
    }
}

public class Inventory
{
    private readonly List<ItemDrop.ItemData> m_inventory = new List<ItemDrop.ItemData>();

    /// <summary>
    /// Adds a stack of the item that the prefab drops.
    /// </summary>
    public ItemDrop.ItemData AddItem(GameObject prefab, int amount)
    {
        // Never refuses an item: there are no slots and stacks are not merged, unlike the game's
        // inventory.
        ItemDrop.ItemData item = new ItemDrop.ItemData
        {
            m_shared = prefab.GetComponent<ItemDrop>().m_itemData.m_shared,
            m_dropPrefab = prefab,
            m_stack = amount
        };
        m_inventory.Add(item);
        return item;
    }

    public int CountItems(string name) => m_inventory.Where(i => i.m_shared.m_name == name).Sum(i => i.m_stack);

    /// <summary>
    /// Takes the amount from the stacks whose shared name matches.
    /// </summary>
    public void RemoveItem(string name, int amount, int itemQuality = -1, bool worldLevelBased = true)
    {
        // itemQuality and worldLevelBased are ignored, so stacks of any quality are taken; the
        // game takes only the given quality when that quality is not -1.
        foreach (ItemDrop.ItemData item in m_inventory.Where(i => i.m_shared.m_name == name).ToList())
        {
            int taken = Math.Min(amount, item.m_stack);
            item.m_stack -= taken;
            amount -= taken;
            if (item.m_stack == 0)
            {
                m_inventory.Remove(item);
            }
        }
    }
}

public class Humanoid : MonoBehaviour
{
    public EffectList m_dropEffects = new EffectList();
    public EffectList m_backstabHitEffects = new EffectList();
    public EffectList m_consumeItemEffects = new EffectList();
    public EffectList m_critHitEffects = new EffectList();
    public EffectList m_deathEffects = new EffectList();
    public EffectList m_hitEffects = new EffectList();
    public EffectList m_jumpEffects = new EffectList();
    public EffectList m_perfectBlockEffect = new EffectList();
    public EffectList m_pickupEffects = new EffectList();
    public EffectList m_slideEffects = new EffectList();
    public EffectList m_tarEffects = new EffectList();
    public EffectList m_waterEffects = new EffectList();
    /// <summary>
    /// The message last shown to this character.
    /// </summary>
    public string m_lastMessage;
    private readonly Inventory m_inventory = new Inventory();

    public Inventory GetInventory() => m_inventory;

    public void Message(MessageHud.MessageType type, string msg)
    {
        // The message is recorded and printed here, where the game shows it on the HUD.
        m_lastMessage = msg;
        Console.WriteLine("[" + type + "] " + msg);
    }
}

/// <summary>
/// A ward: inside its radius, only permitted players may use what is built.
/// </summary>
public class PrivateArea : MonoBehaviour
{
    private static readonly List<PrivateArea> m_allAreas = new List<PrivateArea>();
    public float m_radius = 10f;
    public bool m_enabled = true;
    public bool m_localPlayerPermitted;

    private void Awake() => m_allAreas.Add(this);
    private void OnDestroy() => m_allAreas.Remove(this);

    public static bool CheckAccess(Vector3 point) =>
        !m_allAreas.Any(a => a.m_enabled && !a.m_localPlayerPermitted && Vector3.Distance(a.transform.position, point) < a.m_radius);
}
