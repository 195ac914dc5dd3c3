/*
 * Keeps one object named "spawn" in the scene. It is created at a random position on start and
 * created again on any frame where none is found.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour 
{
    public GameObject spawnspot;


    // Use this for initialization
    void Start () {
        initializeGamePlay(); 
    } 

    void initializeGamePlay()
    {
        // x falls in -4 to 7.5 and y in -0.1 to 4, at a fixed depth of 10.
        Vector3 position = new Vector3(Random.Range(-4F,7.5F),Random.Range(-0.1F,4F),10F); 
        GameObject target = Instantiate(spawnspot, position, Quaternion.identity);
        target.name = "spawn";
    }
	
	// Update is called once per frame
	void Update () {

        
            if(GameObject.Find("spawn") == null)
            {
                initializeGamePlay();
            }
            
	       
	}
}
