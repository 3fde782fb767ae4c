using System.Collections.Generic;
using UnityEngine;

namespace WelreRo
{
    /// <summary>
    /// Swaps effect prefabs on game objects for the same-named prefabs in the list given to
    /// setInstance. Every replace method needs setInstance to have run first, because a null list
    /// throws on lookup.
    /// </summary>
    public class FxReplacment
    {
        List<GameObject> allPrefabs;
        private string projectName = "[WelreRo]";

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later changes to that list show up in
        /// lookups.
        /// </summary>
        public void setInstance(List<GameObject> gameObjects)
        {
            allPrefabs = gameObjects;
        }
        public void ReplaceOnObject(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            SpawnArea component = gameObject.GetComponent<SpawnArea>();
            // The bool cast uses Unity's overloaded check, which is false for a missing component
            // and also for a destroyed one.
            if ((bool)component)
            {
                EffectList m_spawnEffects = component.m_spawnEffects;
                if (m_spawnEffects != null)
                {
                    findEffectsAndChange(m_spawnEffects.m_effectPrefabs);
                }
            }
            Destructible component2 = gameObject.GetComponent<Destructible>();
            if (component2)
            {
                EffectList m_hitEffect = component2.m_hitEffect;
                if (m_hitEffect != null)
                {
                    findEffectsAndChange(m_hitEffect.m_effectPrefabs);
                }
                EffectList m_destroyedEffect = component2.m_destroyedEffect;
                if (m_destroyedEffect != null)
                {
                    findEffectsAndChange(m_destroyedEffect.m_effectPrefabs);
                }
            }
            Projectile component3 = gameObject.GetComponent<Projectile>();
            if ((bool)component3)
            {
                EffectList m_hitEffects = component3.m_hitEffects;
                if (m_hitEffects != null)
                {
                    findEffectsAndChange(m_hitEffects.m_effectPrefabs);
                }
                EffectList m_hitWaterEffects = component3.m_hitWaterEffects;
                if (m_hitWaterEffects != null)
                {
                    findEffectsAndChange(m_hitWaterEffects.m_effectPrefabs);
                }
                EffectList m_spawnOnHitEffects = component3.m_spawnOnHitEffects;
                if (m_spawnOnHitEffects != null)
                {
                    findEffectsAndChange(m_spawnOnHitEffects.m_effectPrefabs);
                }
            }
        }
        /// <summary>
        /// Unlike the other entry points, there is no null check here, so a null gameObject throws.
        /// </summary>
        public void ReplaceOnVegetation(GameObject gameObject)
        {
            Pickable component = gameObject.GetComponent<Pickable>();
            if ((bool)component)
            {
                fixPlant(component);
            }
            Destructible component2 = gameObject.GetComponent<Destructible>();
            if ((bool)component2)
            {
                fixPDestructable(component2);
            }
            MineRock5 component3 = gameObject.GetComponent<MineRock5>();
            if ((bool)component3)
            {
                fixMineRock5(component3);
            }
            MineRock component4 = gameObject.GetComponent<MineRock>();
            if ((bool)component4)
            {
                fixMineRock(component4);
            }
        }
        private void fixPlant(Pickable pickable)
        {
            EffectList m_pickEffector = pickable.m_pickEffector;
            if (m_pickEffector != null)
            {
                findEffectsAndChange(m_pickEffector.m_effectPrefabs);
            }
        }
        private void fixPDestructable(Destructible minerock5)
        {
            EffectList m_hitEffect = minerock5.m_hitEffect;
            if (m_hitEffect != null)
            {
                findEffectsAndChange(m_hitEffect.m_effectPrefabs);
            }
            EffectList m_destroyedEffect = minerock5.m_destroyedEffect;
            if (m_destroyedEffect != null)
            {
                findEffectsAndChange(m_destroyedEffect.m_effectPrefabs);
            }
        }
        private void fixMineRock5(MineRock5 minerock5)
        {
            EffectList m_hitEffect = minerock5.m_hitEffect;
            if (m_hitEffect != null)
            {
                findEffectsAndChange(m_hitEffect.m_effectPrefabs);
            }
            EffectList m_destroyedEffect = minerock5.m_destroyedEffect;
            if (m_destroyedEffect != null)
            {
                findEffectsAndChange(m_destroyedEffect.m_effectPrefabs);
            }
        }
        private void fixMineRock(MineRock minerock5)
        {
            EffectList m_hitEffect = minerock5.m_hitEffect;
            if (m_hitEffect != null)
            {
                findEffectsAndChange(m_hitEffect.m_effectPrefabs);
            }
            EffectList m_destroyedEffect = minerock5.m_destroyedEffect;
            if (m_destroyedEffect != null)
            {
                findEffectsAndChange(m_destroyedEffect.m_effectPrefabs);
            }
        }

        /// <summary>
        /// Both a null object and an object with no Humanoid log the same message, so the log does
        /// not say which case happened.
        /// </summary>
        public void ReplaceOnMonster(GameObject gameObject)
        {
            if (gameObject == null)
            {
                UnityEngine.Debug.LogWarning(projectName + ":: GameObject not found");
            }
            else
            {
                Humanoid component = gameObject.GetComponent<Humanoid>();
                if (component == null)
                {
                    UnityEngine.Debug.LogWarning(projectName + ":: GameObject not found");
                }
                else
                {
                    EffectList m_dropEffects = component.m_dropEffects;
                    if (m_dropEffects != null)
                    {
                        findEffectsAndChange(m_dropEffects.m_effectPrefabs);
                    }
                    EffectList m_backstabHitEffects = component.m_backstabHitEffects;
                    if (m_backstabHitEffects != null)
                    {
                        findEffectsAndChange(m_backstabHitEffects.m_effectPrefabs);
                    }
                    EffectList m_consumeItemEffects = component.m_consumeItemEffects;
                    if (m_consumeItemEffects != null)
                    {
                        findEffectsAndChange(m_consumeItemEffects.m_effectPrefabs);
                    }
                    EffectList m_critHitEffects = component.m_critHitEffects;
                    if (m_critHitEffects != null)
                    {
                        findEffectsAndChange(m_critHitEffects.m_effectPrefabs);
                    }
                    EffectList m_deathEffects = component.m_deathEffects;
                    if (m_deathEffects != null)
                    {
                        findEffectsAndChange(m_deathEffects.m_effectPrefabs);
                    }
                    EffectList m_hitEffects = component.m_hitEffects;
                    if (m_hitEffects != null)
                    {
                        findEffectsAndChange(m_hitEffects.m_effectPrefabs);
                    }
                    EffectList m_jumpEffects = component.m_jumpEffects;
                    if (m_jumpEffects != null)
                    {
                        findEffectsAndChange(m_jumpEffects.m_effectPrefabs);
                    }
                    EffectList m_perfectBlockEffect = component.m_perfectBlockEffect;
                    if (m_perfectBlockEffect != null)
                    {
                        findEffectsAndChange(m_perfectBlockEffect.m_effectPrefabs);
                    }
                    EffectList m_pickupEffects = component.m_pickupEffects;
                    if (m_pickupEffects != null)
                    {
                        findEffectsAndChange(m_pickupEffects.m_effectPrefabs);
                    }
                    EffectList m_slideEffects = component.m_slideEffects;
                    if (m_slideEffects != null)
                    {
                        findEffectsAndChange(m_slideEffects.m_effectPrefabs);
                    }
                    EffectList m_tarEffects = component.m_tarEffects;
                    if (m_tarEffects != null)
                    {
                        findEffectsAndChange(m_tarEffects.m_effectPrefabs);
                    }
                    EffectList m_waterEffects = component.m_waterEffects;
                    if (m_waterEffects != null)
                    {
                        findEffectsAndChange(m_waterEffects.m_effectPrefabs);
                    }
                    // Footstep effects keep plain prefab arrays rather than an EffectList, so they
                    // are walked here by index instead of through findEffectsAndChange.
                    FootStep customdata = gameObject.GetComponent<FootStep>();
                    if (customdata != null)
                    {


                        List<FootStep.StepEffect> list = customdata.m_effects;
                        foreach (FootStep.StepEffect element in list)
                        {
                            GameObject[] m_effectPrefabs = element.m_effectPrefabs;
                            // The copy is used only for reading. The replacement takes effect
                            // through the write to m_effectPrefabs, which is the array the
                            // component itself holds.
                            List<GameObject> elements = new List<GameObject>();
                            elements.AddRange(m_effectPrefabs);
                            for (int i = 0; i < elements.Count; i++)
                            {
                                if (elements[i] != null)
                                {
                                    string name = elements[i].name;
                                    // Matches on the exact name. When several prefabs share a
                                    // name, the first in the list wins, and a name with no match
                                    // keeps the old prefab.
                                    GameObject newGameObject = allPrefabs.Find(x => x.name == name);
                                    if (newGameObject == null)
                                    {
                                        continue;
                                    }
                                    elements[i] = newGameObject;
                                    m_effectPrefabs[i] = newGameObject;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void ReplaceOnItem(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            ItemDrop component = gameObject.GetComponent<ItemDrop>();
            if (component == null)
            {
                return;
            }
            // These effects sit on the shared item data, so the change applies to every instance
            // of this item type.
            EffectList m_hitEffect = component.m_itemData.m_shared.m_hitEffect;
            if (m_hitEffect != null)
            {
                findEffectsAndChange(m_hitEffect.m_effectPrefabs);
            }
            EffectList m_hitTerrainEffect = component.m_itemData.m_shared.m_hitTerrainEffect;
            if (m_hitTerrainEffect != null)
            {
                findEffectsAndChange(m_hitTerrainEffect.m_effectPrefabs);
            }
            EffectList m_holdStartEffect = component.m_itemData.m_shared.m_holdStartEffect;
            if (m_holdStartEffect != null)
            {
                findEffectsAndChange(m_holdStartEffect.m_effectPrefabs);
            }
            EffectList m_trailStartEffect = component.m_itemData.m_shared.m_trailStartEffect;
            if (m_trailStartEffect != null)
            {
                findEffectsAndChange(m_trailStartEffect.m_effectPrefabs);
            }
            EffectList m_blockEffect = component.m_itemData.m_shared.m_blockEffect;
            if (m_blockEffect != null)
            {
                findEffectsAndChange(m_blockEffect.m_effectPrefabs);
            }
        }
        public void ReplaceFxOnPiece(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            Piece component = gameObject.GetComponent<Piece>();
            if ((bool)component)
            {
                EffectList m_placeEffect = component.m_placeEffect;
                if (m_placeEffect != null)
                {
                    findEffectsAndChange(m_placeEffect.m_effectPrefabs);
                }
            }

            WearNTear component2 = gameObject.GetComponent<WearNTear>();
            if ((bool)component2)
            {
                EffectList m_hitEffect = component2.m_hitEffect;
                if (m_hitEffect != null)
                {
                    findEffectsAndChange(m_hitEffect.m_effectPrefabs);
                }
            }
        }
        /// <summary>
        /// Replaces each prefab in place on the EffectData object, so the owning EffectList sees
        /// the new prefab without being reassigned.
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
                    // This is a linear search of the whole prefab list for each effect entry.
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
