/*
 * Moves the player through a CharacterController, turning with the Horizontal axis and walking
 * with the Vertical one. Movement stops while the flowchart's disableClicks flag is true. In Town,
 * Start puts the player outside the building named by the saved last scene. Starting the Apartment
 * scene wipes all PlayerPrefs, and after two minutes with no key held the game loads Title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Fungus;

[RequireComponent(typeof(CharacterController))]
public class PlayerController : MonoBehaviour
{
    public float speed;
    public float rotateSpeed;
    public Flowchart flowchart;

    /// <summary>
    /// Measured in seconds, because Update subtracts Time.deltaTime each frame.
    /// </summary>
    const double restartDelay = 120;
    double timeToRestart = restartDelay;

    // Start is called before the first frame update
    void Start()
    {
        if (string.Compare(gameObject.scene.name, "Apartment") == 0)
        {
            PlayerPrefs.DeleteAll();
        }

        if (string.Compare(gameObject.scene.name, "Town") == 0 && flowchart)
        {
            // The key is the save profile, an underscore, then the flowchart's substitution of
            // "lastScene". A missing key returns an empty string, which matches no branch, so the
            // player stays where the scene placed them.
            string lastScene = PlayerPrefs.GetString(SetSaveProfile.SaveProfile + "_" +
                flowchart.SubstituteVariables("lastScene"));
            if (string.Compare(lastScene, "Cafe") == 0)
            {
                // Each branch sets the position with identity rotation and then turns about Y, so
                // the final heading is only that yaw. For example, Cafe ends facing 90 degrees.
                GetComponent<Transform>().SetPositionAndRotation(new Vector3(-3.0f, 2.2f, 9.7f),
                    Quaternion.identity);
                GetComponent<Transform>().Rotate(new Vector3(0.0f, 90.0f, 0.0f));
            }
            if (string.Compare(lastScene, "Convenience Store") == 0)
            {
                GetComponent<Transform>().SetPositionAndRotation(new Vector3(0.0f, 2.2f, 25.0f),
                    Quaternion.identity);
                GetComponent<Transform>().Rotate(new Vector3(0.0f, 180.0f, 0.0f));
            }
            if (string.Compare(lastScene, "Fast Food Joint") == 0)
            {
                GetComponent<Transform>().SetPositionAndRotation(new Vector3(20.0f, 2.2f, 19.0f),
                    Quaternion.identity);
                GetComponent<Transform>().Rotate(new Vector3(0.0f, 0.0f, 0.0f));
            }
            if (string.Compare(lastScene, "Laundromat") == 0)
            {
                GetComponent<Transform>().SetPositionAndRotation(new Vector3(43.0f, 2.2f, 22.5f),
                    Quaternion.identity);
                GetComponent<Transform>().Rotate(new Vector3(0.0f, -90.0f, 0.0f));
            }
            if (string.Compare(lastScene, "Club") == 0)
            {
                GetComponent<Transform>().SetPositionAndRotation(new Vector3(43.0f, 2.2f, 50.5f),
                    Quaternion.identity);
                GetComponent<Transform>().Rotate(new Vector3(0.0f, -90.0f, 0.0f));
            }
            if (string.Compare(lastScene, "Bar") == 0)
            {
                GetComponent<Transform>().SetPositionAndRotation(new Vector3(17.0f, 2.2f, 51.2f),
                    Quaternion.identity);
                GetComponent<Transform>().Rotate(new Vector3(0.0f, 90.0f, 0.0f));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKey)
        {
            // Holding any key or mouse button restarts the countdown, so Title loads only after
            // 120 seconds with no such input.
            timeToRestart = restartDelay;
        }

        timeToRestart -= Time.deltaTime;

        if (timeToRestart <= 0.0)
        {
            SceneManager.LoadScene("Title");
        }

        if (flowchart && !flowchart.GetBooleanVariable("disableClicks"))
        {
            CharacterController controller = GetComponent<CharacterController>();
            // SimpleMove takes a speed in units per second and adds gravity itself, so only the
            // rotation needs the deltaTime factor.
            transform.Rotate(0.0f, Input.GetAxis("Horizontal") * rotateSpeed * Time.deltaTime, 0.0f);
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            float currSpeed = speed * Input.GetAxis("Vertical");
            controller.SimpleMove(forward * currSpeed);
        }
    }
}
