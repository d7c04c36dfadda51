/*
 * Judges the player's clock against the question and, on a match, swings both walls aside and lets
 * any key quit the game. Every frame it looks for an answer, given by the answer-button flag from
 * Times_Button_Contoroller or by either Enter key. It then pushes its verdict into
 * TimesHand_Set_Controller so the hands freeze. The expected time and sign arrive from
 * Question_Generator's Start through Ans_TiemNumber_Dict and Judge_AMorPM.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Ans_Judgement_Director : MonoBehaviour
{
    [SerializeField]
    private Times_Button_Contoroller times_Button_Contoroller;

    [SerializeField]
    private TimesHand_Set_Controller times_Hand_Set_Controller;

    [SerializeField]
    private GameObject Button_Wall;

    [SerializeField]
    private GameObject Time_Wall;

    /// <summary>
    /// Keys 1, 2 and 3 hold hour, minute and second, each 0 to 11.
    /// </summary>
    Dictionary<int, int> ans_TiemNumber_Dict = new Dictionary<int, int>();
    Dictionary<int, int> player_TimeNumber_Dict = new Dictionary<int, int>();

    private bool now_Ans_Judge_Flag;
    private bool judge_congratulation_Flag;

    /// <summary>
    /// True for a plus-sign question; the AM/PM button state has to equal it.
    /// </summary>
    private bool judge_AMorPM;


    public Dictionary<int,int> Ans_TiemNumber_Dict 
    {
        get {return ans_TiemNumber_Dict;}
        set {ans_TiemNumber_Dict = value;}
    }

    public bool Judge_AMorPM 
    {
        get {return judge_AMorPM;}
        set {judge_AMorPM = value;}
    }



    private void Awake() 
    {
        now_Ans_Judge_Flag = false;
        judge_congratulation_Flag = false;
        Time_Wall.transform.rotation = Quaternion.Euler(0,0,0);
        Button_Wall.transform.rotation = Quaternion.Euler(0,12,0); 
    }

    private void Update() 
    {
        if(now_Ans_Judge_Flag == false)
        {
            Ans_Judge();
        }

        times_Hand_Set_Controller.Judge_congratulation_Flag = judge_congratulation_Flag;


        if(judge_congratulation_Flag)
        {
            if(Input.anyKey)
            {
                // Runs on every frame while a key is held, so EndGames can be scheduled
                // several times; only the first call has any visible effect.
                Invoke(nameof(EndGames),1.0f);
            }
        }

    }

    private void Ans_Judge()
    {
        if(times_Button_Contoroller.Answer_Button_clicked_Flag == true || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            now_Ans_Judge_Flag = true;
            // An answer given while the second hand is between marks counts as wrong, since this
            // flag is true only right after a landing or before any second press.
            if(times_Hand_Set_Controller.Second_Count_JustFit_Flag == true)
            {
                player_TimeNumber_Dict[1] = times_Hand_Set_Controller.Hour_Count;
                player_TimeNumber_Dict[2] = times_Hand_Set_Controller.Minute_Count;
                player_TimeNumber_Dict[3] = times_Hand_Set_Controller.Second_Count;

                if(times_Button_Contoroller.Now_AMorPM == true)
                {
                    // SequenceEqual compares key/value pairs in enumeration order, so both
                    // dictionaries are filled with keys 1, 2, 3 in the same order; e.g. question
                    // 3, 7, 0 with a plus matches only counts 3, 7, 0 with the button still on its
                    // starting side.
                    if(judge_AMorPM == true && ans_TiemNumber_Dict.SequenceEqual(player_TimeNumber_Dict))
                    {
                        judge_congratulation_Flag = true; 
                    }   
                }
                else
                {
                    if(judge_AMorPM == false && ans_TiemNumber_Dict.SequenceEqual(player_TimeNumber_Dict))
                    {
                        judge_congratulation_Flag = true;
                    }
                }


            }

            if(judge_congratulation_Flag)
            {
                Debug.Log("正解");
                Time_Wall.transform.rotation = Quaternion.Euler(0,-85,0);
                Button_Wall.transform.rotation = Quaternion.Euler(0,85,0);
                now_Ans_Judge_Flag = false;
            }
            else if(!judge_congratulation_Flag)
            {
                now_Ans_Judge_Flag = false;
            }

            // Clearing the click flag here stops the same click from being judged again on the
            // next frame.
            times_Button_Contoroller.Answer_Button_clicked_Flag = false;

        }
    }

    /// <summary>
    /// Application.Quit is ignored in the editor, where only the log shows.
    /// </summary>
    private void EndGames()
    {
        Debug.Log("ゲーム終了");
        Application.Quit();
    }

}
