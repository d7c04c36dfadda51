/*
 * Turns the three clock hands and keeps a count per hand that Ans_Judgement_Director reads as the
 * player's answer. A press, from an arrow key gathered in Update or from a hand-button flag in
 * Times_Button_Contoroller, starts a move in FixedUpdate. The count changes by one, a switch turns
 * it into a stop angle and a landing angle, and the hand turns each physics step until its z angle
 * passes the stop, when it is snapped to the landing angle. The minute count rises and the hour
 * count falls, with their hands turning opposite ways. One second press carries the second hand
 * round all twelve marks on a 0.2 second tick, and setting Judge_congratulation_Flag freezes every
 * hand.
 */
using UnityEngine;

public class TimesHand_Set_Controller : MonoBehaviour
{

    [SerializeField]
    private GameObject hour_Hand;

    [SerializeField]
    private GameObject minute_Hand;

    [SerializeField]
    private GameObject second_Hand;

    [SerializeField]
    private Times_Button_Contoroller times_Button_Contoroller;

    /// <summary>
    /// Counts run 0 to 11: the hour wraps from -1 to 11, and the minute and second go back to 0 on
    /// reaching 12.
    /// </summary>
    private int hour_Count;
    private int minute_Count;
    private int second_Count;

    /// <summary>
    /// Stop is the eulerAngles.z at or past which a hand counts as arrived; reset is passed negated
    /// to Quaternion.Euler on arrival, so a reset of 30 leaves z at 330.
    /// </summary>
    private float hour_Stop_Number;
    private float hour_Reset_Number;

    private float minute_Stop_Number;
    private float minute_Reset_Number;

    private float second_Stop_Number;
    private float second_Reset_Number;

    /// <summary>
    /// Set while a hand turns; another press for that hand is dropped, not queued, until it lands.
    /// </summary>
    private bool hour_Move_Flag;
    private bool minute_Move_Flag;
    private bool second_Move_Flag;
    /// <summary>
    /// Asks the next tick to advance second_Count, which is how one press carries the second hand
    /// on from mark to mark.
    /// </summary>
    private bool second_Count_Flag;
    /// <summary>
    /// True only while the second hand rests on a mark, and at start; answers are judged only then.
    /// </summary>
    private bool second_Count_JustFit_Flag;

    /// <summary>
    /// Arrow keys pressed since the last physics step. A key down is seen once per frame in Update,
    /// and a frame may hold no physics step or several, so FixedUpdate reads the press from here.
    /// </summary>
    private bool hour_Key_Flag;
    private bool minute_Key_Flag;
    private bool second_Key_Flag;

    /// <summary>
    /// Degrees per second for the hour and minute hands. The second hand turns six times as far per
    /// step, 3.6 degrees, but only on each 0.2 second tick.
    /// </summary>
    private const float HAND_MOVE_FLOAT = 30.0f;
    private const float STOP_FLOAT_NUMBER = 0.2f;

    /// <summary>
    /// Set back to 0, not reduced by 0.2, so any overshoot past a tick is dropped.
    /// </summary>
    private float now_Time;

    private bool judge_congratulation_Flag;


    public int Hour_Count
    {
        get {return hour_Count;}
    }

    public int Minute_Count
    {
        get {return minute_Count;}
    }

    public int Second_Count
    {
        get {return second_Count;}
    }

    public bool Second_Count_JustFit_Flag
    {
        get {return second_Count_JustFit_Flag;}
    }

    public bool Judge_congratulation_Flag
    {
        get {return judge_congratulation_Flag;}
        set {judge_congratulation_Flag = value;}
    }

    private void Awake() 
    {
        hour_Count = 0;
        minute_Count = 0;
        second_Count = 0;

        hour_Stop_Number = 0.0f;
        hour_Reset_Number = 0.0f;

        minute_Stop_Number = 0.0f;
        minute_Reset_Number = 0.0f;

        second_Stop_Number = 0.0f;
        second_Reset_Number = 0.0f;

        hour_Move_Flag = false;
        minute_Move_Flag = false;
        second_Move_Flag = false;
        second_Count_Flag = false;
        second_Count_JustFit_Flag = true;
    }

    private void Update()
    {
        hour_Key_Flag |= Input.GetKeyDown(KeyCode.LeftArrow);
        minute_Key_Flag |= Input.GetKeyDown(KeyCode.RightArrow);
        second_Key_Flag |= Input.GetKeyDown(KeyCode.UpArrow);

        if(Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Log("hour:" + hour_Count);
            Debug.Log("minute:" + minute_Count);
            Debug.Log("second:" + second_Count);
            Debug.Log("just:" + second_Count_JustFit_Flag);
        }
    }

    private void FixedUpdate()
    {
        TimeHands_change();
        hour_Key_Flag = minute_Key_Flag = second_Key_Flag = false;

        // Inside FixedUpdate, Time.deltaTime is the fixed step, so ticks follow physics time.
        now_Time += Time.deltaTime;

        if(now_Time >= STOP_FLOAT_NUMBER)
        {
            second_Hand_Move_Action();
            now_Time = 0.0f;
        }
    
    }

    private void TimeHands_change()
    {

        // The button flag stays set until the hand lands, so the move flag is what stops it from
        // adding a count on every step.
        if(minute_Key_Flag == true || times_Button_Contoroller.Minute_Hand_Button_clicked_Flag == true)
        {
            if(minute_Move_Flag == false)
            {
                minute_Count++;
                minute_Move_Flag = true;
            }
        }

        if(hour_Key_Flag == true || times_Button_Contoroller.Hour_Hand_Button_clicked_Flag == true)
        {
            if(hour_Move_Flag == false)
            {
                // A count below 0 is set to 11 in the move block below, before the switch reads
                // it.
                hour_Count--;
                hour_Move_Flag = true;
            }
        }


        if(second_Key_Flag == true || times_Button_Contoroller.Second_Hand_Button_clicked_Flag == true)
        {
            if(second_Move_Flag == false)
            {
                // The press itself takes the count from 0 to 1; each later mark comes from
                // second_Count_Flag.
                second_Count++;
                second_Move_Flag = true;
                second_Count_JustFit_Flag = false;
            }
        }

        if(minute_Move_Flag == true)
        {
            if(judge_congratulation_Flag == false)
            {
                // Runs on every step of a move. For a count of 12 the first call sets 1 and 360
                // and zeroes the count; later calls match no case, so those angles hold until
                // landing.
                Set_Times_Minute_Update();
                // The hand turns 30 degrees a second, so a mark takes about a second; e.g. count 3
                // turns the hand down from 300 past 270, then snaps it to -90, read back as 270.
                minute_Hand.transform.Rotate(new Vector3(0.0f, 0.0f, -HAND_MOVE_FLOAT) * Time.deltaTime, Space.Self);

                if(minute_Hand.transform.rotation.eulerAngles.z <= minute_Stop_Number)
                {
                    minute_Hand.transform.rotation = Quaternion.Euler(0.0f,0.0f,-minute_Reset_Number);
                    times_Button_Contoroller.Minute_Hand_Button_clicked_Flag = false;
                    minute_Move_Flag = false;
                }
            }
        }

        if(hour_Move_Flag == true)
        {
            if(judge_congratulation_Flag == false)
            {
                if(hour_Count < 0)
                {
                    hour_Count = 11;
                }

                Set_Times_Hour_Update();
                hour_Hand.transform.Rotate(new Vector3(0.0f,0.0f,HAND_MOVE_FLOAT) * Time.deltaTime, Space.Self);

                // z wraps to 0 before reaching 360, so the hour 0 stop sits at 358.5, reached from
                // 330 within one step (0.6 degrees at a 0.02 s step).
                if(hour_Hand.transform.rotation.eulerAngles.z >= hour_Stop_Number)
                {
                    hour_Hand.transform.rotation = Quaternion.Euler(0.0f,0.0f,-hour_Reset_Number);
                    times_Button_Contoroller.Hour_Hand_Button_clicked_Flag = false;
                    hour_Move_Flag = false;
                }

            }
        }
    }

    private void second_Hand_Move_Action()
    {
        if(second_Count_Flag == true)
        {
            second_Count++;
            second_Count_Flag = false;
            second_Count_JustFit_Flag = false;
        }

        if(second_Move_Flag == true)
        {
            if(judge_congratulation_Flag == false)
            {
                // The second hand moves only here, once per tick. A mark takes nine ticks at 3.6
                // degrees; e.g. from 0: 360 - 9 × 3.6 = 327.6, the first angle at or under 330.
                Set_Times_Second_Update();
                second_Hand.transform.Rotate(new Vector3(0.0f,0.0f,-HAND_MOVE_FLOAT * 6.0f) * Time.deltaTime, Space.Self);

                if(second_Hand.transform.rotation.eulerAngles.z <= second_Stop_Number)
                {
                    second_Hand.transform.rotation = Quaternion.Euler(0.0f,0.0f,-second_Reset_Number);

                    second_Count_JustFit_Flag = true;

                    // Counts 1 to 11 ask for one more mark, so a single press keeps the hand going
                    // until it lands on 12.
                    if(second_Count < 12 && second_Count != 0)
                    {
                        second_Count_Flag = true;
                    }

                    // Landing on 12 ends the lap: the count reads 0 again and the button flag is
                    // cleared, ready for another press.
                    if(Second_Count >= 12)
                    {
                        second_Count = 0;
                        times_Button_Contoroller.Second_Hand_Button_clicked_Flag = false;
                        second_Move_Flag = false;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Stop is 360 - 30 × count and reset is 30 × count; e.g. 4 gives 240 and 120. For 12 the stop
    /// is 1, not 0, because the falling angle wraps to just under 360 and would never be at or
    /// under 0.
    /// </summary>
    private void Set_Times_Minute_Update()
    {
        switch (minute_Count)
        {
            case 1:
                minute_Stop_Number = 330.0f;
                minute_Reset_Number = 30.0f;
                break;

            case 2:
                minute_Stop_Number = 300.0f;
                minute_Reset_Number = 60.0f;
                break;

            case 3:
                minute_Stop_Number = 270.0f;
                minute_Reset_Number = 90.0f;
                break;

            case 4:
                minute_Stop_Number = 240.0f;
                minute_Reset_Number = 120.0f;
                break;

            case 5:
                minute_Stop_Number = 210.0f;
                minute_Reset_Number = 150.0f;
                break;

            case 6:
                minute_Stop_Number = 180.0f;
                minute_Reset_Number = 180.0f;
                break;

            case 7:
                minute_Stop_Number = 150.0f;
                minute_Reset_Number = 210.0f;
                break;

            case 8:
                minute_Stop_Number = 120.0f;
                minute_Reset_Number = 240.0f;
                break;

            case 9:
                minute_Stop_Number = 90.0f;
                minute_Reset_Number = 270.0f;
                break;

            case 10:
                minute_Stop_Number = 60.0f;
                minute_Reset_Number = 300.0f;
                break;

            case 11:
                minute_Stop_Number = 30.0f;
                minute_Reset_Number = 330.0f;
                break;

            case 12:
                minute_Stop_Number = 1.0f;
                minute_Reset_Number = 360.0f;
                minute_Count = 0;
                break;
        }
    }

    private void Set_Times_Hour_Update()
    {
        // Uses the same angles per count as the minute switch, but each stop is approached from
        // below, and 0 is the full turn. A count of 12 never occurs here, since the count wraps
        // from -1 to 11.
        switch (hour_Count)
        {
            case 1:
                hour_Stop_Number = 330.0f;
                hour_Reset_Number = 30.0f;
                break;

            case 2:
                hour_Stop_Number = 300.0f;
                hour_Reset_Number = 60.0f;
                break;

            case 3:
                hour_Stop_Number = 270.0f;
                hour_Reset_Number = 90.0f;
                break;

            case 4:
                hour_Stop_Number = 240.0f;
                hour_Reset_Number = 120.0f;
                break;

            case 5:
                hour_Stop_Number = 210.0f;
                hour_Reset_Number = 150.0f;
                break;

            case 6:
                hour_Stop_Number = 180.0f;
                hour_Reset_Number = 180.0f;
                break;

            case 7:
                hour_Stop_Number = 150.0f;
                hour_Reset_Number = 210.0f;
                break;

            case 8:
                hour_Stop_Number = 120.0f;
                hour_Reset_Number = 240.0f;
                break;

            case 9:
                hour_Stop_Number = 90.0f;
                hour_Reset_Number = 270.0f;
                break;

            case 10:
                hour_Stop_Number = 60.0f;
                hour_Reset_Number = 300.0f;
                break;

            case 11:
                hour_Stop_Number = 30.0f;
                hour_Reset_Number = 330.0f;
                break;

            case 0:
                hour_Stop_Number = 358.5f;
                hour_Reset_Number = 360.0f;
                break;
        }
    }

    private void Set_Times_Second_Update()
    {
        // Uses the same angles as the minute switch; second_Hand_Move_Action, not this switch,
        // sets the count back to 0 after landing on 12.
        switch (second_Count)
        {
            case 1:
                second_Stop_Number = 330.0f;
                second_Reset_Number = 30.0f;
                break;

            case 2:
                second_Stop_Number = 300.0f;
                second_Reset_Number = 60.0f;
                break;

            case 3:
                second_Stop_Number = 270.0f;
                second_Reset_Number = 90.0f;
                break;

            case 4:
                second_Stop_Number = 240.0f;
                second_Reset_Number = 120.0f;
                break;

            case 5:
                second_Stop_Number = 210.0f;
                second_Reset_Number = 150.0f;
                break;

            case 6:
                second_Stop_Number = 180.0f;
                second_Reset_Number = 180.0f;
                break;

            case 7:
                second_Stop_Number = 150.0f;
                second_Reset_Number = 210.0f;
                break;

            case 8:
                second_Stop_Number = 120.0f;
                second_Reset_Number = 240.0f;
                break;

            case 9:
                second_Stop_Number = 90.0f;
                second_Reset_Number = 270.0f;
                break;

            case 10:
                second_Stop_Number = 60.0f;
                second_Reset_Number = 300.0f;
                break;

            case 11:
                second_Stop_Number = 30.0f;
                second_Reset_Number = 330.0f;
                break;

            case 12:
                // The stop is 3 rather than 0 because the second hand moves 3.6 degrees per tick
                // and needs a wider margin before the angle wraps.
                second_Stop_Number = 3.0f;
                second_Reset_Number = 360.0f;
                break;
        }
    }
}
