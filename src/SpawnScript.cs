/*
 * Aims and launches a ball from this object's position with the mouse. A press in the lower part
 * of the screen records the start point. While the button is held, each frame rotates this object
 * to the aim and stores the shot's speed. Release starts a "Fire" coroutine on Controll.Instance.
 * Fire then blocks further throws until a short timer runs out.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour
{
    public static SpawnScript Instance;
    public GameObject BallPrefb;
    GameObject ball; // here the reference of the thrown ball will be stored.
    public bool isPressed, isBallThrown;
    Vector3 oldMousePos;
    public bool destroy;
    public GameObject dot;
    public static float velocity;
    public float mass, firePower;
    public float dist;
    float power = 1f;
    public bool end;
    public float myTimer = 2F;
    void Start ()
    {
        // The first SpawnScript to start becomes the shared instance, and later ones leave it
        // unchanged.
        if(Instance == null)
        {
            Instance = this;
        }
        isPressed = false;
        isBallThrown = false;
	}
   private void OnEnable()
    {
        end = false;
      
    }
    void Update()
    {
        
        if(end == false)
        {
          
            // We will be updating the direction and strength of the arrow according to the touch here.
            // We will also check here, if the touch is released, we will fire the ball by starting Fire on the Controll instance;
            if (myTimer > 0)
           {
                myTimer -= Time.deltaTime;
                // The timer reaching zero clears isBallThrown, which allows the next press. Fire
                // sets it to 0.2 seconds.
                if(myTimer <= 0)
                {
                    isBallThrown = false;
                }
           }
            // Mouse y counts from the bottom of the screen, so only clicks in the lower 70% start
            // or release a shot.
            if(Input.mousePosition.y < Screen.height* 0.7f && isBallThrown == false)
            {
          
             if (Input.GetMouseButtonDown(0))
             {
                 dot.SetActive(true);
                 oldMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                 isPressed = true;
              }
               else if (Input.GetMouseButtonUp(0))
            {
                    Controll.Instance.StartCoroutine("Fire");            
            }
            }

            if (isPressed == true && isBallThrown == false)
            {
                Vector3 force = GetForceFrom(oldMousePos, Camera.main.ScreenToWorldPoint(Input.mousePosition));

                // Both parts are negated, so the rotation points along the launch direction, which
                // is opposite the force.
                float angle = Mathf.Atan2(force.y * -1, force.x *-1) * Mathf.Rad2Deg;

                transform.eulerAngles = new Vector3(0, 0, angle);

                setTrajectoryPoints(transform.position, force / mass);
            }
        }
     
     
    }

   public void Fire()
    {
        if(isBallThrown == false)
        {
            createBall();
            isPressed = false;
            if (isBallThrown == false)
            {
                ball.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                throwBall(ball);
            }
            // For a prefab named "kamen3", its first two children are also freed and thrown with
            // the same impulse.
            if(BallPrefb.name == "kamen3")
            {
                ball.transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                throwBall(ball.transform.GetChild(0).gameObject);
       
                ball.transform.GetChild(1).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                throwBall(ball.transform.GetChild(1).gameObject);
        
            }
            dot.SetActive(false);
          
            isBallThrown = true;
      
            myTimer = 0.2F;
        }
     
    }
    void createBall()
    {   
        ball = Instantiate(BallPrefb);
        ball.name = "ball";
     
        Vector3 position = transform.position;
        position.z = 5;
        ball.transform.position = position;
 
        ball.SetActive(true);
      
    }
    void throwBall(GameObject ball)
    {
  
        ball.SetActive(true);
        ball.GetComponent<Rigidbody2D>().simulated = true;
        ball.GetComponent<Rigidbody2D>().AddForce(GetForceFrom(oldMousePos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) * -1, ForceMode2D.Impulse);
   
    }
    /// <summary>
    /// Only the y difference depends on the mouse, and x is always -firePower. With firePower 5 and
    /// a drag from y=2 to y=0, the result is (-5,-2), and throwBall launches with (5,2).
    /// </summary>
    Vector2 GetForceFrom(Vector3 fromPos, Vector3 toPos)
    {
      
        return (new Vector2(0, toPos.y) - new Vector2(firePower, fromPos.y)) * power;
    }
   
    void setTrajectoryPoints(Vector3 pStartPosition, Vector3 pVelocity)
    {
        // Stores the magnitude of force/mass in the shared static field.
        velocity = Mathf.Sqrt((pVelocity.x * pVelocity.x) + (pVelocity.y * pVelocity.y));
    }
}
