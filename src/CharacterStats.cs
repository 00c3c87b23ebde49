/*
 * Holds a character's speed, luck, level, experience and health values, and exposes the first
 * instance that starts through a static field.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
    public float playerVel = 10;
    public float bonusVelOvercloking;
    public float miningLuck = 1;
    public float naturalRLuck = 1;
    
    public int playerLevel;
    public int currentXp;
    public int xpLeftToNextLevel;
    public int xpToNextLevel;
    public int habilityPoints;
    /// <summary>
    /// Only index 1 and the length are read here: Start sets xpToNextLevel to 100, and AddXp stops
    /// once playerLevel reaches 21.
    /// </summary>
    public int[] xpLevels = new int[] { 0, 100, 300, 600, 1000, 1400, 1800, 2200, 2600, 3100, 3700, 4300, 5000 ,5900 ,6400 ,7200 ,8500 ,9900 ,12580 ,16000 ,25600};

    public float currentHP = 100;
    public int maxHP = 100;

    public Sprite charImage;

    public static CharacterStats instance;

    public bool timeToNext = true;
    private void Start() {
        // Only the first CharacterStats to start becomes instance and gets xpToNextLevel set.
        if (instance == null) {
            xpToNextLevel = xpLevels[1];
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddXp(int xpToAdd) {
        // XP is added only while playerLevel is below 21; the level itself is never raised here.
        if (playerLevel < xpLevels.Length) {
            currentXp += xpToAdd;
        }
    }

}
