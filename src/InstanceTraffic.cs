/*
 * Switches city traffic on and off for the Traffic game mode. Awake registers this component with
 * the manager's game logic. In Traffic mode, Start activates the traffic prefab, has its AI
 * controller instantiate cars and shows the shared cars parent, then hides both again if a
 * challenge is in progress. OnDisable hides them and destroys every car under the parent.
 */
using UnityEngine;

public class InstanceTraffic : MonoBehaviour
{
    public GameObject trafficPrefab;

    [HideInInspector]
    public GameObject carsParent;

    public LayerMask layerMask = -1;

    private AIContoller ACScript;


    void Awake() {
        MySingleton<Manager>.Instance.gameLogic.instanceTraffic = this;
    }

    void Start()
    {
        if (MySingleton<Manager>.Instance.gameMode == Manager.GameMode.Traffic) {
      
            trafficPrefab.SetActive(true);

			if (MySingleton<Manager>.Instance.gameLogic.trafficModeInstantiater) {
				MySingleton<Manager>.Instance.gameLogic.trafficModeInstantiater.SetActive(true);
			}

            Debug.Log(gameObject.name);
            

            trafficPrefab.GetComponent<AIContoller>().InstantiateCars();

            carsParent = MySingleton<Manager>.Instance.gameLogic.carsParent;
            



            carsParent.SetActive(true);

			// During a challenge the cars are still spawned, but the prefab and the parent are
			// both left inactive.
			if (MySingleton<Manager>.Instance.gameLogic.challangeInProgress) {
				

				trafficPrefab.SetActive(false);
				carsParent.SetActive(false);

			}

        }

    }

    void OnEnable() {
        if (MySingleton<Manager>.Instance.isChallangeAvailable)
        {
            MySingleton<Manager>.Instance.challangeModeManager._aiContollerCity = FindObjectOfType<AIContoller>();
        }

    }

    void OnDisable() {
        // Returns early when the manager singleton is null, since OnDisable can run during
        // teardown.
        if (MySingleton<Manager>.Instance == null) return;

        if (MySingleton<Manager>.Instance.gameMode == Manager.GameMode.Traffic)
        {
            if (trafficPrefab)
            {
                trafficPrefab.SetActive(false);
            }

            if (carsParent) {
                carsParent.SetActive(false);

                // Destroy takes effect only after the current frame update, so the child list
                // stays intact while this loop walks it. SetActive(false) hides each car at once.
                foreach (Transform child in carsParent.transform) {
                    child.gameObject.SetActive(false);
                    Destroy(child.gameObject);
                }
            }

        }
    }
}
