/*
 * Lays out an open-sea area on load from the state kept on the GameManager's TransitionManager.
 * Awake first points the existing entrance back to the scene and entry the player came from. It
 * then sets the transition prefab, as entry 100, to the scene and entrance to open next. Based on
 * the recorded side, it places the entrance and its zone on one edge, nudges the boat 7 units
 * inward, spawns the exit on the opposite edge and builds four stone walls. GameManager.instance
 * and an object tagged Boat must already exist when Awake runs.
 */
using UnityEngine;

public class OpenSeaManager : MonoBehaviour
{
    /// <summary>
    /// Bounds of the area in world units; the edge lines sit margin inside them, so the bottom line
    /// is 440 + 32 = 472, the top is 675 - 32 = 643, the left is 402 and the right is 568.
    /// </summary>
    private const int maxX = 600;
    private const int maxY = 675;
    private const int minX = 370;
    private const int minY = 440;
    private const int margin = 32;
    /// <summary>
    /// Object already placed in the scene; Awake reconfigures it instead of spawning it.
    /// </summary>
    public GameObject entrance;
    /// <summary>
    /// Prefab that is configured and resized, then instantiated once on the edge opposite the
    /// entrance.
    /// </summary>
    public GameObject transitionPrefab;
    public GameObject limiteDePiedra;
    public GameObject SpeedEffect;
    private void Awake()
    {
        // Every value here comes from the TransitionManager on GameManager.instance, which must
        // already hold the previous scene's data when this Awake runs.
        OpenSeaTransition.Side entraneSide = GameManager.instance.GetComponent<TransitionManager>().side;
        entrance.GetComponent<SceneTransition>().entryNumberToOpen = GameManager.instance.GetComponent<TransitionManager>().lastNumberEntrie;
        entrance.GetComponent<SceneTransition>().openScene = GameManager.instance.GetComponent<TransitionManager>().lastScene;
        entrance.transform.rotation = GameManager.instance.GetComponent<TransitionManager>().entryRotation;

        // Entry number 100 and the target scene are written on the prefab before any copy is made,
        // so the transition instantiated below carries them.
        transitionPrefab.GetComponent<SceneTransition>().entryNumber = 100;
        transitionPrefab.GetComponent<SceneTransition>().openScene = GameManager.instance.GetComponent<TransitionManager>().sceneToOpen;
        transitionPrefab.GetComponent<SceneTransition>().entryNumberToOpen = GameManager.instance.GetComponent<TransitionManager>().entranceToOpen;
        Vector2 auxSizeDelta;

        switch (entraneSide)
        {
            case OpenSeaTransition.Side.abajo:
                Debug.Log("Abajo");
                // The size must be set first because the position reads it: a width of 198 gives x
                // = 370 + 198 - 64 - 16 = 488, close to the centre x of 485, and y = 675 - 32 =
                // 643 puts the entrance on the top line.
                entrance.GetComponent<RectTransform>().sizeDelta = new Vector2(198, 5);
                entrance.transform.position = new Vector3(minX + entrance.GetComponent<RectTransform>().sizeDelta.x - margin * 2 - 16/*Asi se queda bien*/, maxY - margin, 0);
                // The zone is 65 units narrower than the entrance (133 wide) and sits 15 units
                // inside the area, here below the entrance.
                entrance.GetComponent<SceneTransition>().zone.GetComponent<RectTransform>().sizeDelta = new Vector2(entrance.GetComponent<RectTransform>().sizeDelta.x - 65, entrance.GetComponent<RectTransform>().sizeDelta.y);
                entrance.GetComponent<SceneTransition>().zone.transform.position = new Vector3(entrance.transform.position.x, entrance.transform.position.y - 15, 0);
                // Moves the boat 7 units down, away from the entrance on the top line, and keeps
                // its x and z.
                GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position = new Vector3(GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.x, GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.y - 7, GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.z);
                //Entradas
                transitionPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(198, 5);
                // The exit goes on the opposite, bottom line at minY + margin = 472, with the same
                // x of 488.
                Instantiate(transitionPrefab, new Vector3(minX + entrance.GetComponent<RectTransform>().sizeDelta.x - margin * 2 - 16/*Asi se queda bien*/, 472, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Abajo
                
                //Barreras de piedra
                Instantiate(limiteDePiedra, new Vector3(402f, 557, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Izquierda
                Instantiate(limiteDePiedra, new Vector3(568f, 557, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Derecha
                // Swapping the stone's width and height turns the prefab from a vertical wall into
                // a horizontal one for the top and bottom walls; the size is restored after them.
                auxSizeDelta = limiteDePiedra.GetComponent<RectTransform>().sizeDelta;
                limiteDePiedra.GetComponent<RectTransform>().sizeDelta = new Vector2(auxSizeDelta.y, auxSizeDelta.x);
                // The bottom and top walls sit 38 units beyond the exit and entrance lines (434 =
                // 472 - 38 and 681 = 643 + 38), while the left and right walls at 402 and 568 lie
                // on the margin lines.
                Instantiate(limiteDePiedra, new Vector3(485f, 434, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Abajo
                Instantiate(limiteDePiedra, new Vector3(485/*renderizar el borde de arriba*/, 681, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Arriba
                limiteDePiedra.GetComponent<RectTransform>().sizeDelta = new Vector2(auxSizeDelta.x, auxSizeDelta.y);
                break;
            case OpenSeaTransition.Side.arriba:
                // Mirror of the abajo case: the entrance goes on the bottom line at 472 with its
                // zone and the boat shifted upward, the exit goes on the top line at 643, and the
                // walls are the same.
                Debug.Log("Arriba");
                entrance.GetComponent<RectTransform>().sizeDelta = new Vector2(198, 5);
                entrance.transform.position = new Vector3(minX + entrance.GetComponent<RectTransform>().sizeDelta.x - margin * 2 - 16/*Asi se queda bien*/, minY + margin, 0);
                entrance.GetComponent<SceneTransition>().zone.GetComponent<RectTransform>().sizeDelta = new Vector2(entrance.GetComponent<RectTransform>().sizeDelta.x - 65, entrance.GetComponent<RectTransform>().sizeDelta.y);
                entrance.GetComponent<SceneTransition>().zone.transform.position = new Vector3(entrance.transform.position.x, entrance.transform.position.y + 15, 0);
                GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position = new Vector3(GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.x, GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.y + 7, GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.z);
                //Entradas
                transitionPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(198, 5);
                Instantiate(transitionPrefab, new Vector3(minX + entrance.GetComponent<RectTransform>().sizeDelta.x - margin * 2 - 16/*Asi se queda bien*/, 643, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Arriba
                //Barreras de piedra
                Instantiate(limiteDePiedra, new Vector3(402f, 557, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Izquierda
                Instantiate(limiteDePiedra, new Vector3(568f, 557, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Derecha
                auxSizeDelta = limiteDePiedra.GetComponent<RectTransform>().sizeDelta;
                limiteDePiedra.GetComponent<RectTransform>().sizeDelta = new Vector2(auxSizeDelta.y, auxSizeDelta.x);
                Instantiate(limiteDePiedra, new Vector3(485f, 434, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Abajo
                Instantiate(limiteDePiedra, new Vector3(485/*renderizar el borde de arriba*/, 681, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Arriba
                limiteDePiedra.GetComponent<RectTransform>().sizeDelta = new Vector2(auxSizeDelta.x, auxSizeDelta.y);
                break;
            case OpenSeaTransition.Side.derecha:
                Debug.Log("Derecha");
                // Vertical layout: a height of 203 gives y = 440 + 203 - 64 - 16 = 563, near the
                // centre y of 557.5, and x = minX + margin = 402 puts the entrance on the left
                // line.
                entrance.GetComponent<RectTransform>().sizeDelta = new Vector2(5, 203);
                entrance.transform.position = new Vector3(minX + margin, minY + entrance.GetComponent<RectTransform>().sizeDelta.y - margin * 2 - 16, 0);
                // The zone is 138 high, 65 less than the entrance, and sits 15 units to its right
                // inside the area; the boat then moves 7 units right.
                entrance.GetComponent<SceneTransition>().zone.GetComponent<RectTransform>().sizeDelta = new Vector2(entrance.GetComponent<RectTransform>().sizeDelta.x, entrance.GetComponent<RectTransform>().sizeDelta.y - 65);
                entrance.GetComponent<SceneTransition>().zone.transform.position = new Vector3(entrance.transform.position.x + 15, entrance.transform.position.y, 0);
                GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position = new Vector3(GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.x + 7, GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.y, GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.z);
                //Entradas
                transitionPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(5, 203);
                // The exit goes on the right line at maxX - margin = 568, at the same height of
                // 563.
                Instantiate(transitionPrefab, new Vector3(maxX - margin, minY + entrance.GetComponent<RectTransform>().sizeDelta.y - margin * 2 - 16, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Derecha
                //Barreras de piedra
                auxSizeDelta = limiteDePiedra.GetComponent<RectTransform>().sizeDelta;
                limiteDePiedra.GetComponent<RectTransform>().sizeDelta = new Vector2(auxSizeDelta.y, auxSizeDelta.x);
                Instantiate(limiteDePiedra, new Vector3(485f, 472, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Abajo
                Instantiate(limiteDePiedra, new Vector3(485/*renderizar el borde de arriba*/, 643, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Arriba
                // Here the size is restored after the horizontal walls, so the side walls are
                // vertical again.
                limiteDePiedra.GetComponent<RectTransform>().sizeDelta = new Vector2(auxSizeDelta.x, auxSizeDelta.y);
                // Here the left and right walls sit 38 units outside the entrance and exit lines
                // (364 and 606), while the bottom and top walls lie on the margin lines at 472 and
                // 643.
                Instantiate(limiteDePiedra, new Vector3(364f, 557, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Izquierda
                Instantiate(limiteDePiedra, new Vector3(606, 557, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Derecha
                break;
            case OpenSeaTransition.Side.izquierda:
                // Mirror of the derecha case: the entrance goes on the right line at 568 with its
                // zone and the boat shifted left, the exit goes on the left line at 402, and the
                // walls are the same.
                Debug.Log("Izquierda");
                entrance.GetComponent<RectTransform>().sizeDelta = new Vector2(5, 203);
                entrance.transform.position = new Vector3(maxX - margin, minY + entrance.GetComponent<RectTransform>().sizeDelta.y - margin * 2 - 16, 0);
                entrance.GetComponent<SceneTransition>().zone.GetComponent<RectTransform>().sizeDelta = new Vector2(entrance.GetComponent<RectTransform>().sizeDelta.x, entrance.GetComponent<RectTransform>().sizeDelta.y - 65);
                entrance.GetComponent<SceneTransition>().zone.transform.position = new Vector3(entrance.transform.position.x - 15, entrance.transform.position.y, 0);
                GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position = new Vector3(GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.x - 7, GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.y, GameObject.FindGameObjectWithTag("Boat").GetComponent<Transform>().position.z);
                //Entradas
                transitionPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(5, 203);
                Instantiate(transitionPrefab, new Vector3(minX + margin, minY + entrance.GetComponent<RectTransform>().sizeDelta.y - margin * 2 - 16, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Izquierda
                //Barreras de piedra
                auxSizeDelta = limiteDePiedra.GetComponent<RectTransform>().sizeDelta;
                limiteDePiedra.GetComponent<RectTransform>().sizeDelta = new Vector2(auxSizeDelta.y, auxSizeDelta.x);
                Instantiate(limiteDePiedra, new Vector3(485f, 472, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Abajo
                Instantiate(limiteDePiedra, new Vector3(485/*renderizar el borde de arriba*/, 643, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Arriba
                limiteDePiedra.GetComponent<RectTransform>().sizeDelta = new Vector2(auxSizeDelta.x, auxSizeDelta.y);
                Instantiate(limiteDePiedra, new Vector3(364f, 557, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Izquierda
                Instantiate(limiteDePiedra, new Vector3(606, 557, 0), GameManager.instance.GetComponent<TransitionManager>().entryRotation);//Derecha
                break;
            default:
                // For any other side value only this log runs; the entrance keeps its scene and
                // entry settings, but no layout, boat shift, exit or walls are applied.
                Debug.Log("default...");
                break;
        }
    }
	
	private void Start()
    {
    }
	
	private void Update()
    {

    }
}
