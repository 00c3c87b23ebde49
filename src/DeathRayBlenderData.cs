/// <summary>
/// Holds the settings of a death-ray pattern plus a level, which the shorter constructor leaves at
/// 0. GetLevel ignores that stored level and derives its own value from n, speed and the two flags.
/// </summary>
public class DeathRayBlenderData
{
    public int n { get; set; }
    public float lifeTime { get; set; }
    public float speed { get; set; }
    public float rotateTimeDelay { get; set; }
    public bool rotate { get; set; }
    public bool intercalate { get; set; }
    public int level { get; set; }

    public DeathRayBlenderData(int n, float lifeTime, float speed, float rotateTimeDelay, bool rotate, bool intercalate, int level)
    {
        this.n = n;
        this.lifeTime = lifeTime;
        this.speed = speed;
        this.rotateTimeDelay = rotateTimeDelay;
        this.rotate = rotate;
        this.intercalate = intercalate;
        this.level = level;
    }
    public DeathRayBlenderData(int n, float lifeTime, float speed, float rotateTimeDelay, bool rotate, bool intercalate)
    {
        this.n = n;
        this.lifeTime = lifeTime;
        this.speed = speed;
        this.rotateTimeDelay = rotateTimeDelay;
        this.rotate = rotate;
        this.intercalate = intercalate;
        this.level = 0;
    }

    public int GetLevel()
    {
        if (!rotate)
        {
            return n;
        }
        // Without rotation the result is just n. With rotation, the absolute speed divided by 20
        // scales n: n=4 and speed=-10 give 4 + 0.5*4 = 6, and intercalate adds 4/2 = 2, for 8. The
        // cast truncates the fractional part.
        int computedLevel = 0;
        if(speed < 0)
            computedLevel = (int)(n + ((speed * -1f) / 20f) * n) ;
        else
            computedLevel = (int)(n + (speed / 20f) * n);

        if(intercalate)
            computedLevel += n/2;

        return computedLevel;
    }
}
