/*
 * Turns clicks on the clock's 3D buttons and the down arrow into flags that the other scripts read
 * and clear. Every frame it casts a ray from the main camera through the mouse and, on a left
 * click, matches the hit object against the hand, AM/PM and answer buttons.
 * TimesHand_Set_Controller clears a hand flag when that hand lands, and Ans_Judgement_Director
 * clears the answer flag after judging. It also holds the AM/PM state, flipping its button over,
 * and shows or hides a hint panel.
 */
using UnityEngine;

public class Times_Button_Contoroller : MonoBehaviour
{

    [SerializeField]
    private GameObject AM_PM_Button;

    [SerializeField]
    private GameObject hour_Hand_Button;

    [SerializeField]
    private GameObject minute_Hand_Button;

    [SerializeField]
    private GameObject second_Hand_Button;
    
    [SerializeField]
    private GameObject Answer_Button;

    [SerializeField]
    private GameObject Canvas;




    /// <summary>
    /// Starts true, the state a plus-sign question expects; it reads false after an odd number of
    /// flips.
    /// </summary>
    private bool now_AMorPM;
    /// <summary>
    /// Pending flip, set by a click or the down arrow and spent later in the same Update by
    /// change_AM_PM.
    /// </summary>
    private bool change_AMorPM_Box_Flag;
    

    private bool hour_Hand_Button_clicked_Flag;
    private bool minute_Hand_Button_clicked_Flag;
    private bool second_Hand_Button_clicked_Flag;

    private bool answer_Button_clicked_Flag;

    private Ray playerRay;
    private RaycastHit hit;

    private bool judge_congratulation_Flag;

    private bool hintButton_Flag;


    public bool Now_AMorPM
    {
        get {return now_AMorPM;}
    }

    public bool Hour_Hand_Button_clicked_Flag 
    {
        get {return hour_Hand_Button_clicked_Flag;}
        set {hour_Hand_Button_clicked_Flag = value;}
    }
    public bool Minute_Hand_Button_clicked_Flag
    {
        get {return minute_Hand_Button_clicked_Flag;}
        set {minute_Hand_Button_clicked_Flag = value;}
    }
    public bool Second_Hand_Button_clicked_Flag
    {
        get {return second_Hand_Button_clicked_Flag;}
        set {second_Hand_Button_clicked_Flag = value;}
    }

    public bool Answer_Button_clicked_Flag
    {
        get {return answer_Button_clicked_Flag;}
        set {answer_Button_clicked_Flag = value;}
    }

    
    private void Awake() 
    {
        now_AMorPM = true;
        change_AMorPM_Box_Flag = false;
        hour_Hand_Button_clicked_Flag = false;
        minute_Hand_Button_clicked_Flag = false;
        second_Hand_Button_clicked_Flag = false;
        answer_Button_clicked_Flag = false;

        hintButton_Flag = false;
        // The Canvas's second child is the panel Hint_ButtonDown toggles; it starts hidden,
        // matching hintButton_Flag.
        Canvas.transform.GetChild(1).gameObject.SetActive(false);

        // Caps the rendered frame rate at 60; FixedUpdate keeps its own step.
        Application.targetFrameRate = 60;
    }

    private void Update() 
    {
        if(Input.GetKeyDown(KeyCode.DownArrow))
        {
            change_ButtonDown_AMPM();
        }

        // Runs before change_AM_PM, so a click on the AM/PM button takes effect in the same frame.
        Mouse_Click_obj_Button();
        change_AM_PM();
    }

    private void Mouse_Click_obj_Button()
    {
        playerRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Physics.Raycast reports only the nearest collider, so a button behind another collider
        // can't be clicked.
        if(Physics.Raycast(playerRay,out hit,Mathf.Infinity))
        {
            if(Input.GetMouseButtonDown(0))
            {
                if(judge_congratulation_Flag == false)
                {
                    // The else-if chain sets at most one flag per click; a hit on any other object
                    // does nothing.
                    if(hit.collider.gameObject.Equals(hour_Hand_Button))
                    {
                        hour_Hand_Button_clicked_Flag = true;
                    }
                    else if(hit.collider.gameObject.Equals(minute_Hand_Button))
                    {
                        minute_Hand_Button_clicked_Flag = true;
                    }
                    else if(hit.collider.gameObject.Equals(second_Hand_Button))
                    {
                        second_Hand_Button_clicked_Flag = true;
                    }
                    else if(hit.collider.gameObject.Equals(AM_PM_Button))
                    {
                        change_ButtonDown_AMPM();
                    }
                    else if(hit.collider.gameObject.Equals(Answer_Button))
                    {
                        answer_Button_clicked_Flag = true;
                    }
                }

                
            }
        }

    }

    /// <summary>
    /// The toggle is split from the click so that both the down arrow and the button go through one
    /// flip per frame, turning the button 180 degrees about x.
    /// </summary>
    private void change_AM_PM()
    {
        if(change_AMorPM_Box_Flag == true)
        {
            if(now_AMorPM == false)
            {
                AM_PM_Button.gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
                now_AMorPM = true;
                change_AMorPM_Box_Flag = false;
            }
            else if(now_AMorPM == true)
            {
                AM_PM_Button.gameObject.transform.localRotation = Quaternion.Euler(180,0,0);
                now_AMorPM = false;
                change_AMorPM_Box_Flag = false;
            }
        }
    }

    private void change_ButtonDown_AMPM()
    {
        change_AMorPM_Box_Flag = true;
    }

    public void Hint_ButtonDown()
    {
        // Flips the flag and the panel together, so the first call shows the panel and the next
        // hides it.
        if(hintButton_Flag == true)
        {
            hintButton_Flag = false;
            Canvas.transform.GetChild(1).gameObject.SetActive(false);
        }
        else if(hintButton_Flag == false)
        {
            hintButton_Flag = true;
            Canvas.transform.GetChild(1).gameObject.SetActive(true);
        }
    }
}
