/*
 * Runs a quick-time sequence while the player stands within AreaSize. Every beat it spawns a
 * LoveButton, queues it, and counts the buttons' reports, adding one per success and zeroing on a
 * failure or miss. Leaving the area destroys pending buttons and resets the score. Every report
 * dequeues the head, so buttons are expected to resolve in spawn order; a mismatch is only logged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoveMachine : MonoBehaviour
{
    public enum MachineState { Inactive, Activated };
    
    public float AreaSize = 1;
    public int QTENum = 4;
    public int QTEBPM = 180;
    public float QTEVelocity = 1;
    public float QTETimeRange = 0.1f;
    public int QTEMatingScore = 5;
    public Transform LoveButtonsFinish;
    public GameObject LoveButtonPrefab;
    public bool UseCone;
    public bool UseMove;

    private int QTECurrentScore;
    private float QTEDeltaTime;
    private float QTENextTime;
    private Queue<LoveButton> QTEButtons;

    public MachineState State { get; private set; }

    private GameObject player;

    public void Start()
    {
        // Seconds per beat: 180 BPM gives about 0.333 s.
        QTEDeltaTime = 60f / QTEBPM;
        QTEButtons = new Queue<LoveButton>();
        
        player = GameObject.FindGameObjectWithTag("Player");
        if(player == null)
        {
            Debug.Log("ERROR"); 
        }

        startInactive();
    }

    public void Update()
    {
        switch(State)
        {
            case MachineState.Inactive:
                updateInactive();
                break;
            case MachineState.Activated:
                updateActivated();
                break;
        }
    }

    public void NoticeButtonSuccess(LoveButton button, float howGood)
    {
        var popped = QTEButtons.Dequeue();
        if(!popped.Equals(button)) { Debug.Log("[ERROR]"); }

        QTECurrentScore++;
        checkMating();
    }

    public void NoticeButtonFailure(LoveButton button)
    {
        var popped = QTEButtons.Dequeue();
        if(!popped.Equals(button)) { Debug.Log("[ERROR]"); }
        penalizeFailure();
    }

    public void NoticeButtonMissed(LoveButton button)
    {
        var popped = QTEButtons.Dequeue();
        if(!popped.Equals(button)) { Debug.Log("[ERROR]"); }
        penalizeMissed();
    }

    private void startInactive() 
    {
        State = MachineState.Inactive;
        foreach(var b in QTEButtons)
        {
            // Disabling first stops these buttons from reporting back, since Destroy takes effect
            // only at the end of the frame.
            b.enabled = false;
            GameObject.Destroy(b.gameObject);
        }
        QTEButtons.Clear();
        QTECurrentScore = 0;
        QTENextTime = 0;
    }

    private void startActivated() 
    {
        State = MachineState.Activated;
        QTEButtons.Clear();
        QTECurrentScore = 0;
        // The first button spawns one beat after activation.
        QTENextTime = Time.time + QTEDeltaTime;
    }

    private void updateInactive()
    {
        if((transform.position - player.transform.position).magnitude < AreaSize)
        {
            // Moving straight into updateActivated handles the new state in the same frame.
            startActivated();
            updateActivated();
        }
    }

    private void updateActivated()
    {
        // Leaving range resets the machine, which then spawns nothing more.
        if((transform.position - player.transform.position).magnitude >= AreaSize)
        {
            startInactive();
            updateInactive();
            return;
        }

        if(Time.time >= QTENextTime)
        {
            int button = generateButton();
            GameObject go = GameObject.Instantiate(LoveButtonPrefab);
            
            if(go == null) { Debug.Log("[ERROR]"); }
            
            go.transform.SetParent(transform, true);

            // Distance from the spawn point to the finish marker, measured after parenting.
            var distance = (LoveButtonsFinish.transform.position - go.transform.position).magnitude;
            
            LoveButton b = go.GetComponent<LoveButton>();
            // Arrival time at QTEVelocity: a distance of 3 and a velocity of 1 put TimeStamp 3 s
            // ahead. The button only rises along y, so this matches only if the finish lies
            // straight above the spawn point.
            b.TimeStamp = Time.time + distance/QTEVelocity;
            b.TimeRange = QTETimeRange;
            b.Velocity = QTEVelocity;
            b.Button = button;
            b.Machine = this;
            
            QTEButtons.Enqueue(b);
            QTENextTime = Time.time + QTEDeltaTime;
        }
    }

    private int generateButton()
    {
        // The integer Range excludes the maximum, giving 0 to QTENum-1; these values index
        // LoveButton.ButtonNames, which has four entries.
        return Random.Range(0,QTENum);
    }

    private void scoreUpdated()
    {
        
    }
    private void checkMating()
    {
        
    }
    private void penalizeFailure()
    {
        // A failure clears the whole streak, not one point.
        QTECurrentScore = 0;
        scoreUpdated();
    }
    private void penalizeMissed()
    {
        QTECurrentScore = 0;
        scoreUpdated();
    }
}
