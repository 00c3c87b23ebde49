/*
 * On each StormEvent, activates the container tagged "OzeanStoneContainer" for time seconds,
 * counted in cont. After that period, the container is deactivated on every frame in which the
 * player is not on board. The container is looked up again whenever the reference is missing, for
 * example after a scene change.
 */
using UnityEngine;

public class OzeanStoneStatus : MonoBehaviour
{

    
    public float time;

    [HideInInspector]
    public float cont;

    [HideInInspector]
    public bool active;

    GameObject ozeanStoneContainer;
    
    void Awake(){
        ThormentEvents.StormEvent.AddListener(Activar);

    }

    // Start is called before the first frame update
    void Start()
    {
        
        active = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(!ozeanStoneContainer){
            ozeanStoneContainer = GameObject.FindGameObjectWithTag("OzeanStoneContainer");
        }

        if(active){
            cont += Time.deltaTime;
            // With time set to 30, active turns off on the first frame where the summed deltaTime
            // reaches 30.
            if(cont >= time){
                active = false;
            }
        }
        else if(ozeanStoneContainer && !ozeanStoneContainer.GetComponent<OceanStoneContainer>().playerOnBoard){
            ozeanStoneContainer.GetComponent<OceanStoneContainer>().Desactivar();
            cont = 0;
        }

        
    }

    void Activar(){
        active = true;
        cont = 0;
        ozeanStoneContainer = GameObject.FindGameObjectWithTag("OzeanStoneContainer");
        if(ozeanStoneContainer)
            ozeanStoneContainer.GetComponent<OceanStoneContainer>().Activar();
    }
}
