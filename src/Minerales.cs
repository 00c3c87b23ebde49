using System.Collections;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Tilemap side of mining: finds the hit ore tile, drains a life bar while the pickaxe touches,
/// then drops items and clears the cell.
/// </summary>
public class mineralesScript : MonoBehaviour
{
    [System.Serializable]
    public struct Minerales
    {
        [BoxGroup("Nombre")]
        public string name;


        /// <summary>
        /// Life becomes the slider maximum; damage per second is subtracted from it.
        /// </summary>
        [RangeAttribute(1, 500)]
        [BoxGroup("Configuracion vida")]
        public int life;

        [BoxGroup("Item")]
        public Item mineralItem;
        

        [Range(0, 3000)]
        public int expOnDestroy;
    }

    public List<Minerales> mineralsList;

    [BoxGroup("Object Life UI")]
    public Canvas canvas;
    public Slider slider;
    Color normalColor;

    Tilemap tilemap;

    [Range(0f, 60f)]
    public float parpadeoSpeed;

    bool colorFlag;

    Vector3Int tilePos;

    bool isUnderAttack;

    float damage;

    string mineralName;

    ContactPoint2D contactPoint;

    Vector3 globalPosInt;

    Minerales mineral;

    bool alreadyInstancied;

    MinaScene minaScene;

    [Tooltip("TRUE = MinigLuck")]
    public bool luck = false;

    /// <summary>
    /// Needs an object named "MinaPrefab" with a MinaScene and a Tilemap on this object.
    /// </summary>
    private void Start()
    {
        Debug.Log("MineralesScript()");
        minaScene = GameObject.Find("MinaPrefab").GetComponent<MinaScene>();
        tilemap = this.gameObject.GetComponent<Tilemap>();
    }



    //Si el player ataca con el pico.
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the pickaxe collider starts a hit; the player body does not.
        if (collision.gameObject.CompareTag("Pico"))
        {
            //Guardo el daño del pico.
            damage = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().tool.GetComponent<ITool>().damage;


            //Pos del golpe del pico.
            Vector3Int playerPos = new Vector3Int((int)collision.transform.position.x, (int)collision.transform.position.y, (int)collision.transform.position.z);


            //Ultimo punto de contacto del golpe.
            contactPoint = collision.GetContact(collision.contactCount - 1);


            //Calculo su pos para cuando se destruye el tile.
            globalPosInt = new Vector3Int((int)contactPoint.point.x, (int)contactPoint.point.y, 0);


            //Preciso para que se pinte el tile.
            Vector3 newpos = tilemap.WorldToCell(contactPoint.point);

            tilePos = new Vector3Int((int)newpos.x, (int)newpos.y, 0);


            //Si contiene el mineral que tengo casteado.
            List<Vector3Int> lista = new List<Vector3Int>();


            // The struck cell is tried first; the next entries are neighbours in the facing
            // direction, two deep when facing down.
            lista.Add(tilePos);

            //Hago un if-else para comprobar los posibles verdaderos.
            if (PlayerController.instance.gameObject.GetComponent<Animator>().GetFloat("lastMoveX") < 0)
            {
                lista.Add(new Vector3Int(tilePos.x - 1, tilePos.y, tilePos.z));
            }
            else if (PlayerController.instance.gameObject.GetComponent<Animator>().GetFloat("lastMoveX") > 0)
            {
                lista.Add(new Vector3Int(tilePos.x + 1, tilePos.y, tilePos.z));
            }
            else if (PlayerController.instance.gameObject.GetComponent<Animator>().GetFloat("lastMoveY") < 0)
            {
                lista.Add(new Vector3Int(tilePos.x, tilePos.y - 1, tilePos.z));
                lista.Add(new Vector3Int(tilePos.x, tilePos.y - 2, tilePos.z));
            }
            else if (PlayerController.instance.gameObject.GetComponent<Animator>().GetFloat("lastMoveY") > 0)
            {
                lista.Add(new Vector3Int(tilePos.x, tilePos.y + 1, tilePos.z));
            }

            // The first candidate holding a tile wins; an empty cell makes GetTile return null,
            // .name throws, and the loop moves on.
            for (int i = 0; i < lista.Count; i++)
            {
                Debug.Log(lista[i]);
                try
                {
                    //Si es correcto el tile pega un break y guarda el tile.
                    mineralName = tilemap.GetTile(lista[i]).name;
                    tilePos = lista[i];


                    //Muestro el canvas.
                    canvas.enabled = true;
                    // The 0.5 offset centres the life bar on the cell.
                    canvas.transform.position = new Vector3(lista[i].x + 0.5f, lista[i].y + 0.5f);




                    //Llamo la funcion para dar los valores del mineral.
                    FindMineral(mineralName);
                    break;
                }
                catch
                {
                    //Si no continua.
                    continue;
                }
            }
            // Colour is read at the pickaxe position, not at tilePos, and is restored over the hit
            // tile later.
            normalColor = tilemap.GetColor(playerPos);
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        //Mientras este el player en el collider.
        // Only while the hit cell still holds its ore: once broken, touching the rest of the
        // tilemap neither drains the bar nor drops it again.
        if (collision.gameObject.CompareTag("Pico") && tilemap.HasTile(tilePos))
        {
            try
            {
                // Errors in damage, such as a missing slider, are ignored so the break check still
                // runs.
                TakeDamage(collision);
            }
            catch
            {

            }

            //Empieza la destrucción.
            if (slider.value <= 0)
            {

                int cantMineral = 1;

                //Crea el random
                List<int> Numeros = new List<int>();

                //Por cada porcentaje agrega un 1 a la lista y despues busca un random entero entre el maximo y 0.
                if (CharacterStats.instance.miningLuck != 1)
                {
                    // Above 2 this count goes negative and only twos are added; below 1 only ones
                    // are added.
                    for (int i = 0; i < 100 - (CharacterStats.instance.miningLuck * 100 - 100); i++)
                    {
                        Numeros.Add(1);
                    }

                    for (int i = 0; i < (CharacterStats.instance.miningLuck * 100 - 100); i++)
                    {
                        Numeros.Add(2);
                    }

                    // Random.Range with int bounds excludes the top value, so every entry is
                    // reachable.
                    cantMineral = Numeros[UnityEngine.Random.Range(0, Numeros.Count)];
                }
                



                //Delete del mineral
                if (!alreadyInstancied)
                {


                    alreadyInstancied = true;

                    try
                    {
                        for (int i = 0; i < cantMineral; i++)
                        {
                            // Items spawn in the middle of the cleared cell.
                            Instantiate(mineral.mineralItem, new Vector3(tilePos.x + 0.5f, tilePos.y + 0.5f), Quaternion.identity);
                        }

                        CharacterStats.instance.AddXp(mineral.expOnDestroy);
                        tilemap.SetTile(tilePos, null);


                        // Removing the saved entry keeps the cleared cell from being restored on
                        // the next load.
                        minaScene.getMineralesSpawned().RemoveAll(m => m.position == this.tilePos);
                    }
                    catch
                    {

                    }
                    // Reset runs even if dropping failed, so the bar and the flag are ready for
                    // the next tile.
                    Reset();

                }
            }
        }
    }


    //Reseteo de todos los valores.
    private void Reset()
    {
        canvas.enabled = false;
        alreadyInstancied = false;
        slider.value = 100;
        isUnderAttack = false;
        tilemap.SetColor(tilePos, normalColor);
    }


    //Busco el mineral.
    public void FindMineral(string mineralName)
    {
        // Find on a struct list returns a default value when nothing matches, so life becomes 0
        // and the tile breaks at once.
        mineral = mineralsList.Find(c => c.name.Equals(mineralName));

        slider.maxValue = mineral.life;
        slider.value = mineral.life;

    }


    void TakeDamage(Collision2D collision)
    {
        isUnderAttack = true;
        //Le baja la vida al objeto.
        slider.value -= damage * Time.deltaTime;

        // colorFlag stops overlapping blink coroutines while contact lasts.
        if (!colorFlag)
        {

            StartCoroutine(colorDamagedCo());
            colorFlag = true;
        }
    }

    /// <summary>
    /// One blink: red, then the saved colour, each for parpadeoSpeed seconds, then the flag allows
    /// the next blink.
    /// </summary>
    IEnumerator colorDamagedCo()
    {
        tilemap.SetColor(tilePos, Color.red);
        yield return new WaitForSeconds(parpadeoSpeed);
        StartCoroutine(colorNormalCo());
    }

    IEnumerator colorNormalCo()
    {
        tilemap.SetColor(tilePos, normalColor);
        yield return new WaitForSeconds(parpadeoSpeed);

        colorFlag = false;
    }

    /// <summary>
    /// Any contact leaving, pickaxe or not, hides the bar and restores full life.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        Reset();
    }
}
