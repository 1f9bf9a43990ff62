/*
 * Drives the player robot. Holding the left mouse button over ground moves it toward the pointer.
 * It carries a fruit to a lock to open the door, and a mine kills it and rebuilds the level after
 * a delay. Movement, grabbing and death each work only while their flag is on, and the static
 * instance and door flag are shared with other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Robot_Lvl1 : MonoBehaviour
{
    public static Robot_Lvl1 instanceRobot;
    private Fruit carryingFruit;
    UnlockDoor unlockDoor;
    MineBehaviour mine;
    public Object explodePrefab;
    public Object boomPrefab;
    public bool deplacementFunction;
    bool AttraperFunction;
    bool DeathFunction;
    /// <summary>
    /// Door objects read this every frame: true lifts the door, and false puts it back at its
    /// closed spot.
    /// </summary>
    public static bool doorOpen = false;
    public LayerMask Sol;
    public Transform Target;
    public float speed = 10f;
    public Material Light_robot;
    AudioSource audio;
    public float previousTeleport;

    enum direction
    {
        Forward,
        Left,
        Backward,
        Right,
    };

    direction m_MyDirection;


    void Start()
    {
        // Parenting the robot to the level root means DestroyLevel removes it along with the rest
        // of the level.
        transform.SetParent(LevelManager.Instance.levelData);
        Target.SetParent(LevelManager.Instance.levelData);
        Target.position = Vector3.zero;
        previousTeleport = 0;
        if (instanceRobot != null)
        {
            Debug.Log("Singleton Robot twice");
            return;
        }
        instanceRobot = this;
        audio = GetComponent<AudioSource>();
        m_MyDirection = direction.Right;
    }

    /// <summary>
    /// Only the registered robot clears the static reference, so destroying a duplicate leaves it
    /// in place.
    /// </summary>
    void OnDestroy()
    {
        if (instanceRobot == this)
        {
            instanceRobot = null;
        }
    }
    void Update()
    {
        if (carryingFruit != null)
        {
            carryingFruit.transform.position = transform.position + (Vector3.up * 1f);
        }
    }

    public void LeaveFruit(UnlockDoor unlockDoor)
    {

        // Drops the fruit just above the lock and disables its collider so its trigger cannot fire
        // again. Then the lock's first child is hidden and the door opens.
        if (carryingFruit != null && AttraperFunction)
        {
            carryingFruit.transform.position = unlockDoor.transform.position + Vector3.up * 0.5f;
            carryingFruit.GetComponent<Collider>().enabled = false;
            carryingFruit = null;
            unlockDoor.transform.GetChild(0).gameObject.SetActive(false);
           
                doorOpen = true;

            

            SoundManager.PlaySound("Porte");
        }
    }

    public void OpenDoor(DoorBehaviour door)
    {
       
    }

    void FixedUpdate()
    {
        if (deplacementFunction)
        {
            if (!audio)
            {
                audio = GetComponent<AudioSource>();
            }
            if (Input.GetKey(KeyCode.Mouse0))
            {
                //position cliquée
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit rayhit;
                // Only hits on the Sol layers within 100 units count. The target keeps the robot's
                // height, so the robot turns only around Y.
                if (Physics.Raycast(ray, out rayhit, 100, Sol))
                {
                    Target.position = new Vector3(rayhit.point.x, transform.position.y, rayhit.point.z);
                    Vector3 targetPosition = Target.position;
                    targetPosition.y = transform.position.y;
                    Target.position = targetPosition;

                    // je l'oriente vers le point cliqué
                    Quaternion baseRotation = transform.rotation;
                    // LookAt gives the full turn, and the forward step uses that facing, so the
                    // robot heads straight at the point while the shown rotation eases 10 ×
                    // deltaTime of the way. Each step moves deltaTime × 6 units, so a 0.02 s step
                    // moves 0.12.
                    transform.LookAt(Target);
                    Quaternion outRotation = transform.rotation;
                    // j'avance
                    transform.position = Vector3.Lerp(transform.position, transform.position + transform.forward, Time.deltaTime * 6);
                    transform.rotation = Quaternion.Lerp(baseRotation, outRotation, Time.deltaTime * 10);

                    //audio start if else avec marche robot
                    if (!audio.isPlaying) //update audio
                    {
                        audio.Play();
                    }
                }
            }
            else
            {
                audio.Stop();
            }
        }
        // Velocity is zeroed every physics step, moving or not, so collisions cannot push the
        // robot.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

  

    /// <summary>
    /// Eases the rotation toward the yaw for m_MyDirection; for example, Right gives 90 degrees
    /// about Y.
    /// </summary>
    void Deplacement()
    {
        Quaternion wantedRotation = Quaternion.identity;
        switch (m_MyDirection)
        {
            case direction.Forward:
                wantedRotation = Quaternion.identity;
                break;
            case direction.Left:
                wantedRotation = Quaternion.Euler(0, 270, 0);
                break;
            case direction.Backward:
                wantedRotation = Quaternion.Euler(0, 180, 0);
                break;
            case direction.Right:
                wantedRotation = Quaternion.Euler(0, 90, 0);
                break;
            default:
                break;
        }
        transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation, Time.deltaTime * 10);
    }

    public void Action(Fruit fruit)
    {
        // Only one fruit is carried at a time, and only once grabbing is enabled.
        if (carryingFruit == null && AttraperFunction)
        {
            carryingFruit = fruit;
            SoundManager.PlaySound("Fruit");
        }
    }

    public void Death(MineBehaviour ennemi)
    {
        if (DeathFunction)
        {
            SoundManager.PlaySound("Explosion");
            ScoreShower.Instance.AddDeath();
            // In level 0, a death also wipes both point totals.
            if (LevelManager.Instance.m_CurrentLevelID == 0)
            {
                ScoreShower.Instance.humanPoints = 0;
                ScoreShower.Instance.machinePoints = 0;
            }
            doorOpen = false;
            Instantiate(explodePrefab, transform.position, Quaternion.Euler(0, -45, 0));
            // The marker sits below the centre by localScale.y / 1.7. It is kept in the shared
            // list so that a new game can destroy it.
            LevelDataManager.levelinstance.boomPrefabs.Add(Instantiate(boomPrefab, transform.position + new Vector3(0, - transform.localScale.y / 1.7f, 0), Quaternion.Euler(90, 0, 0)));

            ennemi.gameObject.SetActive(false);
            StartCoroutine(C_ReloadGame(2)); //delay
        }
    }

    public void SetBoolDeplacement(bool setdeplacement)
    {
        deplacementFunction = setdeplacement;
    }

    public void SetBoolAttraper(bool setAttraper)
    {
        AttraperFunction = setAttraper;
    }

    public void SetBoolDeath(bool setDeath)
    {
        DeathFunction = setDeath;
    }

    public void ActiveAllFunctionnalities(bool active = true)
    {
        SetBoolDeplacement(active);
        SetBoolAttraper(active);
        SetBoolDeath(active);
    }

    /// <summary>
    /// Hides the robot and turns off every ability during the delay, so it cannot move, grab or die
    /// again. Then it clears the static reference so that the robot of the rebuilt level registers
    /// itself.
    /// </summary>
    IEnumerator C_ReloadGame(float delay)
    {
        transform.GetComponent<MeshRenderer>().enabled = false;
        ActiveAllFunctionnalities(false);

        yield return new WaitForSeconds(delay);
        SoundManager.PlaySound("Voice06");
        instanceRobot = null;
        LevelManager.Instance.CreateLevel(LevelManager.Instance.m_CurrentLevelID);

    }

    public void SetMaterialColor(Color color)
    {
        // Changes the referenced material, so every renderer sharing it takes the colour;
        // CreateLevel resets it to white on a new start.
        Light_robot.color = color;
    }
}
