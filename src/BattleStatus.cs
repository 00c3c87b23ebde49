/*
 * Tracks, for each of the three battles, whether it can be started and whether it has been
 * completed; UpdateBattleStatus sets both flags of one battle from a result.
 */
using UnityEngine;

public class BattleStatus : MonoBehaviour
{
    public static BattleStatus instance;

    public enum Battle{
        Final,
        Meotor,
        Onix
    }

    public bool FinalBattleAble;

    public bool FinalBattleCompleted;

    public bool OnixBattleAble = true;

    public bool OnixBattleCompleted;

    public bool MeotorBattleAble = true;

    public bool MeotorBattleCompleted;

    void Start()
    {
        if(instance == null){
            instance = this;
        }
        // Start sets both of these to true whatever the Inspector holds, while FinalBattleAble
        // keeps its serialized value.
        OnixBattleAble = true;
        MeotorBattleAble = true;
    }

    /// <summary>
    /// A completed battle becomes unavailable; a failed result only clears the completed flag and
    /// leaves availability as it was, so a lost Onix battle keeps OnixBattleAble true.
    /// </summary>
    public void UpdateBattleStatus(Battle battle, bool completed){
        if(battle == Battle.Final){
            if(completed)
                FinalBattleAble = false;
            FinalBattleCompleted = completed;
        }

        if(battle == Battle.Onix){
            if(completed)
                OnixBattleAble = false;
            OnixBattleCompleted = completed;
        }

        if(battle == Battle.Meotor){
            if(completed)
                MeotorBattleAble = false;
            MeotorBattleCompleted = completed;
        }
    }
}
