/*
 * Carries one battle across scene loads. StartBattle records the player's position and the current
 * scene, then loads the battle scene through the LoadingScene found on the object tagged "canvas".
 * BattleEnds loads the recorded scene back, falling back to a direct SceneManager load if that
 * lookup fails, and marks the result for repositioning. Once the recorded scene is active again,
 * Update calls SaveChanges, which restores the position, applies rewards for the battle set in the
 * battle field and destroys this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleResult : MonoBehaviour
{
    [HideInInspector]
    public bool succesfull;

    [HideInInspector]
    public BattleStatus.Battle battle;

    bool battleActive;

    bool reposition;

    Vector2 playerLastPosition;

    string lastScene;

    /// <summary>
    /// alreadyStarted and alreadyEnds make StartBattle and BattleEnds act only on their first call
    /// for this object.
    /// </summary>
    bool alreadyStarted = false;

    bool alreadyEnds = false;




    void Update()
    {
        // This state is reached only after BattleEnds, and SaveChanges waits until the scene named
        // in lastScene is the active one.
        if(!battleActive && reposition){
            if(SceneManager.GetActiveScene().name.Equals(lastScene)){
                SaveChanges();
            }
        }
    }

    public void StartBattle(string battle, float delay){

        if(!alreadyStarted){
            battleActive = true;
            playerLastPosition = new Vector2(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y);
            lastScene = SceneManager.GetActiveScene().name;

            GameObject.FindGameObjectWithTag("canvas").GetComponent<LoadingScene>().LoadLevel(battle, delay);
            alreadyStarted = true;
        }


    }

    public void BattleEnds(bool succesfully){
        if(!alreadyEnds){
            try{
            GameObject.FindGameObjectWithTag("canvas").GetComponent<LoadingScene>().LoadLevel(lastScene, 2);
        }
        catch (System.NullReferenceException){
            SceneManager.LoadScene(lastScene);
        }
            battleActive = false;

            reposition = true;

            alreadyEnds = true;

            succesfull = succesfully;
        }
    }    

    public void SaveChanges(){
        PlayerController.instance.transform.position = playerLastPosition;

        reposition = false;

        // Rewards and status updates happen only on a successful result; a loss restores the
        // position and destroys this object without them.
        if(battle == BattleStatus.Battle.Onix && succesfull)
        {
            GameManager.instance.AddItem("Hiverstone", 1);

            GameManager.instance.GetComponent<BattleStatus>().UpdateBattleStatus(battle, succesfull);

            CharacterStats.instance.AddXp(1500);
        }

        if(battle == BattleStatus.Battle.Meotor && succesfull)
        {
            GameManager.instance.AddItem("Elderstone", 1);

            GameManager.instance.GetComponent<BattleStatus>().UpdateBattleStatus(battle, succesfull);

            CharacterStats.instance.AddXp(1500);
        }

        if(battle == BattleStatus.Battle.Final && succesfull)
        {            

            GameManager.instance.GetComponent<BattleStatus>().UpdateBattleStatus(battle, succesfull);

            PauseMenu.instance.Pause();

            Debug.Log("Terminaste el juego");


        }

        Destroy(gameObject);
    }
}
