/*
 * Walks a list of prefabs and, for each one carrying WearNTear, may set its Piece's
 * m_primaryTarget and then rewrites its chop, pickaxe and fire damage modifiers from its material
 * type. changePieceTargeting is the only public entry. shouldBePrimaryTarget and the names array
 * decide the flag, and the three set*DamageResistance methods each map a material to one modifier.
 * The flag is only ever raised here, never cleared, so a prefab that is already marked stays
 * marked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace WelreRo
{
    public class BuildPieceTargeting
    {

        /// <summary>
        /// Objects without WearNTear are filtered out first, so setResistances never sees them.
        /// Objects with WearNTear but no Piece skip the flag step yet still get new resistances.
        /// </summary>
        public void changePieceTargeting(List<GameObject> gameObjects)
        {
            List<GameObject> targets = gameObjects.FindAll(x => x.GetComponent<WearNTear>() != null);
            foreach (GameObject target in targets)
            {
                Piece piece = target.GetComponent<Piece>();
                if (piece != null)
                {
                    // A name match and a component match both set the same flag, and either one is
                    // enough.
                    if (names.Contains(target.name))
                    {
                        piece.m_primaryTarget = true;
                    }
                    if (piece != null)
                    {
                        if (shouldBePrimaryTarget(target))
                            piece.m_primaryTarget = true;
                    }
                }
                setResistances(target);
            }
        }

        /// <summary>
        /// Door, CraftingStation and StationExtension answer true, and a Container or anything else
        /// answers false. The checks run in that order, so an object with both a Door and a
        /// Container answers true.
        /// </summary>
        private bool shouldBePrimaryTarget(GameObject gameObject)
        {
            if (gameObject.GetComponent<Door>() != null)
                return true;
            if (gameObject.GetComponent<CraftingStation>() != null)
                return true;
            if (gameObject.GetComponent<StationExtension>() != null)
                return true;
            if (gameObject.GetComponent<Container>() != null)
                return false;

            return false;
        }

        private static string[] names = new string[]
        {

        };

        /// <summary>
        /// Example: a Stone piece ends with chop Resistant, pickaxe VeryWeak and fire
        /// VeryResistant, while a Wood piece ends with VeryWeak, Normal and VeryWeak.
        /// </summary>
        private void setResistances(GameObject gameObject)
        {
            WearNTear wearNTear = gameObject.GetComponent<WearNTear>();
            if (wearNTear != null)
            {
                // A material outside the four handled types keeps the modifiers set on the prefab.
                wearNTear.m_damages.m_chop = setChopDamageResistance(wearNTear);
                wearNTear.m_damages.m_pickaxe = setPickaxeDamageResistance(wearNTear);
                wearNTear.m_damages.m_fire = setFireDamageResistance(wearNTear);
            }
        }

        /// <summary>
        /// Returns the modifier and leaves the assignment to setResistances. The fallback reads the
        /// current m_chop, so an unmatched material is written back unchanged.
        /// </summary>
        private HitData.DamageModifier setChopDamageResistance(WearNTear wearNTear)
        {
            switch (wearNTear.m_materialType)
            {
                case WearNTear.MaterialType.Wood:
                    return HitData.DamageModifier.VeryWeak;
                case WearNTear.MaterialType.Stone:
                    return HitData.DamageModifier.Resistant;
                case WearNTear.MaterialType.Iron:
                    return HitData.DamageModifier.VeryResistant;
                case WearNTear.MaterialType.HardWood:
                    return HitData.DamageModifier.Weak;
            }
            return wearNTear.m_damages.m_chop;

        }

        /// <summary>
        /// Stone is most exposed to pickaxes (VeryWeak) and hardwood least (Resistant). Other
        /// materials return the current m_pickaxe.
        /// </summary>
        private HitData.DamageModifier setPickaxeDamageResistance(WearNTear wearNTear)
        {
            switch (wearNTear.m_materialType)
            {
                case WearNTear.MaterialType.Wood:
                    return HitData.DamageModifier.Normal;
                case WearNTear.MaterialType.Stone:
                    return HitData.DamageModifier.VeryWeak;
                case WearNTear.MaterialType.Iron:
                    return HitData.DamageModifier.Weak;
                case WearNTear.MaterialType.HardWood:
                    return HitData.DamageModifier.Resistant;

            }
            return wearNTear.m_damages.m_pickaxe;
        }

        /// <summary>
        /// Wood is VeryWeak, hardwood Weak, iron Normal and stone VeryResistant to fire. Other
        /// materials return the current m_fire.
        /// </summary>
        private HitData.DamageModifier setFireDamageResistance(WearNTear wearNTear)
        {
            switch (wearNTear.m_materialType)
            {
                case WearNTear.MaterialType.Wood:
                    return HitData.DamageModifier.VeryWeak;
                case WearNTear.MaterialType.Stone:
                    return HitData.DamageModifier.VeryResistant;
                case WearNTear.MaterialType.Iron:
                    return HitData.DamageModifier.Normal;
                case WearNTear.MaterialType.HardWood:
                    return HitData.DamageModifier.Weak;
            }
            return wearNTear.m_damages.m_fire;
        }


    }
}
