/*
 * Picks a scenery theme (sea, hill, snow or desert) from preferences and keeps three road slots,
 * the _1, _11 and _111 objects of each theme, moving ahead of the train. Start hides all twelve
 * objects and shows the three of one theme. Each time an object tagged "Train" enters this
 * trigger, the trigger moves 54.651 forward and the desert object of the first slot found behind
 * the train moves 163.953 forward. In random mode random_path_activate also re-themes slots that
 * are behind, drawing a new theme every sixth trigger.
 */
using UnityEngine;

public class pathgenerator : MonoBehaviour {
    private int count;
    private int rndm;

    public GameObject desert_1;
    public GameObject desert_11;
    public GameObject desert_111;
    public GameObject snow_1;
    public GameObject snow_11;
    public GameObject snow_111;
    public GameObject hill_1;
    public GameObject hill_11;
    public GameObject hill_111;
    public GameObject sea_1;
    public GameObject sea_11;
    public GameObject sea_111;


    // Use this for initialization
    void Start () {
        // Unless "random" is 1 this sets "desert" to 1, making desert the fallback when no earlier
        // theme is chosen; in random mode it is 0, which lets the chain reach the random branch.
        PlayerPrefs.SetInt("desert",PlayerPrefs.GetInt("random")==1 ? 0 : 1);
        PlayerPrefs.SetInt("trigcounter",0);

        sea_1.SetActive(false);
        sea_11.SetActive(false);
        sea_111.SetActive(false);

        hill_1.SetActive(false);
        hill_11.SetActive(false);
        hill_111.SetActive(false);


        snow_1.SetActive(false);
        snow_11.SetActive(false);
        snow_111.SetActive(false);

        desert_1.SetActive(false);
        desert_11.SetActive(false);
        desert_111.SetActive(false);
        // The order sea, hill, snow, desert, random decides which preference wins when more than
        // one is 1.
        if (PlayerPrefs.GetInt("sea")==1)
        {

            sea_1.SetActive(true);
            sea_11.SetActive(true);
            sea_111.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("hill")==1)
        {


            hill_1.SetActive(true);
            hill_11.SetActive(true);
            hill_111.SetActive(true);


        }
        else if (PlayerPrefs.GetInt("snow")==1)
        {

            snow_1.SetActive(true);
            snow_11.SetActive(true);
            snow_111.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("desert")==1)
        {

            desert_1.SetActive(true);
            desert_11.SetActive(true);
            desert_111.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("random")==1)
        {
            // Random.Range with int bounds excludes the upper one, so a is 1 to 4, and the choice
            // is kept in rndm and in "currentActivePath".
            int a=Random.Range(1,5);
            if (a==1)
            {
                PlayerPrefs.SetInt("currentActivePath", 1);
                sea_1.SetActive(true);
                sea_11.SetActive(true);
                sea_111.SetActive(true);
                rndm=1;
            }
            else if (a==2)
            {
                PlayerPrefs.SetInt("currentActivePath", 2);
                hill_1.SetActive(true);
                hill_11.SetActive(true);
                hill_111.SetActive(true);
                rndm=2;
            }
            else if (a==3)
            {
                PlayerPrefs.SetInt("currentActivePath", 3);
                snow_1.SetActive(true);
                snow_11.SetActive(true);
                snow_111.SetActive(true);
                rndm=3;
            }
            else if (a==4)
            {
                PlayerPrefs.SetInt("currentActivePath",4);
                desert_1.SetActive(true);
                desert_11.SetActive(true);
                desert_111.SetActive(true);
                rndm=4;
            }

        }


    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Train")
        {
            PlayerPrefs.SetInt("trigcounter", PlayerPrefs.GetInt("trigcounter") + 1);
            // 163.953 below is exactly three times 54.651, so a moved object jumps as far as three
            // trigger moves.
            transform.Translate(0f, 0f, 54.651f);


            if (PlayerPrefs.GetInt("random")==1)
            {
                random_path_activate();
            }


            // A slot counts as behind when its sea object's z is more than 50 below the train's,
            // e.g. train at z 200 and sea_1 at z 140 < 150; the test reads the sea object but the
            // shift goes to the desert object of that slot, and the else-if chain moves at most
            // one slot per trigger.
            if (sea_1.transform.position.z < GameObject.FindGameObjectWithTag("Train").transform.position.z - 50f)
            {

                desert_1.transform.Translate(0f,0f,163.953f);
            }
            else if(sea_11.transform.position.z < GameObject.FindGameObjectWithTag("Train").transform.position.z - 50f)
            {
                desert_11.transform.Translate(0f,0f,163.953f);
            }
            else if (sea_111.transform.position.z < GameObject.FindGameObjectWithTag("Train").transform.position.z - 50f)
            {
                desert_111.transform.Translate(0f,0f,163.953f);

            }



        }

    }

    void random_path_activate()
    {
        // A new theme is drawn only when the trigger count is a multiple of 6, e.g. triggers 6, 12
        // and 18, so slots re-themed in between keep the last choice.
        if (PlayerPrefs.GetInt("trigcounter") % 6 == 0)
        {
            rndm=Random.Range(1,5);
        }
        // Unlike the chain in OnTriggerEnter these three checks are independent, so every slot
        // that is behind is re-themed: all four theme objects of the slot are hidden and the one
        // matching rndm is shown.
        if (sea_1.transform.position.z < GameObject.FindGameObjectWithTag("Train").transform.position.z - 50f)
        {
            sea_1.SetActive(false);
            hill_1.SetActive(false);
            snow_1.SetActive(false);
            desert_1.SetActive(false);
            if (rndm == 1)
            {

                sea_1.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 1);
            }
            else if (rndm == 2)
            {
                hill_1.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 2);
            }
            else if (rndm == 3)
            {
                snow_1.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 3);
            }
            else if (rndm == 4)
            {
                desert_1.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 4);
            }

        }
        if (sea_11.transform.position.z < GameObject.FindGameObjectWithTag("Train").transform.position.z - 50f)
        {
            sea_11.SetActive(false);
            hill_11.SetActive(false);
            snow_11.SetActive(false);
            desert_11.SetActive(false);


            if (rndm == 1)
            {

                sea_11.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 1);
            }
            else if (rndm == 2)
            {
                hill_11.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 2);
            }
            else if (rndm == 3)
            {
                snow_11.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 3);
            }
            else if (rndm == 4)
            {
                desert_11.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 4);
            }
        }
        if (sea_111.transform.position.z < GameObject.FindGameObjectWithTag("Train").transform.position.z - 50f)
        {
            sea_111.SetActive(false);
            hill_111.SetActive(false);
            snow_111.SetActive(false);
            desert_111.SetActive(false);


            if (rndm == 1)
            {

                sea_111.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 1);
            }
            else if (rndm == 2)
            {
                hill_111.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 2);
            }
            else if (rndm == 3)
            {
                snow_111.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 3);
            }
            else if (rndm == 4)
            {
                desert_111.SetActive(true);
                PlayerPrefs.SetInt("currentActivePath", 4);
            }
        }
    }
}
