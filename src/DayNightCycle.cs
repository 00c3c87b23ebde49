/*
 * Produces a light intensity and colour for a looping day and night, which other code reads
 * through GetIntensity and GetColor. Awake converts the inspector minutes to seconds and derives
 * the ramp lengths and per-second rates. Update then advances timeCount, flips the static isDay
 * and raises dayNightEvent on each change, ramps intensity up at the start of day and down at the
 * start of night, and clamps it. While the Tormenta component on the same object reports 30 or
 * less, the cycle pauses and intensity is held near its minimum, then restored afterwards.
 */
using UnityEngine;
using Cinemachine;
using NaughtyAttributes;


public class DayNightCycle : MonoBehaviour
{
    #region Visibles
    [HideInInspector]
    public float maxIntensity = 1f;

    [HideInInspector]
    public float minIntensity = 0.33f;
    /// <summary>
    /// Current light level; also the position on the gradient when colour is evaluated.
    /// </summary>
    float intensity = 0.33f;

    [BoxGroup("Configuracion")]
    [Tag]
    public string globalLightTag;

    [BoxGroup("Configuracion")]
    [Tooltip("Tiempo de dia en minutos")]
    public float dayTime;
    [BoxGroup("Configuracion")]
    [Tooltip("Porcentaje que dura el amanecer (transicion de noche a dia)")]
    [Range(0, 100)] public float sunRiseTimePorcentage;
    [BoxGroup("Configuracion")]
    [Tooltip("Tiempo de noche en minutos")]
    public float nightTime;
    [BoxGroup("Configuracion")]
    [Tooltip("Porcentaje que dura el anochecer (transicion de dia a noche)")]
    [Range(0, 100)] public float nightFallTimePorcentage;
    [BoxGroup("Configuracion")]
    public Color nightColor;
    [BoxGroup("Configuracion")]
    public Color dayColor;

    /// <summary>
    /// Seconds into the current cycle, from 0 to dayTime + nightTime; the first dayTime seconds are
    /// day.
    /// </summary>
    public float timeCount;
    #endregion

    #region Static
    /// <summary>
    /// Static, so every instance shares one day flag.
    /// </summary>
    public static bool isDay;
    #endregion

    #region Invisibles
    float sunRiseTime, nightFallTime, intensitySpreadSunRise, intensitySpreadNightFall;
    Gradient gradient;
    GradientColorKey[] colorKeys;
    GradientAlphaKey[] alphaKeys;
    /// <summary>
    /// Working range that changeValues may alter; only the ramp rates use it, while clamping and
    /// the gradient keys use minIntensity and maxIntensity.
    /// </summary>
    float maxIntensityU,minIntensityU;
    #endregion

    Color color;
    float lastIntensity,lastTime;
    bool storm;
    /// <summary>
    /// Ensures lastIntensity is captured only on the first storm frame.
    /// </summary>
    bool alreadySaved;

    GameObject instanceLuciernagas;

    void Awake()
    {
        maxIntensityU = maxIntensity;
        minIntensityU = minIntensity;




        // From here on, dayTime and nightTime hold seconds, not minutes.
        dayTime = dayTime*60;
        nightTime = nightTime*60;

        sunRiseTime = sunRiseTimePorcentage*dayTime/100;
        nightFallTime = nightFallTimePorcentage*nightTime/100;

        // Rates are per second, so a full ramp spans the transition. A 10 min day is 600 s, 10%
        // sunrise is 60 s, and (1 - 0.33) / 60 ≈ 0.0112 per second. A 0% transition gives a float
        // infinity rather than an exception.
        intensitySpreadSunRise = (maxIntensityU - minIntensityU) / sunRiseTime;
        intensitySpreadNightFall = (maxIntensityU - minIntensityU) / nightFallTime;

        gradient = new Gradient();

        colorKeys = new GradientColorKey[2];

        colorKeys[0].color = nightColor;
        // Gradient keys sit at the intensity bounds, so Evaluate(intensity) runs from nightColor
        // at 0.33 to dayColor at 1.
        colorKeys[0].time = minIntensity;
        colorKeys[1].color = dayColor;
        colorKeys[1].time = maxIntensity;


        alphaKeys = new GradientAlphaKey[2];
        alphaKeys[0].alpha = 1.0f;
        alphaKeys[0].time = 0.0f;

        alphaKeys[1].alpha = 0.0f;
        alphaKeys[1].time = 1.0f;

        gradient.SetKeys(colorKeys, alphaKeys);

        intensity = minIntensity;

        color = gradient.Evaluate(intensity);



    }

    void Start()
    {
        
    }

    void Update()
    {
        #region Gradient de color global
        if (GetComponent<Tormenta>().GetTotalTime() <= 30)
        {
            if(!alreadySaved)
            {
                lastIntensity = intensity;
                alreadySaved = true;
            }

            storm = true;
            // Both checks run in turn, so intensity hovers at minIntensity instead of sliding past
            // it; colour and timeCount stay frozen meanwhile.
            if (intensity >= minIntensity)
            {
                intensity -= 0.02f*Time.deltaTime;
            }
            if (intensity <= minIntensity)
            {
                intensity += 0.02f*Time.deltaTime;
            }
        }
        else
        {
            if(storm)
            {
                intensity = lastIntensity;
                storm = false;
                alreadySaved = false;
            }
            if (timeCount <= dayTime && !isDay)
            {
                isDay = true;
                ThormentEvents.dayNightEvent.Invoke(isDay);
            }

            // Events fire only when isDay changes, not every frame.
            if (timeCount <= nightTime + dayTime && timeCount > dayTime && isDay)
            {
                isDay = false;
                ThormentEvents.dayNightEvent.Invoke(isDay);
            }


            #region intensidad de la luz por aumento de porcentaje
            if (isDay && timeCount <= sunRiseTime)
            {
                intensity += intensitySpreadSunRise * Time.deltaTime;
                color = gradient.Evaluate(intensity);
            }
            // The night ramp runs from dayTime to dayTime + nightFallTime, the opening part of the
            // night.
            if (!isDay && timeCount <= nightFallTime + dayTime)
            {
                intensity -= intensitySpreadNightFall * Time.deltaTime;
                color = gradient.Evaluate(intensity);
            }
            #endregion

            #region seteo de intesidad en extreos
            if (intensity < minIntensity)
            {
                intensity = minIntensity;
            }

            if (intensity > maxIntensity)
            {
                intensity = maxIntensity;
            }
            #endregion

            #region reset de tiempo
            // The wrap happens one frame after passing the total, so timeCount can briefly exceed
            // it.
            if (timeCount > nightTime + dayTime)
            {
                timeCount = 0;
            }
            else
            {
                timeCount += Time.deltaTime;
            }
            #endregion
        }

        #endregion
    }

    public float GetIntensity()
    {
        return intensity;
    }

    public Color GetColor()
    {
        return color;
    }

    #region update en funcion de porcentaje
    public void UpdateTime(float porcentage)
    {

        // Maps a percent of the whole cycle to seconds: 50% of 600 + 300 is 450. The ramp is
        // applied once as rate × timeCount onto the current intensity, using isDay as it stands;
        // the next non-storm Update clamps the result.
        timeCount = (porcentage * (dayTime + nightTime))/100;

        if (isDay && timeCount <= sunRiseTime)
        {
            intensity += intensitySpreadSunRise * timeCount;
            color = gradient.Evaluate(intensity);
        }
        if (!isDay && timeCount <= nightFallTime + dayTime)
        {
            intensity -= intensitySpreadNightFall * timeCount;
            color = gradient.Evaluate(intensity);
        }



    }

    public float GetPorcentage(float time)
    {
        // Inverse of UpdateTime: 450 s of a 900 s cycle gives 50.
        return (time*100)/(dayTime + nightTime);
    }
    #endregion

    #region cambio de rango de colores
    public void changeValues(float min, float max, GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
    {
        // Rebuilds the ramp rates for a new range and restarts the cycle at the start of day; this
        // overload also replaces the gradient keys.
        minIntensityU = min;
        maxIntensityU = max;
        intensitySpreadSunRise = (maxIntensityU - minIntensityU) / sunRiseTime;
        intensitySpreadNightFall = (maxIntensityU - minIntensityU) / nightFallTime;
        gradient.SetKeys(colorKeys, alphaKeys);
        timeCount = 0f;
    }

    public void changeValues(float min,float max)
    {
        minIntensityU = min;
        maxIntensityU = max;
        intensitySpreadSunRise = (maxIntensityU - minIntensityU) / sunRiseTime;
        intensitySpreadNightFall = (maxIntensityU - minIntensityU) / nightFallTime;
        timeCount = 0f;
    }
    #endregion

    //Estaticos
    public bool IsDay()
    {
        return isDay;
    }

}
