/*
 * Swaps the player between robot and jet forms. Each conversion copies the active form's position
 * onto the other form, then hides the active form and its camera and shows a transition object.
 * After four seconds it shows the other form and its camera.
 */
using System.Collections;
using UnityEngine;

public class PlayerPositionSwitching : MonoBehaviour
{

    public GameObject robot;
    public GameObject jet;

    public GameObject jetcam;
    public GameObject robotcam;

    public GameObject robotToJet;
    public GameObject jetToRobot;

    // Use this for initialization
    void Start()
    {

    }
    public void ConvertyToJet()
    {
        StartCoroutine(TransferRobotToJet());
    }

    public void ConvertyToRobot()
    {
        StartCoroutine(TransferJetToRobot());
    }
    /// <summary>
    /// The position is copied before anything is hidden, while the robot still stands where the
    /// player left it. The transition object stays active after the wait, because nothing here
    /// turns it off.
    /// </summary>
    public IEnumerator TransferRobotToJet()
    {
        GetCurrentRobotPosition();
        robot.SetActive(false);
        robotcam.SetActive(false);
        robotToJet.SetActive(true);
        yield return new WaitForSeconds(4);
        jet.SetActive(true);
        jetcam.SetActive(true);

    }

    public IEnumerator TransferJetToRobot()
    {
        GetCurrentJetPosition();
        jet.SetActive(false);
        jetcam.SetActive(false);
        jetToRobot.SetActive(true);
        yield return new WaitForSeconds(4);
        robot.SetActive(true);
        robotcam.SetActive(true);

    }

    public void GetCurrentRobotPosition()
    {
        jet.transform.position = robot.transform.position;
    }

    public void GetCurrentJetPosition()
    {
        robot.transform.position = jet.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
