/*
 * Counts Activate and DisActivate messages in numAct and, every frame, sends activationObject
 * Activate when the count equals requiredActivate and DisActivate otherwise.
 */
using UnityEngine;

public class multAct : MonoBehaviour
{
    public int numAct;
    public int requiredActivate;
    public GameObject activationObject;

    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
        // With requiredActivate 2, two pressed buttons send Activate; releasing one drops numAct
        // to 1 and sends DisActivate.
        if (numAct == requiredActivate)
        {
            activationObject.SendMessage("Activate");
        }
        else
        {
            activationObject.SendMessage("DisActivate");
        }
    }


    void Activate()
    {
        numAct++;
    }
    void DisActivate()
    {
        numAct--;
    }
}
