/*
 * Drives one timed button prompt. It rises at Velocity until its time window opens, then scores a
 * press of its own button, treats any other listed button as a failure, and counts reaching the
 * end of the window as a miss. Each outcome is reported to Machine and the prompt destroys itself.
 * Machine sets the public fields right after spawning, before Start derives the window.
 */
using UnityEngine;

public class LoveButton : MonoBehaviour {
    public static string[] ButtonNames = new string[]{"A","B","X","Y"};

    public enum ButtonState { PosRange, PreRange, InRange };

    public LoveMachine Machine;
    public ButtonState State { get; private set; }
    public int Button = -1;
    public float TimeStamp = -1;
    public float TimeRange = -1;
    public float Velocity = -1;
    public float MinTime { get; private set; }
    public float MaxTime { get; private set; }
    public string ButtonName { get; private set; }

    public void Start()
    {
        // The window is centred on TimeStamp; the boundary times fall in InRange.
        MinTime = TimeStamp - TimeRange/2;
        MaxTime = TimeStamp + TimeRange/2;
        // Button must be 0 to 3 to index these names.
        ButtonName = ButtonNames[Button];
        State = ButtonState.PreRange;
    }

    public void Update()
    {

        if (Time.time < MinTime)
        {
            State = ButtonState.PreRange;
        }
        else if (Time.time > MaxTime)
        {
            State = ButtonState.PosRange;
        }
        else
        {
            State = ButtonState.InRange;
        }

        switch(State)
        {
            case ButtonState.InRange:
                // Another button pressed in range counts as a failure; with no press the prompt
                // waits until it is pressed or passes the range.
                if(Input.GetButtonDown(ButtonName))
                {
                    // The score falls linearly from 1 at TimeStamp to 0 at the window edge:
                    // TimeStamp 10 and TimeRange 0.1 give 0.6 for a press at 10.02.
                    var score = 1 - Mathf.Abs(TimeStamp - Time.time) / (TimeRange / 2);
                    Machine.NoticeButtonSuccess(this, score);
                    buttonSuccess();
                    destroyButton();    
                }
                else if(System.Array.Exists(ButtonNames, Input.GetButtonDown))
                {
                    Machine.NoticeButtonFailure(this);
                    buttonFailure();
                    destroyButton();
                }
                break;
                
            case ButtonState.PosRange:
                Machine.NoticeButtonMissed(this);
                buttonMissed();
                destroyButton();
                break;
                
            default:
                moveButton();
                break;
        }
    }

    private void buttonSuccess() {}
    private void buttonFailure() { }
    private void buttonMissed() { }

    private void destroyButton() { GameObject.Destroy(gameObject); }
    private void moveButton()
    { 
        transform.position += new Vector3(0, Velocity*Time.deltaTime, 0); 
    }




}
