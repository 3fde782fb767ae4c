/*
 * Sets spirit damage on a fixed set of named prefabs. editItems walks the name array, looks up
 * each name in the given list through FindItem, and passes each object it finds to CheckStats.
 * CheckStats maps the name to a spirit value and hands it to editSpiritDamageStat, which writes
 * that value into the item's shared damage data. Names not present in the list are logged and
 * skipped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelreRo
{
    public class ItemEdits
    {
        /// <summary>
        /// Names handled by editItems, in this order; a name also needs a case in CheckStats, or it
        /// is found but left unchanged.
        /// </summary>
        string[] itemEditNames = new string[]
        { "draugr_sword","draugr_bow","draugr_axe","skeleton_bow","skeleton_mace",
          "skeleton_sword2","skeleton_bow2","skeleton_sword","imp_fireball_attack",
        "Ghost_attack", "gd_king_shoot", "Greydwarf_shaman_attack", "GoblinKing_Beam", "GoblinShaman_attack_fireball"
        };
        /// <summary>
        /// Returns the first list entry whose name matches exactly, case included, or logs a
        /// warning and returns null.
        /// </summary>
        private GameObject FindItem(List<GameObject> list, string name)
        {
            var obj = list.Find(x => x.name == name);
            if (obj != null)
            {
                return obj;
            }
            else
            {
                Debug.LogWarning("WelreRo: Item Not Found: " + name);
                return null;
            }
        }
        public void editItems(List<GameObject> list)
        {
            foreach (var name in itemEditNames)
            {
                GameObject obj = FindItem(list, name);
                // A missing name logs two warnings, this one and FindItem's, then moves on to the
                // next name.
                if (obj == null)
                {
                    Debug.LogWarning("Could not find: " + name);
                    continue;
                }

                CheckStats(obj);

            }
        }
        private void CheckStats(GameObject gameObject)
        {
            // A name with no case here falls through untouched; for example, "draugr_sword" gets
            // 25 and "Ghost_attack" gets 10.
            switch (gameObject.name)
            {
                case "draugr_sword":
                    editSpiritDamageStat(gameObject, 25);
                    break;
                case "draugr_bow":
                    editSpiritDamageStat(gameObject, 15);
                    break;
                case "draugr_axe":
                    editSpiritDamageStat(gameObject, 15);
                    break;
                case "skeleton_bow":
                case "skeleton_sword":
                case "Ghost_attack":
                    editSpiritDamageStat(gameObject, 10);
                    break;
                case "skeleton_bow2":
                case "skeleton_mace":
                case "skeleton_sword2":
                case "gd_king_shoot":
                case "Greydwarf_shaman_attack":
                case "GoblinKing_Beam":
                case "GoblinShaman_attack_fireball":
                    editSpiritDamageStat(gameObject, 20);
                    break;
                case "imp_fireball_attack":
                    editSpiritDamageStat(gameObject, 10);
                    break;
            }


        }

        private void editSpiritDamageStat(GameObject gameObject, int spiritDamage)
        {
            var itemDrop = gameObject.GetComponent<ItemDrop>();

            // Spirit is overwritten, so repeating editItems gives the same spirit value, but the
            // blunt increase below adds again on each run.
            itemDrop.m_itemData.m_shared.m_damages.m_spirit = spiritDamage;

            // These two also gain the same amount of blunt damage: skeleton_mace gets spirit 20
            // and blunt +20, and imp_fireball_attack gets spirit 10 and blunt +10.
            if (gameObject.name == "skeleton_mace" || gameObject.name == "imp_fireball_attack")
            {
                itemDrop.m_itemData.m_shared.m_damages.m_blunt += spiritDamage;
            }
        }


        /// <summary>
        /// Any argument left at -99 keeps the current value, so editFoodStat(obj, hp: 50) sets only
        /// m_food to 50; time feeds m_foodBurnTime and regen feeds m_foodRegen.
        /// </summary>
        private void editFoodStat(GameObject gameObject, int hp = -99, int stam = -99, int eitr = -99, int time = -99, int regen = -99)
        {
            var itemDrop = gameObject.GetComponent<ItemDrop>();

            itemDrop.m_itemData.m_shared.m_food = hp == -99 ? itemDrop.m_itemData.m_shared.m_food : hp;
            itemDrop.m_itemData.m_shared.m_foodStamina = stam == -99 ? itemDrop.m_itemData.m_shared.m_foodStamina : stam;
            itemDrop.m_itemData.m_shared.m_foodEitr = eitr == -99 ? itemDrop.m_itemData.m_shared.m_foodEitr : eitr;
            itemDrop.m_itemData.m_shared.m_foodRegen = regen == -99 ? itemDrop.m_itemData.m_shared.m_foodRegen : regen;
            itemDrop.m_itemData.m_shared.m_foodBurnTime = time == -99 ? itemDrop.m_itemData.m_shared.m_foodBurnTime : time;
        }
    }
}
