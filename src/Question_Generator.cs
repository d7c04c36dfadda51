/*
 * Draws a random question at start-up, shows it as digit prefabs with a plus or minus mark, and
 * passes the expected answer to Ans_Judgement_Director. Awake fills the digit lookup and draws the
 * numbers. Start runs only after every Awake; it instantiates the question and writes the answer,
 * so both steps see the drawn values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Question_Generator : MonoBehaviour
{

    [SerializeField]
    private Ans_Judgement_Director ans_Judgement_Director;

    

    /// <summary>
    /// Maps a drawn 0 to 11 onto its digit prefab; 0 maps to Q_time_12, so a drawn 0 is shown as
    /// the twelve.
    /// </summary>
    Dictionary<int,GameObject> Q_obj_Dict = new Dictionary<int, GameObject>();

    [SerializeField]
    private GameObject Q_hour_Text_Pos;

    [SerializeField]
    private GameObject Q_minute_Text_Pos;
    
    [SerializeField]
    private GameObject Q_second_Text_Pos;

    [SerializeField]
    private GameObject Q_plus_minus_Text_Pos;

    [SerializeField]
    private GameObject Q_time_1;

    [SerializeField]
    private GameObject Q_time_2;

    [SerializeField]
    private GameObject Q_time_3;

    [SerializeField]
    private GameObject Q_time_4;

    [SerializeField]
    private GameObject Q_time_5;

    [SerializeField]
    private GameObject Q_time_6;

    [SerializeField]
    private GameObject Q_time_7;

    [SerializeField]
    private GameObject Q_time_8;

    [SerializeField]
    private GameObject Q_time_9;

    [SerializeField]
    private GameObject Q_time_10;

    [SerializeField]
    private GameObject Q_time_11;

    [SerializeField]
    private GameObject Q_time_12;

    [SerializeField]
    private GameObject Q_plus;

    [SerializeField]
    private GameObject Q_minus;


    private int Q_hour_Number;
    private int Q_minute_Number;
    private int Q_second_Number;
    private bool Q_plus_Flag;

    private void Awake() 
    {
        Q_obj_Dict[1] = Q_time_1;
        Q_obj_Dict[2] = Q_time_2;
        Q_obj_Dict[3] = Q_time_3;
        Q_obj_Dict[4] = Q_time_4;
        Q_obj_Dict[5] = Q_time_5;
        Q_obj_Dict[6] = Q_time_6;
        Q_obj_Dict[7] = Q_time_7;
        Q_obj_Dict[8] = Q_time_8;
        Q_obj_Dict[9] = Q_time_9;
        Q_obj_Dict[10] = Q_time_10;
        Q_obj_Dict[11] = Q_time_11;
        Q_obj_Dict[0] = Q_time_12;

        Start_Game_QuestionNumber();
    }

    private void Start()
    {
        Question_obj_View();
        ans_TimeNumber_Collection_Cre();
    }

    private void ans_TimeNumber_Collection_Cre()
    {
        // Keys go in as 1, 2, 3 because the director compares with SequenceEqual against a player
        // dictionary filled in that order.
        ans_Judgement_Director.Ans_TiemNumber_Dict[1] = Q_hour_Number;
        ans_Judgement_Director.Ans_TiemNumber_Dict[2] = Q_minute_Number;
        ans_Judgement_Director.Ans_TiemNumber_Dict[3] = Q_second_Number;
        ans_Judgement_Director.Judge_AMorPM = Q_plus_Flag;
    }

    private void Question_obj_View()
    {
        GameObject question_1;
        GameObject question_2;
        GameObject question_3;
        GameObject question_4;

        // Instantiate with a parent keeps the prefab's own position as an offset from that parent,
        // so the localPosition resets below put each copy exactly on its anchor.
        question_1 = Instantiate(Q_obj_Dict[Q_hour_Number],Q_hour_Text_Pos.transform);
        question_2 = Instantiate(Q_obj_Dict[Q_minute_Number],Q_minute_Text_Pos.transform);
        question_3 = Instantiate(Q_obj_Dict[Q_second_Number],Q_second_Text_Pos.transform);

        if(Q_plus_Flag)
        {
            question_4 = Instantiate(Q_plus,Q_plus_minus_Text_Pos.transform);
        }
        else
        {
            question_4 = Instantiate(Q_minus,Q_plus_minus_Text_Pos.transform);
        }

        question_1.transform.localPosition = Vector3.zero;
        question_2.transform.localPosition = Vector3.zero;
        question_3.transform.localPosition = Vector3.zero;
        question_4.transform.localPosition = Vector3.zero;
    }

    private void Start_Game_QuestionNumber()
    {
        // Each part is 0 to 11 and compared directly with a hand count; e.g. an hour of 0 needs
        // the hour hand back on its starting mark.
        Q_hour_Number = RandomNumber_Cre(12);
        Q_minute_Number = RandomNumber_Cre(12);
        Q_second_Number = RandomNumber_Cre(12);
        // The result is 0 or 1, so plus comes up about half the time; plus matches the AM/PM
        // button's starting state.
        if(RandomNumber_Cre(2)==1)
        {
           Q_plus_Flag = true;
        }
        else
        {
            Q_plus_Flag = false;
        }
    }

    private int RandomNumber_Cre(int number)
    {
        // The int overload excludes its upper bound, so the result runs from 0 to number - 1.
        return Random.Range(0,number);
    }
}
