/*
 * Controls a door that blocks the player and opens either when bought or when a given area is
 * announced. Awake reads the SKU from an attached SKU component; without one the door is marked
 * not buyable. On a store purchase event carrying this door's SKU, it plays a sound, clears the
 * SKU, drops the blocking collider and slides both halves apart. It then announces each area the
 * door opens and rescans pathfinding. A door with opensOnArea set opens without sound when its
 * configured area is announced.
 */
using UnityEngine;
using System.Collections;

public class ObstacleController : MonoBehaviour
{
    private string SKU;

    [Tooltip("Should the door open itself when its area gets unlocked?")]
    public bool opensOnArea;
    [Tooltip("If so, when should the door open?")]
    public int openWhenAreaXUnlocked;
    public bool canBeBought = true;

    [Header("Open Door Variables")]
    public Transform leftDoor;
    public Transform rightDoor;
    public float slideAmount;
    public float doorSpeed = 1f;
    Collider playerBlock;
    [Tooltip("The area which this door opens, this is used to assign new spawnpositions for the enemy controller.")]
    public int[] opensAreas = new int[2];
    [Header("Pathfinding")]
    public GameObject blockade;
    AudioSource source;

    // Use this for initialization
    void Awake()
    {
        if (GetComponent<SKU>() != null)
        {
            SKU = GetComponent<SKU>()._SKU;
        }
        else {
            canBeBought = false;
        }
        source = GetComponent<AudioSource>();
        playerBlock = GetComponent<Collider>();
    }

    void OnEnable()
    {
        StoreEventHandler.onObstaclePurchaseSuccess += PurchaseSuccess;
        GameEventHandler.onGameNewArea += NewArea;
    }

    void OnDisable()
    {
        StoreEventHandler.onObstaclePurchaseSuccess -= PurchaseSuccess;
        GameEventHandler.onGameNewArea -= NewArea;
    }

    void PurchaseSuccess(string purchasedSKU)
    {
        if (purchasedSKU == SKU)
        {
            source.Play();
            if (SKU != null)
            {
                // Clears the SKU stored on the component; the cached SKU field here keeps its
                // value.
                GetComponent<SKU>()._SKU = null;
            }
            PlayerEventHandler.FirePlayerEventUpdateInteraction();
            RemoveObstacle();
            for (int i = 0; i < opensAreas.Length; i++)
            {
                // Each announcement raises onGameNewArea, so other doors waiting on that area open
                // in turn.
                GameEventHandler.FireGameEventNewArea(opensAreas[i]);
            }
            // Pathfinding is rescanned here and again when OpenDoors finishes.
            UpdatePathfinding();
        }
    }

    void UpdatePathfinding()
    {
        if (blockade == null)
        {
            Debug.LogWarning("Pathfinding blocker cannot be found, aborting scan.");
            return;
        }
        // The blockade is disabled before AstarPath.active.Scan so that the rebuilt graph no
        // longer treats the doorway as blocked.
        blockade.SetActive(false);
        AstarPath.active.Scan();
    }

    void NewArea(int area)
    {
        if (!opensOnArea) return;
        if (area == openWhenAreaXUnlocked)
        {
            RemoveObstacle();
        }
    }

    void RemoveObstacle()
    {
        if (playerBlock != null)
        {
            playerBlock.enabled = false;
        }
        StartCoroutine(OpenDoors());

    }

    IEnumerator OpenDoors()
    {
        // The target is measured from the left door's current local x, and only that door is
        // checked. The right door moves the same step in the opposite direction each frame.
        float target = leftDoor.localPosition.x + slideAmount;
        while (leftDoor.localPosition.x < target)
        {
            leftDoor.Translate(Vector3.right * doorSpeed * Time.deltaTime);
            rightDoor.Translate(Vector3.left * doorSpeed * Time.deltaTime);
            yield return null;
        }
        UpdatePathfinding();
    }
}
