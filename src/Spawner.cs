using UnityEngine;

public class Spawner : MonoBehaviour
{
    public ObjectPooler thisSpawnerPooler;
    public bool isAContinuousSpawn;
    public float minDistance, maxDistance;

    PlayerSpeedManager playerSpeedManager;
    float objToSpawnSize;
    int grassCount;

    void Start()
    {
        playerSpeedManager = FindObjectOfType<PlayerSpeedManager>();
    }

    void OnBothPlayersReady()
    {
        if (isAContinuousSpawn) //If it's a continuous Spawn, it uses the BoxCollider2D size to know if it has to spawn the next one
        {
            // Uses the collider width of the first template only, so all templates are taken to
            // share that width.
            objToSpawnSize = thisSpawnerPooler.pooledObjectsTemplates[0].GetComponentInChildren<BoxCollider2D>().size.x;
            Invoke("Spawn", 0.1f);
        }
        else //If it's a normal spawn, it just spawns every x distance
        {
            // Turns a distance into a delay at the current speed, e.g. (8 - 2) / 4 = 1.5 seconds
            // at most. This needs a positive speed.
            Invoke("Spawn", Random.Range(0f, (maxDistance - minDistance) / playerSpeedManager.movingSpeed));
        }
    }

    //This function is called periodically. Each time asks to the object pooler for a pooled object, 
    //Then using the position of the spawner places the object and waits a period of time to be called again.
    void Spawn()
    {
        //Call the object pooler to get a pooled object of this time and set it on the position of this spawner and active it
        GameObject obj = thisSpawnerPooler.GetPooledObject();
        obj.transform.position = transform.position;
        obj.SetActive(true);

        //If it's continuous spawn, alternate the sorting layer in a cycle
        if (isAContinuousSpawn)
        {
            // Consecutive pieces go on alternating layers, so overlapping neighbours draw in a
            // fixed order.
            if (grassCount % 2 == 0)
            {
                obj.GetComponent<SpriteRenderer>().sortingLayerName = "Grass1";
            }
            else
            {
                obj.GetComponent<SpriteRenderer>().sortingLayerName = "Grass2";
            }
            grassCount++;
        }
        //Invokes itself repeatedly
        if (isAContinuousSpawn)
        {
            if (playerSpeedManager.movingSpeed < 4f)
            {
                // Delay is width over speed minus a lead, so the next piece spawns before the last
                // one has passed. Width 10 at speed 3 gives 3.33 - 1.5 = 1.83 seconds.
                Invoke("Spawn", objToSpawnSize / playerSpeedManager.movingSpeed - 1.5f);
            }
            else
            {
                Invoke("Spawn", objToSpawnSize / playerSpeedManager.movingSpeed - 0.2f);
            }
        }
        else
        {
            // A random gap in distance, converted to seconds at the current speed.
            Invoke("Spawn", Random.Range(minDistance, maxDistance) / playerSpeedManager.movingSpeed);
        }
    }
}
