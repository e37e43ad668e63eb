/*
 * Extends a parallax plan by placing decoration objects on its background transforms.
 * SpawnDecoration keeps one list of spawned objects per entry in BacksT. It clears and refills the
 * list for one background, at the positions listed for the current ActiveSprite. At each position
 * it may leave the spot empty, use a fixed prefab tied to that sprite and slot, or fall back to a
 * random DecPrefab. CreateDecoration parents each object under its background, and Release
 * destroys everything before the base release.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParalaxPlanDecorated : ParalaxPlan
{
    #region Paralax Decarators
    /// <summary>
    /// Outer index matches BacksT; each inner list owns the objects spawned on that background.
    /// </summary>
    private List<List<GameObject>> DecObjects = new List<List<GameObject>>();
    public GameObject[] DecPrefab;
    public float[] DecWeights;
    private float[] DecLookups;
    [Range(0f, 1f)]
    public float emptyDecorationChance;

    public float dec_z_offset = 0.01f;

    /// <summary>
    /// Destroys every tracked decoration and empties the outer list, so the next SpawnDecoration
    /// rebuilds one list per background.
    /// </summary>
    public override void Release()
    {
        foreach (List<GameObject> decorations in DecObjects)
        {
            foreach (GameObject go in decorations)
                Destroy(go);
        }
        DecObjects.Clear();
        base.Release();
    }
    /// <summary>
    /// One entry per sprite index; Positions are local coordinates under the background transform.
    /// </summary>
    [System.Serializable]
    public struct BackDecorPos
    {
        public Vector2[] Positions;
        public BackDecorPos(Vector2[] _Positions)
        {
            Positions = _Positions;
        }
    }
    public List<BackDecorPos> BackgroundDecPos;
    [System.Serializable]
    public struct BackDecorFixedPos
    {
        public int Pos;
        public GameObject[] Prefab;
        public BackDecorFixedPos(int _pos, GameObject[] _prefab)
        {
            Pos = _pos;
            Prefab = _prefab;
        }
    }
    [System.Serializable]
    public struct BackDecorFixed
    {
        public int ActiveSprite;
        public BackDecorFixedPos[]Data;
        public BackDecorFixed(int _activeSprite,BackDecorFixedPos[] _data)
        {
            ActiveSprite = _activeSprite;
            Data = _data;
        }
    }
    public BackDecorFixed[]  DecPrefabFixed;
    [Range(0f, 1f)]
    public float DecFixedChance;

    public override void SpawnDecoration(int background = -1)
    {
        // A negative argument means the currently active background.
        int current_background = (background < 0) ? ActiveBackground : background;
        // Grows the outer list until there is a list for every background. Only when the counts
        // already match are the objects on that background destroyed.
        if (DecObjects.Count != BacksT.Length)
        {
            for (int i = DecObjects.Count; i < BacksT.Length; i++)
                DecObjects.Add(new List<GameObject>());
        }
        else
        {
            foreach (GameObject go in DecObjects[current_background])
                Destroy(go);
        }
        DecObjects[current_background].Clear();


        if (BackgroundDecPos != null)
          if (BackgroundDecPos.Count>ActiveSprite)
            if (BackgroundDecPos[ActiveSprite].Positions.Length > 0)
            {
                for (int i = 0; i < BackgroundDecPos[ActiveSprite].Positions.Length; i++)
                {
                    // Each slot is skipped with probability emptyDecorationChance; with 0.25,
                    // about three slots in four get an object.
                    if (Random.value > emptyDecorationChance)
                    {
                        GameObject prefab = null;
                        if (DecPrefabFixed.Length > 0)
                        {
                            // Only the first entry matching ActiveSprite is searched, because
                            // prefab is no longer null once a fixed prefab has been chosen.
                            foreach(BackDecorFixed dec in DecPrefabFixed)
                                if (dec.ActiveSprite == ActiveSprite)
                                  if (prefab == null)
                                  {
                                      foreach(BackDecorFixedPos pos in dec.Data)
                                      {
                                          if (pos.Pos == i)
                                          {
                                              // A fixed prefab is used with probability 1 −
                                              // DecFixedChance; with 0.3 that is about 70% of
                                              // matching slots.
                                              if (Random.value > DecFixedChance)
                                                  if (pos.Prefab.Length > 0)
                                                      prefab= pos.Prefab[Random.Range(0, pos.Prefab.Length)];
                                                // Stops at the first entry for this slot whether or
                                                // not a prefab was picked, so a miss falls through
                                                // to DecPrefab.
                                                break;
                                          }
                                      }
                                  }
                        }
                        if (prefab == null)
                            prefab = DecPrefab[Random.Range(0, DecPrefab.Length)];
                        DecObjects[current_background].Add(CreateDecoration(prefab, BackgroundDecPos[ActiveSprite].Positions[i], current_background));
                    }
                }
            }
    }
    #region SpawnDec
    /// <summary>
    /// Spawns at the background's position and then reparents, so the local position set afterwards
    /// is relative to that background.
    /// </summary>
    public GameObject CreateDecoration(GameObject target,Vector3 pos, int background)
    {
        GameObject go = Instantiate(target, BacksT[background].position, Quaternion.identity);
        go.transform.SetParent(BacksT[background]);
        // Overrides z, so every decoration sits at dec_z_offset in the background's local space.
        pos.z = dec_z_offset;
        go.transform.localPosition = pos;
        return go;
    }
    #endregion
    #endregion
}
