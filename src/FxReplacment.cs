/*
 * Swaps effect prefabs referenced by game objects for same-named prefabs taken from a list
 * supplied through setInstance. Each Replace method reads the effect lists of the components an
 * object carries and hands them to findEffectsAndChange. That method replaces each entry in place
 * when allPrefabs holds a prefab with the same name. setInstance must run first, since every
 * lookup searches allPrefabs. Entries without a match keep their current prefab.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelreRo
{
    public class FxReplacment
    {
        /// <summary>
        /// Replacement candidates, matched by exact name; with duplicate names, List.Find returns
        /// the first one.
        /// </summary>
        List<GameObject> allPrefabs;
        /// <summary>
        /// Prefix for the warnings logged by ReplaceOnMonster.
        /// </summary>
        private string projectName = "[WelreRo]";

        /// <summary>
        /// Keeps the caller's list reference, so later changes to that list are seen by later
        /// lookups.
        /// </summary>
        public void setInstance(List<GameObject> gameObjects)
        {
            allPrefabs = gameObjects;
        }
        /// <summary>
        /// A null object is ignored. Each component type is handled on its own, so an object with
        /// both Destructible and Projectile gets both sets of effects replaced.
        /// </summary>
        public void ReplaceOnObject(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            SpawnArea spawnArea = gameObject.GetComponent<SpawnArea>();
            // Unity's bool conversion is false for a missing component and also for a destroyed
            // one.
            if (spawnArea)
            {
                // An effect list may be absent on a component, so each list is null-checked before
                // its prefabs are read.
                if (spawnArea.m_spawnEffects != null)
                {
                    findEffectsAndChange(spawnArea.m_spawnEffects.m_effectPrefabs);
                }
            }
            Destructible destructible = gameObject.GetComponent<Destructible>();
            if (destructible)
            {
                if (destructible.m_hitEffect != null)
                {
                    findEffectsAndChange(destructible.m_hitEffect.m_effectPrefabs);
                }
                if (destructible.m_destroyedEffect != null)
                {
                    findEffectsAndChange(destructible.m_destroyedEffect.m_effectPrefabs);
                }
            }
            // The hit, water-hit and spawn-on-hit lists all go through the same name lookup.
            Projectile projectile = gameObject.GetComponent<Projectile>();
            if (projectile)
            {
                if (projectile.m_hitEffects != null)
                {
                    findEffectsAndChange(projectile.m_hitEffects.m_effectPrefabs);
                }
                if (projectile.m_hitWaterEffects != null)
                {
                    findEffectsAndChange(projectile.m_hitWaterEffects.m_effectPrefabs);
                }
                if (projectile.m_spawnOnHitEffects != null)
                {
                    findEffectsAndChange(projectile.m_spawnOnHitEffects.m_effectPrefabs);
                }
            }
        }
        /// <summary>
        /// Dispatches each resource component to its own fix method. The Destructible handling
        /// matches ReplaceOnObject's.
        /// </summary>
        public void ReplaceOnVegetation(GameObject gameObject)
        {
            Pickable pickable = gameObject.GetComponent<Pickable>();
            if (pickable)
            {
                fixPlant(pickable);
            }
            Destructible destructible = gameObject.GetComponent<Destructible>();
            if (destructible)
            {
                fixDestructible(destructible);
            }
            MineRock5 mineRock5 = gameObject.GetComponent<MineRock5>();
            if (mineRock5)
            {
                fixMineRock5(mineRock5);
            }
            // MineRock5 and MineRock are checked separately, so an object carrying both has both
            // replaced.
            MineRock mineRock = gameObject.GetComponent<MineRock>();
            if (mineRock)
            {
                fixMineRock(mineRock);
            }
        }
        /// <summary>
        /// Only the pick effect list of a Pickable is replaced.
        /// </summary>
        private void fixPlant(Pickable pickable)
        {
            if (pickable.m_pickEffector != null)
            {
                findEffectsAndChange(pickable.m_pickEffector.m_effectPrefabs);
            }
        }
        /// <summary>
        /// Replaces the hit and destroyed lists, as ReplaceOnObject does for the same component.
        /// </summary>
        private void fixDestructible(Destructible destructible)
        {
            if (destructible.m_hitEffect != null)
            {
                findEffectsAndChange(destructible.m_hitEffect.m_effectPrefabs);
            }
            if (destructible.m_destroyedEffect != null)
            {
                findEffectsAndChange(destructible.m_destroyedEffect.m_effectPrefabs);
            }
        }
        /// <summary>
        /// MineRock5 and MineRock expose the same two effect lists, handled identically here and in
        /// fixMineRock.
        /// </summary>
        private void fixMineRock5(MineRock5 mineRock5)
        {
            if (mineRock5.m_hitEffect != null)
            {
                findEffectsAndChange(mineRock5.m_hitEffect.m_effectPrefabs);
            }
            if (mineRock5.m_destroyedEffect != null)
            {
                findEffectsAndChange(mineRock5.m_destroyedEffect.m_effectPrefabs);
            }
        }
        private void fixMineRock(MineRock mineRock)
        {
            if (mineRock.m_hitEffect != null)
            {
                findEffectsAndChange(mineRock.m_hitEffect.m_effectPrefabs);
            }
            if (mineRock.m_destroyedEffect != null)
            {
                findEffectsAndChange(mineRock.m_destroyedEffect.m_effectPrefabs);
            }
        }

        /// <summary>
        /// A null object, or one without Humanoid, only logs a warning. Otherwise the twelve
        /// Humanoid effect lists checked below are replaced, followed by the FootStep prefabs when
        /// that component exists.
        /// </summary>
        public void ReplaceOnMonster(GameObject gameObject)
        {
            if (gameObject == null)
            {
                UnityEngine.Debug.LogWarning(projectName + ":: GameObject not found");
            }
            else
            {
                Humanoid humanoid = gameObject.GetComponent<Humanoid>();
                if (humanoid == null)
                {
                    UnityEngine.Debug.LogWarning(projectName + ":: GameObject not found");
                }
                else
                {
                    if (humanoid.m_dropEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_dropEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_backstabHitEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_backstabHitEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_consumeItemEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_consumeItemEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_critHitEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_critHitEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_deathEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_deathEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_hitEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_hitEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_jumpEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_jumpEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_perfectBlockEffect != null)
                    {
                        findEffectsAndChange(humanoid.m_perfectBlockEffect.m_effectPrefabs);
                    }
                    if (humanoid.m_pickupEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_pickupEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_slideEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_slideEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_tarEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_tarEffects.m_effectPrefabs);
                    }
                    if (humanoid.m_waterEffects != null)
                    {
                        findEffectsAndChange(humanoid.m_waterEffects.m_effectPrefabs);
                    }
                    // FootStep holds plain GameObject arrays rather than EffectData, so
                    // findEffectsAndChange cannot be reused. The same name lookup runs inline and
                    // writes each match back by index.
                    FootStep footStep = gameObject.GetComponent<FootStep>();
                    if (footStep != null)
                    {


                        foreach (FootStep.StepEffect element in footStep.m_effects)
                        {
                            // Indexing is needed because an array element cannot be replaced
                            // through a foreach variable.
                            for (int i = 0; i < element.m_effectPrefabs.Length; i++)
                            {
                                if (element.m_effectPrefabs[i] != null)
                                {
                                    string name = element.m_effectPrefabs[i].name;
                                    GameObject newGameObject = allPrefabs.Find(x => x.name == name);
                                    if (newGameObject == null)
                                    {
                                        continue;
                                    }
                                    element.m_effectPrefabs[i] = newGameObject;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the hit, terrain-hit, hold-start, trail-start and block effect lists of the
        /// item's shared data; null objects and objects without ItemDrop are ignored.
        /// </summary>
        public void ReplaceOnItem(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            ItemDrop itemDrop = gameObject.GetComponent<ItemDrop>();
            if (itemDrop == null)
            {
                return;
            }
            if (itemDrop.m_itemData.m_shared.m_hitEffect != null)
            {
                findEffectsAndChange(itemDrop.m_itemData.m_shared.m_hitEffect.m_effectPrefabs);
            }
            if (itemDrop.m_itemData.m_shared.m_hitTerrainEffect != null)
            {
                findEffectsAndChange(itemDrop.m_itemData.m_shared.m_hitTerrainEffect.m_effectPrefabs);
            }
            if (itemDrop.m_itemData.m_shared.m_holdStartEffect != null)
            {
                findEffectsAndChange(itemDrop.m_itemData.m_shared.m_holdStartEffect.m_effectPrefabs);
            }
            if (itemDrop.m_itemData.m_shared.m_trailStartEffect != null)
            {
                findEffectsAndChange(itemDrop.m_itemData.m_shared.m_trailStartEffect.m_effectPrefabs);
            }
            if (itemDrop.m_itemData.m_shared.m_blockEffect != null)
            {
                findEffectsAndChange(itemDrop.m_itemData.m_shared.m_blockEffect.m_effectPrefabs);
            }
        }
        /// <summary>
        /// Replaces the Piece placement effect and the WearNTear hit effect; either component may
        /// be missing.
        /// </summary>
        public void ReplaceFxOnPiece(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            Piece piece = gameObject.GetComponent<Piece>();
            if (piece)
            {
                if (piece.m_placeEffect != null)
                {
                    findEffectsAndChange(piece.m_placeEffect.m_effectPrefabs);
                }
            }

            WearNTear wearNTear = gameObject.GetComponent<WearNTear>();
            if (wearNTear)
            {
                if (wearNTear.m_hitEffect != null)
                {
                    findEffectsAndChange(wearNTear.m_hitEffect.m_effectPrefabs);
                }
            }
        }
        /// <summary>
        /// Changes the EffectData entries in place, so the owning component sees the new prefabs
        /// without reassignment. A null or empty array returns at once, and null prefab entries are
        /// skipped. For example, an entry whose prefab is named "X" becomes the allPrefabs object
        /// named "X" if one exists.
        /// </summary>
        void findEffectsAndChange(EffectList.EffectData[] effects)
        {
            if (effects == null || effects.Length == 0)
            {
                return;
            }
            foreach (EffectList.EffectData effectData in effects)
            {
                if (effectData.m_prefab != null)
                {
                    string name = effectData.m_prefab.name;
                    // Find returns the first exact, case-sensitive name match, or null, which
                    // leaves the entry unchanged.
                    GameObject newGameObject = allPrefabs.Find(x => x.name == name);
                    if (newGameObject == null)
                    {
                        continue;
                    }
                    effectData.m_prefab = newGameObject;
                }
            }
        }
    }
}
