/*
 * Keeps per-prefab lists of inactive GameObjects so callers can reuse instances instead of
 * creating and destroying them. Each pool entry is a PooledObject found by prefab reference or by
 * Resources path, and a missing entry is created on first lookup, for paths by loading the prefab
 * with Resources.Load. Get takes the first stored instance, or instantiates one when none is
 * usable, then reparents it, sets its local transform and activates it; the prefab and path Put
 * overloads deactivate the object, reset its transform and append it. Typed overloads build paths
 * from rule objects and copy rule data onto the result, while Start fills pools from serialized
 * pre-spawn counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor.Village;
using Brimedor.Campaign;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class PoolService : ServiceSingleton<PoolService>
{
	/// <summary>
	/// Entries are read in order by Start; each gives a prefab and how many instances to create and
	/// pool before Initialized is set.
	/// </summary>
	[TwoColumnList("count", "prefab"), SerializeField]
	private List<PoolCount> preSpawned = new List<PoolCount>();

	/// <summary>
	/// Gate for Start: when an enabled PoolSelector exists, Start clears this and waits each frame
	/// until something sets LoadNext to true before spawning the current entry.
	/// </summary>
	[NonSerialized]
	private bool loadNext;

	/// <summary>
	/// Registry of pool entries, scanned linearly by both GetPooledObject overloads.
	/// </summary>
	private readonly List<PooledObject> pooledObjects = new List<PooledObject>();

	public bool LoadNext
	{
		get
		{
			return this.loadNext;
		}
		set
		{
			this.loadNext = value;
		}
	}

	/// <summary>
	/// Start re-reads this after the LoadNext wait, so a value assigned during the wait is what
	/// gets spawned; a null value skips the entry.
	/// </summary>
	public PoolCount CurrentPreSpawned
	{
		get;
		set;
	}

	public override IEnumerator Start()
	{
		// Registration and the IsReady wait happen only when a ServiceSelector exists and is
		// enabled; otherwise Start goes straight to waiting for progress.
		if (Singleton<ServiceSelector>.HasInstance() && Singleton<ServiceSelector>.Instance.enabled)
		{
			Singleton<ServiceSelector>.Instance.AddService(this);
			while (!base.IsReady)
			{
				yield return null;
			}
		}
		// Pre-spawning does not begin until GameProgress exists and reports Loaded.
		while (!Singleton<GameProgress>.HasInstance() || !Singleton<GameProgress>.Instance.Loaded)
		{
			yield return null;
		}
		for (int i = 0; i < this.preSpawned.Count; i++)
		{
			this.CurrentPreSpawned = this.preSpawned[i];
			if (Singleton<PoolSelector>.HasInstance() && Singleton<PoolSelector>.Instance.enabled)
			{
				this.LoadNext = false;
				while (!this.LoadNext)
				{
					yield return null;
				}
			}
			if (!(this.CurrentPreSpawned == null))
			{
				int j = 0;
				// Count is re-read through CurrentPreSpawned on every pass, so the loop follows
				// the entry as it is at that moment.
				while (j < this.CurrentPreSpawned.Count)
				{
					GameObject go = PoolService.Instantiate(this.CurrentPreSpawned.Prefab) as GameObject;
					if (!(go == null))
					{
						PoolService.Put(this.CurrentPreSpawned.Prefab, go);
						// One frame is yielded per created instance to spread the cost over
						// frames; a failed instantiation does not yield.
						yield return null;
					}
					j++;
				}
			}
		}
		// Initialized becomes true only after every pre-spawn entry has been processed.
		base.Initialized = true;
		yield break;
	}

	/// <summary>
	/// Returns null when no GameObject was obtained; otherwise the GetComponent result, which is
	/// null if T is absent. Unlike the other typed overloads, nothing is logged here.
	/// </summary>
	public static T Get<T>(UnityEngine.Object prefab, Transform parent) where T : Component
	{
		GameObject gameObject = PoolService.Get(prefab, parent);
		if (gameObject != null)
		{
			return gameObject.GetComponent<T>();
		}
		return (T)((object)null);
	}

	public static T Get<T>(UnityEngine.Object prefab, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale) where T : Component
	{
		GameObject gameObject = PoolService.Get(prefab, parent, position, rotation, scale);
		if (gameObject == null)
		{
			Log.ErrorNullRef("Pool", "Obj=" + gameObject + " for prefab=" + prefab, prefab);
			return (T)((object)null);
		}
		return gameObject.GetComponent<T>();
	}

	public static T Get<T>(string prefabName, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale) where T : Component
	{
		GameObject gameObject = PoolService.Get(prefabName, parent, position, rotation, scale);
		if (gameObject == null)
		{
			Log.ErrorNullRef("Pool", "Obj=" + gameObject + " for prefabName=" + prefabName, parent);
			return (T)((object)null);
		}
		return gameObject.GetComponent<T>();
	}

	/// <summary>
	/// Records the prefab on the effect so PutVisual can return it to the same pool, and runs
	/// Create and SetZ on every fetch, including reused instances.
	/// </summary>
	public static BaseVisualEffect GetVisualEffect(GameObject prefab, Transform parent = null, Vector3 position = default(Vector3), int sortingOffset = 0)
	{
		if (prefab == null)
		{
			Log.ErrorNullRef("Pool", "prefab", parent);
			return null;
		}
		BaseVisualEffect baseVisualEffect = PoolService.Get<BaseVisualEffect>(prefab, parent, position, Quaternion.identity, Vector3.one);
		if (baseVisualEffect == null)
		{
			Log.ErrorNullRef("Pool", "BaseVisualEffect", prefab);
			return null;
		}
		baseVisualEffect.Prefab = prefab;
		baseVisualEffect.Create();
		baseVisualEffect.SetZ(sortingOffset);
		return baseVisualEffect;
	}

	public static GameObject Get(SpellRule spellRule, Transform parent, Vector3 position = default(Vector3))
	{
		if (spellRule == null)
		{
			Log.ErrorNullRef("Pool", "spellRule", parent);
			return null;
		}
		// Put(SpellRule, ...) builds the same Spells/ path, so a spell fetched here returns to the
		// same pool.
		return PoolService.Get("Spells/" + spellRule.Prefab, parent, position, Quaternion.identity, Vector3.one);
	}

	public static UnitSettings Get(UnitRule unitRule, Transform parent = null, Vector3 position = default(Vector3))
	{
		if (unitRule == null)
		{
			Log.ErrorNullRef("Pool", "UnitRule", parent);
			return null;
		}
		// The prefab sits in a folder of its own name: a rule whose Prefab is X resolves to
		// Units/X/X.
		string prefabName = "Units/" + unitRule.Prefab + "/" + unitRule.Prefab;
		UnitSettings unitSettings = PoolService.Get<UnitSettings>(prefabName, parent, position, Quaternion.identity, Vector3.one);
		if (unitSettings == null)
		{
			Log.Error("Pool", "UnitSettings not found in " + prefabName, parent);
			return null;
		}
		// The rule is assigned after retrieval, so a reused instance always carries the rule of
		// the current call.
		unitSettings.UnitRule = unitRule;
		return unitSettings;
	}

	public static VillageEntitySettings Get(VillageEntityRule villageEntityRule, Transform parent, bool showBuilding = true)
	{
		if (villageEntityRule == null)
		{
			Log.ErrorNullRef("Pool", "VillageEntityRule", parent);
			return null;
		}
		// showBuilding false selects the construction-site prefab. Put(VillageEntityRule, ...)
		// chooses the path from whether the instance has a Building, so that state must match the
		// prefab used here for the object to reach the pool it came from.
		string prefabName = "VillageEntities/" + ((!showBuilding) ? villageEntityRule.ConstructionSitePrefab : villageEntityRule.Prefab);
		VillageEntitySettings villageEntitySettings = PoolService.Get<VillageEntitySettings>(prefabName, parent, Vector3.zero, Quaternion.identity, Vector3.one);
		if (villageEntitySettings != null)
		{
			// Flipped is copied on every fetch, because a reused instance may hold the value from
			// an earlier rule.
			villageEntitySettings.Flipped = villageEntityRule.Flipped;
		}
		return villageEntitySettings;
	}

	public static void Put(VillageEntityRule villageEntityRule, VillageEntitySettings villageEntity)
	{
		if (villageEntityRule == null)
		{
			Log.ErrorNullRef("PoolService", "villageEntityRule, " + villageEntity, villageEntity);
			return;
		}
		bool isBuilt = villageEntity.Building != null;
		PoolService.Put("VillageEntities/" + ((!isBuilt) ? villageEntityRule.ConstructionSitePrefab : villageEntityRule.Prefab), villageEntity.GameObject);
	}

	/// <summary>
	/// Uses zero local position, identity rotation and unit scale.
	/// </summary>
	public static GameObject Get(UnityEngine.Object prefab, Transform parent = null)
	{
		return PoolService.Get(prefab, parent, Vector3.zero, Quaternion.identity, Vector3.one);
	}

	/// <summary>
	/// The path lookup yields null for an empty path, when no PoolService exists, or when
	/// Resources.Load finds nothing; each case ends in a logged null here.
	/// </summary>
	public static GameObject Get(string prefabName, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale)
	{
		PooledObject pooledObject = PoolService.GetPooledObject(prefabName, true);
		if (pooledObject == null)
		{
			Log.ErrorNullRef("Pool", "pooledObject for " + prefabName, null);
			return null;
		}
		return PoolService.Get(pooledObject, parent, position, rotation, scale);
	}

	public static GameObject Get(UnityEngine.Object prefab, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale)
	{
		if (prefab == null)
		{
			Log.ErrorNullRef("Pool", " prefab when trying to retrieve pooled object. Parent=" + parent, null);
			return null;
		}
		PooledObject pooledObject = PoolService.GetPooledObject(prefab, true);
		if (pooledObject == null)
		{
			Log.ErrorNullRef("Pool", "pooledObject for " + prefab, prefab);
			return null;
		}
		return PoolService.Get(pooledObject, parent, position, rotation, scale);
	}

	/// <summary>
	/// Both branches use SetParent with worldPositionStays false and then set local values, so the
	/// result ignores where the instance was before. A new instance is first placed in world space
	/// by Instantiate, and those values are overwritten as local ones after reparenting.
	/// </summary>
	private static GameObject Get(PooledObject pooledObject, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale)
	{
		GameObject firstObjectInPool = PoolService.GetFirstObjectInPool(pooledObject);
		if (firstObjectInPool)
		{
			// Removing the instance from the list hands it to the caller until Put returns it, so
			// a second Get cannot return it in the meantime.
			pooledObject.Objects.Remove(firstObjectInPool);
			Transform transform = firstObjectInPool.transform;
			transform.SetParent(parent, false);
			transform.localPosition = position;
			transform.localRotation = rotation;
			transform.localScale = scale;
			firstObjectInPool.SetActive(true);
			return firstObjectInPool;
		}
		// Newly created instances are not recorded in the list; they join the pool only when put
		// back.
		UnityEngine.Object original = PoolService.Instantiate(pooledObject.Prefab, position, rotation);
		firstObjectInPool = (original as GameObject);
		if (firstObjectInPool != null)
		{
			Transform transform = firstObjectInPool.transform;
			transform.SetParent(parent, false);
			transform.localPosition = position;
			transform.localRotation = rotation;
			transform.localScale = scale;
			firstObjectInPool.SetActive(true);
			return firstObjectInPool;
		}
		Log.ErrorNullRef("Pool", "Pooled object for prefab: " + pooledObject.Prefab, firstObjectInPool);
		return null;
	}

	/// <summary>
	/// Only element 0 is checked. Unity's overloaded == reports destroyed objects as null, which is
	/// how a destroyed instance left in the list is detected.
	/// </summary>
	private static GameObject GetFirstObjectInPool(PooledObject pooledObject)
	{
		if (pooledObject == null)
		{
			return null;
		}
		List<GameObject> objects = pooledObject.Objects;
		if (objects.Count <= 0)
		{
			return null;
		}
		GameObject gameObject = objects[0];
		if (gameObject != null)
		{
			return gameObject;
		}
		// Destroyed objects left in the list are removed here; this Get falls back to
		// instantiating, and later Gets reuse the remaining entries.
		objects.RemoveAll((GameObject pooled) => pooled == null);
		Log.ErrorNullRef("Pool", "Object retrived from pool was null. (" + pooledObject.Prefab + ")", pooledObject.Prefab);
		return null;
	}

	/// <summary>
	/// Adds an empty entry to the singleton's registry. String lookups match PrefabName, so entries
	/// created from a prefab are also found by the prefab's own name, while object lookups match
	/// the Prefab reference.
	/// </summary>
	private static PooledObject CreatePooledObject(UnityEngine.Object prefab, string name)
	{
		Transform transform = null;
		PooledObject pooledObject = new PooledObject();
		pooledObject.Prefab = prefab;
		pooledObject.Parent = transform;
		pooledObject.PrefabName = name;
		Singleton<PoolService>.Instance.pooledObjects.Add(pooledObject);
		return pooledObject;
	}

	/// <summary>
	/// A failed load logs and returns null; a later PutPooledObject then returns without touching
	/// the object, and Get logs and returns null.
	/// </summary>
	private static PooledObject CreatePooledObject(string prefabName)
	{
		UnityEngine.Object gameObject = Resources.Load(prefabName);
		if (gameObject == null)
		{
			Log.ErrorNullRef("PoolService", "PrefabName=" + prefabName, Singleton<PoolService>.Instance);
			return null;
		}
		return PoolService.CreatePooledObject(gameObject, prefabName);
	}

	/// <summary>
	/// Unit instances are not pooled on return: settings.Put runs, then the GameObject is
	/// destroyed.
	/// </summary>
	public static void Put(UnitRule unitRule, UnitSettings settings)
	{
		settings.Put();
		PoolService.Destroy(settings.GameObject);
	}

	public static CampaignChapterLayout Get(CampaignChapterRule chapterRule, Transform parent)
	{
		if (chapterRule == null)
		{
			Log.ErrorNullRef("PoolService", "chapter rule", null);
			return null;
		}
		if (string.IsNullOrEmpty(chapterRule.PrefabName))
		{
			Log.ErrorNullRef("PoolService", "chapter prefab name in chapter " + chapterRule.Name, null);
			return null;
		}
		// Chapter prefabs are loaded by path under Prefabs/Chapters/, so the pool is keyed by that
		// path.
		CampaignChapterLayout campaignChapterLayout = PoolService.Get<CampaignChapterLayout>("Prefabs/Chapters/" + chapterRule.PrefabName, parent, Vector3.zero, Quaternion.identity, Vector3.one);
		if (!(campaignChapterLayout != null))
		{
			Log.ErrorNullRef("PoolService", " chapter prefab named " + chapterRule.PrefabName, null);
			return null;
		}
		campaignChapterLayout.Rule = chapterRule;
		return campaignChapterLayout;
	}

	public static void Put(CampaignChapterLayout chapterLayout)
	{
		// The path is rebuilt from the layout's Rule, which Get(CampaignChapterRule, ...) assigns;
		// a layout with no Rule cannot be put back this way.
		PoolService.Put("Prefabs/Chapters/" + chapterLayout.Rule.PrefabName, chapterLayout.GameObject);
	}

	public static void Put(SpellRule spellRule, GameObject spell)
	{
		if (spellRule == null)
		{
			Log.ErrorNullRef("PoolService", "spellRule, " + spell, spell);
			return;
		}
		PoolService.Put("Spells/" + spellRule.Prefab, spell);
	}

	public static void Put(string prefabName, GameObject obj)
	{
		// A put-back lookup can also create the entry, loading the prefab by path if no pool
		// exists yet.
		PooledObject pooledObject = PoolService.GetPooledObject(prefabName, false);
		PoolService.PutPooledObject(pooledObject, obj);
	}

	/// <summary>
	/// The caller's list is emptied afterwards, so it keeps no references to instances now owned by
	/// the pool.
	/// </summary>
	public static void PutAndClear(UnityEngine.Object prefab, List<GameObject> objects)
	{
		for (int i = 0; i < objects.Count; i++)
		{
			GameObject obj = objects[i];
			PoolService.Put(prefab, obj);
		}
		objects.Clear();
	}

	public static void PutAndClear<T>(UnityEngine.Object prefab, List<T> objects) where T : BehaviourExt
	{
		for (int i = 0; i < objects.Count; i++)
		{
			T t = objects[i];
			PoolService.Put(prefab, t.GameObject);
		}
		objects.Clear();
	}

	public static void Put(UnityEngine.Object prefab, GameObject obj)
	{
		PooledObject pooledObject = PoolService.GetPooledObject(prefab, false);
		PoolService.PutPooledObject(pooledObject, obj);
	}

	public static void PutVisual(BaseVisualEffect effect)
	{
		// Pooled effects have their meshes reset and return under the prefab recorded by
		// GetVisualEffect; other effects are destroyed.
		if (effect.Pooled)
		{
			effect.ResetMeshes();
			PoolService.Put(effect.Prefab, effect.GameObject);
		}
		else
		{
			PoolService.Destroy(effect.GameObject);
		}
	}

	/// <summary>
	/// Nothing checks for duplicates, so each instance must be put back once; putting it twice
	/// would let two Gets return the same object. With no entry the object is left active and in
	/// place.
	/// </summary>
	private static void PutPooledObject(PooledObject pooledObject, GameObject obj)
	{
		if (pooledObject == null)
		{
			return;
		}
		// The object is deactivated before it is reparented and reset, so it leaves the scene
		// before it moves.
		obj.SetActive(false);
		Transform transform = obj.transform;
		transform.SetParent(pooledObject.Parent, false);
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		pooledObject.Objects.Add(obj);
	}

	private static PooledObject GetPooledObject(string prefabName, bool debug = false)
	{
		if (string.IsNullOrEmpty(prefabName))
		{
			Log.ErrorNullRef("Pool", "PrefabName=" + prefabName, Singleton<PoolService>.Instance);
			return null;
		}
		if (!Singleton<PoolService>.HasInstance())
		{
			return null;
		}
		// This is a first match by exact path string; on a miss the prefab is loaded and
		// registered under that path.
		PooledObject pooledObject = Singleton<PoolService>.Instance.pooledObjects.FindFirstOrDefault((PooledObject pooled) => pooled.PrefabName == prefabName);
		if (pooledObject == null)
		{
			pooledObject = PoolService.CreatePooledObject(prefabName);
		}
		return pooledObject;
	}

	private static PooledObject GetPooledObject(UnityEngine.Object prefab, bool debug = false)
	{
		// The service check comes before the null check, so without a PoolService a null prefab
		// returns null without being logged.
		if (!Singleton<PoolService>.HasInstance())
		{
			return null;
		}
		if (prefab == null)
		{
			Log.ErrorNullRef("Pool", "prefab", null);
			return null;
		}
		PooledObject pooledObject = Singleton<PoolService>.Instance.pooledObjects.FindFirstOrDefault((PooledObject pooled) => pooled.Prefab == prefab);
		if (pooledObject != null)
		{
			return pooledObject;
		}
		pooledObject = PoolService.CreatePooledObject(prefab, prefab.name);
		return pooledObject;
	}

	/// <summary>
	/// A null original is logged and answered with null, where UnityEngine.Object.Instantiate would
	/// throw.
	/// </summary>
	public static UnityEngine.Object Instantiate(UnityEngine.Object original)
	{
		if (original == null)
		{
			Log.Error("Pool", "Cant instantiate null object", Singleton<PoolService>.Instance);
			return null;
		}
		return UnityEngine.Object.Instantiate(original);
	}

	public static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation)
	{
		return UnityEngine.Object.Instantiate(original, position, rotation);
	}

	public static void Destroy(UnityEngine.Object original)
	{
		if (original is MoveVisual)
		{
			UnityEngine.Debug.LogError("what is doing this?");
		}
		PoolService.Destroy(original, -1f);
	}

	/// <summary>
	/// Zero or negative time uses the undelayed Destroy, which Unity carries out at the end of the
	/// current frame; a positive time delays destruction by that many seconds.
	/// </summary>
	public static void Destroy(UnityEngine.Object original, float time)
	{
		if (original == null)
		{
			return;
		}
		if (time <= 0f)
		{
			UnityEngine.Object.Destroy(original);
		}
		else
		{
			UnityEngine.Object.Destroy(original, time);
		}
	}

	public static readonly SortedDictionary<string, int> InstantiateCount = new SortedDictionary<string, int>();

	public static readonly SortedDictionary<string, int> DestroyCount = new SortedDictionary<string, int>();
}
