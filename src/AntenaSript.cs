/*
 * Lets the player open the antenna menu: entering this trigger shows a prompt and arms the E key,
 * and leaving it hides the menu and the prompt.
 */
using UnityEngine;

public class AntenaSript : MonoBehaviour
{
    public bool puedeMostrar;

    private void Update()
    {
        if (puedeMostrar && Input.GetKeyDown(KeyCode.E))
        {
            AntenaShow.instance.DestroyChildren();
            // The menu is cleared first and this antenna's own name is excluded, so only the other
            // antennas are listed.
            AntenaTeleport.instance.ShowAntenas(this.GetComponent<Antena>().nombre);
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            DialogMan.instance.TextObjectText.text = "Presiona la letra E para interactuar con la antena";
            DialogMan.instance.TextObject.SetActive(true);
            puedeMostrar = true;
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            AntenaShow.instance.AntenaCanvas.SetActive(false);
            DialogMan.instance.TextObject.SetActive(false);
            puedeMostrar = false;
        }
    }
}
