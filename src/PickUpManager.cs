/*
 * Fills a pool of inactive pick-up copies at start, then every 10 seconds activates the next one
 * in turn and drops it at y 20 with a random x.
 */
using UnityEngine;

public class PickUpManager : MonoBehaviour 
{
    public GameObject PickUpObject;
    public int NumberOfPickUps = 5;
    GameObject[] PickUpList;
    float spawnTimer;
    int spawnIndex;
    float speed = 3;
	void Start () 
    {
        PickUpList = new GameObject[NumberOfPickUps];

        for(int counter = 0; counter < NumberOfPickUps; counter ++)
        {
            GameObject tempObject = Instantiate(PickUpObject);
            tempObject.transform.position = new Vector3(-10 * counter,0, 0);
            PickUpList[counter] = tempObject;
            tempObject.SetActive(false);
        }
	}

	void Update () 
    {
        spawnTimer += Time.deltaTime;
        if(spawnTimer > 10)
        {
            spawnTimer = 0;
            
                PickUpList[spawnIndex].SetActive(true);
                // The integer overload of Random.Range excludes its upper bound, so x is 0 to 19.
                PickUpList[spawnIndex].transform.position = new Vector3(Random.Range(0, 20), 20, 0);
                spawnIndex++;
                // With 5 pick-ups the sixth spawn reuses index 0 and moves it even if it is still
                // active.
                if (spawnIndex >= NumberOfPickUps)
                {
                    spawnIndex = 0;
                }
            
        }
	}
}
