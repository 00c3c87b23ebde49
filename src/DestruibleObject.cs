using System.Collections;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;
//nos dice que se necesita un sprite renderer en el gameobject en el que se ponga este script
[RequireComponent(typeof(SpriteRenderer))]
public class DestruibleObject : MonoBehaviour
{
    [Range(1,500)]
    //float para almacenar la vida del objeto
    [BoxGroup("Configuracion vida")] public float life;
    //Rango para almacenar una velocidad, le damos una mayor o menor velocidad para las variaciones de color, es flotante.
    [BoxGroup("Configuracion vida")] [Range(0f,60f)] public float parpadeoSpeed;

    [Range(0, 3000)]
    //expOnDestroy: el valor de exp que se le da al jugador cuando elimina un objeto
    [BoxGroup("Configuracion vida")] public int expOnDestroy;

    //damageTag: Se le asigna un tag que se tomara en cuenta cuando se le hace daño
    [BoxGroup("Configuracion vida")] public string damageTag;

    //header "pasto": empiezan los ajustes unicos para el pasto para identificar y hacer las instancias de hierba y semillas
    [BoxGroup("Configuracion")] [Header("Pasto")] public bool esPasto;

    //variables booleanas para saber si debemos instanciar para objetos con opciones de que estos extraigan distintos objetos y recursos
    [BoxGroup("Configuracion")] public bool instasiteObjectAfterDestroy;
    [BoxGroup("Configuracion")] public List<GameObject> objAfterDestroy;
    [BoxGroup("Configuracion")] public Vector2 objAfterDestroyOffset;

    //booleano para elegir que suerte del jugador se usa para la cantidad de loot (mineria o naturaleza)
    [BoxGroup("Configuracion")] [Tooltip("TRUE = MinigLuck   FALSE = NatureLuck")] public bool luck;

    //SpriteRenderer para cambiar el color al sprite
    private SpriteRenderer renderer;

    //Graficas de barra de vida
    [BoxGroup("Configuracion vida")] public Canvas canvas;
    [BoxGroup("Configuracion vida")] public Slider slider;

    [Range(0,100)]
    [BoxGroup("Configuracion Daño")] public float minDamage;
    //El trigger es verdadero o falso, si es cierto entonces tomara la herramienta como un trigger y le quitara 3 veces más de vida
    [BoxGroup("Configuracion Daño")] public bool isTrigger;

    //Variables booleanas para controlar el estado en que se encuentra el objeto y el estado en el que se encuentra su color
    //La primera es para el estado de alerta del color, generalmente cuando se cambia de posicion o color
    //La segunda es para el estado se estar bajo ataque, usado generalmente cuando se activa la barra de vida y se le quita vida al objeto
    private bool colorFlag;
    private bool isUnderAttack;

    //float del dano que tiene la herramienta que elijamos
    private float damage;

    //color normal del sprite
    private Color normalColor;

    //boolean si ya se instanció algo o no
    private bool alreadyInstancied;

    // Awake es la primera en ejecutarse
    void Awake()
    {
        //inicializar el estado de ataque en false
        isUnderAttack = false;
        //La vida maxima del slider es la vida del objeto
        slider.maxValue = life;
        //El slider es igual a su vida
        slider.value = life;
        //El color normal es el del sprite, tomado desde el renderer es el color por el momento sin alteraciones
        normalColor = new Color(gameObject.GetComponent<SpriteRenderer>().color.r,gameObject.GetComponent<SpriteRenderer>().color.g,gameObject.GetComponent<SpriteRenderer>().color.b,gameObject.GetComponent<SpriteRenderer>().color.a);
    }
    // Start es la segunda en ejecutarse
    void Start()
    {
        //El renderer es un sprite renderer tomado desde el gameobject que lo contiene.
        renderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        //canvas.enabled es true si el objeto esta bajo ataque, esto hace que se desactive el canvas sin que el objeto esté bajo ataque
        canvas.enabled = isUnderAttack;
        //si la vida del objeto desaparece entonces comienza el proceso de destruccion del objeto
        if (slider.value <= 0)
        {
            // One item drops by default; grass instead drops nothing about three times in four,
            // since Random.Range with ints excludes the upper bound and only 27..99 of 1..99 clear
            // the check.
            int amount = 1;
            if(esPasto && Random.Range(1,100) > 26){
                amount = 0;
            }

            List<int> percentDrops = new List<int>();

            // A luck of exactly 1 skips the roll and keeps the grass or default amount; any other
            // value overwrites it, so lucky grass no longer drops nothing.
            if(luck){
                if(CharacterStats.instance.miningLuck != 1)
                {
                    // The list models luck as a percentage: with miningLuck 1.3 it holds 70 ones
                    // and 30 twos, so a double drop comes out 30% of the time. Luck above 2 leaves
                    // no ones and always doubles.
                    for(int i=0; i < 100 - (CharacterStats.instance.miningLuck * 100f - 100f); i++){
                        percentDrops.Add(1);
                    }
                    for(int j=0; j < CharacterStats.instance.miningLuck * 100f - 100f; j++){
                        percentDrops.Add(2);
                    }
                    // If luck makes both loops empty the list has no entries and indexing it
                    // throws, so luck values must keep the count above zero.
                    amount = percentDrops[Random.Range(0,percentDrops.Count)];
                }
            }else{
                // Same weighting as mining, driven by naturalRLuck for non-mining objects.
                if(CharacterStats.instance.naturalRLuck != 1)
                {
                    for(int i=0; i < 100 - (CharacterStats.instance.naturalRLuck * 100f - 100f); i++){
                        percentDrops.Add(1);
                    }
                    for(int j=0; j < CharacterStats.instance.naturalRLuck * 100f - 100f; j++){
                        percentDrops.Add(2);
                    }
                    amount = percentDrops[Random.Range(0,percentDrops.Count)];
                }
            }

            // Experience is granted in the same frame the object is destroyed, so it is given once
            // per object.
            CharacterStats.instance.AddXp(expOnDestroy);

            // Destroy only takes effect at the end of the frame; the flag keeps loot from spawning
            // twice should Update run again before then.
            if(instasiteObjectAfterDestroy && !alreadyInstancied){
                alreadyInstancied = true;
                for (int i = 0; i < objAfterDestroy.Count; i++)
                {
                    for (int j = 0; j < amount; j++)
                    {
                        // Each extra copy is shifted by j on both axes and each loot type by i
                        // vertically, so with offset (0,0) the second copy of the first item lands
                        // one unit right and up. Needs a Rigidbody2D on this object.
                        Instantiate(objAfterDestroy[i], new Vector3(GetComponent<Rigidbody2D>().position.x + objAfterDestroyOffset.x + j,GetComponent<Rigidbody2D>().position.y + objAfterDestroyOffset.y + j + i, 0), Quaternion.identity);
                    }
                }
            }

            Destroy(gameObject);
        }
        //si el objeto no esta bajo ataque dejamos el color normal en el sprite
        if (isUnderAttack == false)
        {
            // Forcing the normal color every frame while idle undoes any leftover red from the
            // blink coroutines.
            renderer.color = normalColor;
        }
    }

    //si la colision entra, el gameobejct colisionado es igual al string que hayamos puesto en damageTag y no es trigger, entonces tomese la herramienta y quitese la vida esa vez
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Solid tools only hurt non-trigger objects; the isTrigger flag decides which callback
        // family applies.
        if (collision.gameObject.CompareTag(damageTag) && !isTrigger)
        {
            //El dano obtiene el damage del script de Itool el cual tiene todas las herramientas con sus datos generales
            damage = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().tool.GetComponent<ITool>().damage;
            //taketDamage es para quitarle la vida al objeto
            TakeDamage(collision.gameObject);
        }
    }
    //si sigue colisionando
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag(damageTag) && !isTrigger)
        {
            TakeDamage(collision.gameObject);
        }
    }
    //si deja de colisionar se reinicia
    private void OnCollisionExit2D(Collision2D collision)
    {
        // Leaving contact restores full life, so a trigger object must be worn down in one
        // continuous contact. Non-trigger objects are never reset this way.
        if (collision.gameObject.CompareTag(damageTag) && slider.value > 0 && isTrigger)
        {
            Reiniciar();
        }
    }
    
    //Lo mismo pero con un trigger colisionando
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag(damageTag) && isTrigger)
        {
            damage = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().tool.GetComponent<ITool>().damage;
            TakeDamage(collision.gameObject);
        }
    }
    //Si sigue el trigger activo
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag(damageTag) && isTrigger)
        {
            TakeDamage(collision.gameObject);
        }
    }
    //Si el trigger deja de estar activo se reinicia
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Same reset for trigger contacts, skipped once life has already reached zero so
        // destruction is not cancelled.
        if (collision.gameObject.CompareTag(damageTag) && slider.value > 0 && isTrigger)
        {
            Reiniciar();
        }
    }

    //quitar vida del objeto
    private void TakeDamage(GameObject collision)
    {
        //Si el daño del objeto con el que se colisiona es igual o mayor a la cantidad de daño minimo
        if (collision.GetComponent<ITool>().damage >= minDamage)
        {
            //permitir que siga bajo ataque el objeto
            isUnderAttack = true;
            //si es trigger se le quita 3 veces mas vida
            if (isTrigger)
            {
                // Damage is per second because it scales with deltaTime; trigger contact removes
                // three times as much, e.g. damage 10 takes 30 life per second.
                slider.value -= damage * Time.deltaTime*3;
            }
            else
            {
                slider.value -= damage * Time.deltaTime;
            }

            //si no esta parpadeando empieza el parpadeo
            if (!colorFlag)
            {
                //Para cambiar de color al sufrir ataque
                StartCoroutine(colorDamagedCo());
                //asegurarme que siga en true la parte que controla el flaseo del objeto
                colorFlag = true;
            }
        }
        //Si no lo es entonces no se puede destruir
        else
        {
            Debug.Log("no lo puedes destruir bro...");
        }
    }

    //asignar el daño
    public void SetDamage(float damage)
    {
        // Overrides the cached damage until the next contact start reads the tool again.
        this.damage = damage;
    }

    //reiniciarlo
    private void Reiniciar()
    {
        //No estar bajo ataque
        isUnderAttack = false;
        //Poner la vida igual a la vida inicial
        slider.value = life;
        //cambiar el color a blanco
        renderer.color = new Color(255, 255, 255, 255);
    }

    //entrar en el color damageado y luego pasar al color normal cuando pare el wait for seconds
    IEnumerator colorDamagedCo()
    {
        //cambiar el render a rojo para lucir como si le estuvieramos quitando vida
        renderer.color = Color.red;
        //esperar la velocidad que le asignamos a la variable de parpadeo
        yield return new WaitForSeconds(parpadeoSpeed);
        //llamar la corrutina del color normal
        StartCoroutine(colorNormalCo());
    }

    //entrar en el color normal y permitir otro parpadeo cuando pare el wait for seconds
    IEnumerator colorNormalCo()
    {
        //volver a su color normal
        renderer.color = normalColor;
        //Esperar la velocidad que le asignamos
        yield return new WaitForSeconds(parpadeoSpeed);
        //Se permite volver a parpadear
        colorFlag = false;
    }

}
