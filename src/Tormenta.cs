using System.Collections;
using UnityEngine;

using NaughtyAttributes;

public class Tormenta : MonoBehaviour
{
	#region public variables
	[BoxGroup("Configuracion")]
	[Range(0,60)]
	[Tooltip("Duracion de la tormenta activa en Minutos")]
	public float duracionTormenta;

	[BoxGroup("Configuracion")]
	[Range(0,60)]
    public float stormSpeed;

	[BoxGroup("Configuracion")]
	[Range(0,60)]
	[Tooltip("Minimo de tiempo entre tormentas en Minutos")]
	public float minTimeTormenta;

	[BoxGroup("Configuracion")]
	[Range(0,60)]
	[Tooltip("Maximo de tiempo entre tormentas en Minutos")]
	public float maxTimeTormenta;

	[BoxGroup("Activar")]
	public bool stormActive = true;

	[BoxGroup("Tormenta")]
	public GameObject lluvia;
	
	[BoxGroup("Tormenta")]
	public GameObject lluviaBaja1;
	
	[BoxGroup("Tormenta")]
	public GameObject lluviaBaja2;
	
	[BoxGroup("Tormenta")]
	public GameObject niebla;

	[BoxGroup("Tormenta")]
	public GameObject trueno;

	public float totalTime;
	#endregion

	#region private variables
	GameObject lluviaInstancied;
	GameObject nieblaInstancied;
	GameObject truenoInstancied;

	bool alreadyI1, alreadyI2;
	bool alreadyI3;
	#endregion
	#region MonoBehaviour Callbacks

	[HideInInspector]
	void Awake()
	{
		
	}

	void Start()
	{
		// Seconds to the next storm are drawn as whole numbers from the inspector minutes; the +1
		// is needed because the int overload of Random.Range excludes its maximum, e.g. 2 and 5
		// minutes give 120..300 inclusive.
		totalTime = Random.Range((int)(minTimeTormenta*60), (int)(maxTimeTormenta*60) + 1);
	}

	void Update()
	{
		// Clamping keeps the countdown from going negative so the clock never formats a negative
		// mm:ss.
		if(totalTime < 0)
			totalTime = 0;

        // While the timer sits at zero and the storm is active, storm() runs every frame; the
        // flags and null checks inside it keep each effect from being created twice.
        if (totalTime <= 0 && stormActive)
        {
			storm();
        }
        else
        {
			totalTime -= Time.deltaTime;

			if (stormActive)
			{
				// At 30 seconds left the light rain appears once; alreadyI1 stops it being
				// recreated after the storm clears lluviaInstancied.
				if (totalTime <= 30f && !alreadyI1 && lluviaInstancied == null)
				{
					alreadyI1 = true;
					// The rain is placed at the top centre of the screen at depth 10 in front of
					// the camera, then tilted 90 degrees on X.
					lluviaInstancied = Instantiate(lluviaBaja1, Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 10)), Quaternion.Euler(new Vector3(90, 0, 0)));
					// Effects survive scene loads, so they must be destroyed explicitly through
					// restartStorm or RestartFlags.
					DontDestroyOnLoad(lluviaInstancied);
				}
				else if (totalTime <= 10f && !alreadyI2 && lluviaInstancied)
				{
					alreadyI2 = true;
					Destroy(lluviaInstancied);
					lluviaInstancied = Instantiate(lluviaBaja2, Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 10)), Quaternion.Euler(new Vector3(90, 0, 0)));
					DontDestroyOnLoad(lluviaInstancied);
					if (trueno && !truenoInstancied)
					{
						truenoInstancied = Instantiate(trueno, Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 10)), Quaternion.Euler(new Vector3(0, 0, 180)));
						DontDestroyOnLoad(truenoInstancied);
						// The coroutine keeps rescheduling itself, so it runs until restartStorm or
						// RestartFlags stops it or its object is destroyed.
						StartCoroutine(changeThunderPositionRandomly());
					}
				}
			}
        }

		// Rain and thunder are snapped to the camera every frame so they follow it as it moves.
		if (lluviaInstancied) {
			lluviaInstancied.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 10));
		}
		if (truenoInstancied)
		{
			truenoInstancied.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 10));
		}

	}

	#endregion

	#region public function

	//transforma los segundos a un string que se muestra en el reloj
	//formato mm:ss
	public string secondsToString(int sec)
	{
		// For example 125 seconds gives 02:05; values of 6000 or more show three minute digits.
		int minutes = sec/60;
		int seconds = sec%60;
		return minutes.ToString("00") + ":" + seconds.ToString("00");
	}
	#endregion

	#region private functions

	//activa la tormenta
	void storm()
	{

		// Heavy rain replaces whatever rain exists, once per storm until the flags are reset.
		if (lluvia && !alreadyI3)//se activa lluvia alta
		{
			alreadyI3 = true;
			Destroy(lluviaInstancied);
			lluviaInstancied = Instantiate(lluvia, Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 10)), Quaternion.Euler(new Vector3(90, 0, 0)));
		}

		if (niebla && !nieblaInstancied)
		{
			int[] xRandompositions = new int[3] { 700, -700, 0 };
			int[] yRandompositions = new int[4] { 700, -700, 350, -350 };

			//se obtiene el stormMovement de niebla para cambiar la velocidad si esta se modifica
			niebla.GetComponent<StormMovement>().speed = stormSpeed;
			niebla.GetComponent<StormMovement>().duracion = duracionTormenta;

			//se instancia la niebla en unas de las 12 posibles posiciones de manera aleatoria
			nieblaInstancied = Instantiate(niebla, new Vector3(PlayerController.instance.transform.position.x + xRandompositions[Random.Range(0, xRandompositions.Length)], PlayerController.instance.transform.position.y + yRandompositions[Random.Range(0, yRandompositions.Length)], 10), Quaternion.identity);
            DontDestroyOnLoad(nieblaInstancied);
		}
	}

	//funcion que se encarga de poner en posiciones aleatorias la imagen del trueno
	IEnumerator changeThunderPositionRandomly()
    {
		//espera entre 1 y 4 segundos para actualizar la posicion
		yield return new WaitForSeconds(Random.Range(1, 5));

		// The offset spans up to 1.3 screen widths either way from the centre, so the thunder can
		// land off screen.
		float randomXValue = (Random.Range((Screen.width * 1.3f)*-1, (Screen.width*1.3f)));
		try
        {
			// Once the thunder instance is destroyed this throws, and the exception is swallowed
			// so the loop keeps going.
			truenoInstancied.transform.position = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width / 2) + randomXValue, Screen.height, 10));
        }
        catch (System.Exception)
        {
			
        }

		StartCoroutine(changeThunderPositionRandomly());
	}

	#endregion

	#region botones

	//reseta el estado de la tormenta para volver a empezar 
	public void restartStorm()
	{
		// The thunder's loop, which restarts itself with a new enumerator each time, is this
		// component's only coroutine.
		StopAllCoroutines();

		Destroy(lluviaInstancied);
		Destroy(nieblaInstancied);
		Destroy(truenoInstancied);

		//resetea efectos
		alreadyI1 = false;
		alreadyI2 = false;
		alreadyI3 = false;

		//se resetean los valores de variables
		totalTime = Random.Range((int)(minTimeTormenta*60), (int)(maxTimeTormenta*60) + 1);

		//se invoca el evento de tormenta para avisar que acaba de terminar una tormenta
		ThormentEvents.StormEvent.Invoke();
	}

	//reseta banderas
	public void RestartFlags()
    {
		// Same cleanup as restartStorm, but the timer is left unchanged and no event is raised.
		StopAllCoroutines();

		Destroy(lluviaInstancied);
		Destroy(nieblaInstancied);
		Destroy(truenoInstancied);

		//resetea efectos
		alreadyI1 = false;
		alreadyI2 = false;
		alreadyI3 = false;
	}

	//getters and setter
	public string GetTime()
    {
		// The fraction is dropped, so 59.9 seconds shows as 00:59.
		return secondsToString((int)totalTime);
    }

	public float GetTotalTime()
    {
		return totalTime;
    }

	public void SetTime(float time)
    {
		totalTime = time;
		// Any value of 30 or less is raised to 31 so the light rain warning at 30 seconds still
		// fires after the time is set.
		if (time <= 30)
			totalTime = 31;
    }

	#endregion
}
