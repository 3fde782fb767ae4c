/*
 * Inserts mod items, recipes and status effects into the running ObjectDB. The three public list
 * methods loop into private single-entry adders. Each adder first checks that the database is
 * populated, then skips anything already registered, so repeated calls do not create duplicates.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace WelreRo
{
   public class DatabaseAddMethods
	{       public void AddItems(List<GameObject> items)
		{
			foreach (GameObject item in items)
			{
				AddItem(item);
			}
		}

		public void AddRecipes(List<Recipe> recipes)
		{
			foreach (Recipe recipe in recipes)
			{
				AddRecipe(recipe);
			}
		}
		public void AddStatuseffects(List<StatusEffect> statusEffects)
		{
			foreach (StatusEffect status in statusEffects)
			{
				AddStatus(status);
			}
		}
		//--------------------base methods------------------------------
		
		private bool IsObjectDBValid()
		{
			// Counts as ready only when ObjectDB exists, has items and recipes, and can resolve
			// the Amber prefab, which screens out an empty or partly filled database.
			return ObjectDB.instance != null && ObjectDB.instance.m_items.Count != 0 && ObjectDB.instance.m_recipes.Count != 0 && ObjectDB.instance.GetItemPrefab("Amber") != null;
		}
		private void AddStatus(StatusEffect status)
		{
			if (!IsObjectDBValid())
			{
				return;
			}

			if (status != null)
			{
				// The lookup key is the hash of the status effect's name, as the game keys them.
				if (ObjectDB.instance.GetStatusEffect(status.name.GetStableHashCode()) == null)
				{
					ObjectDB.instance.m_StatusEffects.Add(status);

				}
			}
			else
			{
				Debug.LogError("WelreRo:  Status not found"  );
				return;
			}
			
		}
		private void AddRecipe(Recipe recipe)
		{
			if (!IsObjectDBValid())
			{
				return;
			}

			if (recipe != null)
			{ 
				// Recipes are deduplicated by the item they produce, so a second recipe for the
				// same item is not added.
				if (ObjectDB.instance.GetRecipe(recipe.m_item.m_itemData) == null)
				{
					ObjectDB.instance.m_recipes.Add(recipe);

				}			
			}
			else
			{
				Debug.LogError("WelreRo:  Recipe not found");
				return;
			}
		}
		private void AddItem(GameObject newPrefab)
		{
			if (!IsObjectDBValid())
			{
				return;
			}
			ItemDrop itemDrop = newPrefab.GetComponent<ItemDrop>();
			if (itemDrop != null)
			{			
				if (ObjectDB.instance.GetItemPrefab(newPrefab.name) == null)
				{
					ObjectDB.instance.m_items.Add(newPrefab);

					// Adding to m_items does not touch the private hash dictionary, so the prefab
					// is also stored in m_itemByHash under the stable hash of its name, where
					// lookups through that dictionary will find it.
					Dictionary<int, GameObject> m_itemByHash = (Dictionary<int, GameObject>)typeof(ObjectDB).GetField("m_itemByHash", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ObjectDB.instance);
					m_itemByHash[newPrefab.name.GetStableHashCode()] = newPrefab;
				}
			}
			else
			{
				Debug.LogError("WelreRo:  " + newPrefab.name + " - ItemDrop not found on prefab");
				return;
			}
			
		}
	}
}
