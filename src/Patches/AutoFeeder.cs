/*
 * Turns a container into a timed feeder for nearby tamed animals. SetAsAutoFeeder attaches the
 * component, and Awake caches the ZNetView and Container on the same object. FixedUpdate runs only
 * on the owning peer and does a feeding pass about every ten seconds. In each pass, every hungry
 * tamed character within 15 units gets the first chest item its AI can consume, and one unit of
 * that item is removed per animal.
 */
using UnityEngine;
using System.Linq;

namespace MajesticChickens.Patches;

public class AutoFeeder : MonoBehaviour
{
    private ZNetView _znv;
    private Container _chest;
    /// <summary>
    /// Starts at the 10-second threshold, so the first owned FixedUpdate feeds at once instead of
    /// waiting a full interval.
    /// </summary>
    private float counter = 10f;
    private const float radius = 15f;

    public static void SetAsAutoFeeder(GameObject go)
    {
        go.AddComponent<AutoFeeder>();
    }

    private void Awake()
    {
        _znv = GetComponent<ZNetView>();
        _chest = GetComponent<Container>();
    }

    private void FixedUpdate()
    {
        try
        {
            if (!_znv || !_znv.IsValid() || !_znv.IsOwner()) return;
            counter += Time.deltaTime;
            if (counter >= 10)
            {
                counter = 0;

                if (Character.s_characters is null) return;
                var hungryTameables = Character.s_characters
                    .Where(x => x != null && x.IsTamed() && Vector3.Distance(x.transform.position, transform.position) <= radius && x.GetComponent<Tameable>()?.IsHungry() == true)
                    .Select(x => x.GetComponent<Tameable>())
                    .Where(t => t != null);

                foreach (var t in hungryTameables)
                {
                    if (t == null) continue;

                    var monsterAI = t.m_monsterAI;
                    if (monsterAI == null)
                    {
                        continue;
                    }

                    // A missing chest or inventory ends the whole pass, not just the turn of this
                    // animal.
                    if (_chest == null || _chest.GetInventory() == null) return;
                    var items = _chest.GetInventory().GetAllItems();
                    if (items == null)
                    {
                        continue;
                    }

                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i] == null) continue;
                        if (monsterAI.CanConsume(items[i]))
                        {
                            if (t.m_nview == null || !t.m_nview.IsValid()) break;
                            _chest.GetInventory().RemoveItem(items[i], 1);
                            // Ownership of the animal's network view is claimed before
                            // OnConsumedItem, so that call runs with this peer as owner.
                            t.m_nview.ClaimOwnership();
                            t.OnConsumedItem(null);
                            break;
                        }
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError($"MajesticChickens: Error in AutoFeeder.FixedUpdate: {ex.Message}\n{ex.StackTrace}");
        }
    }
}
