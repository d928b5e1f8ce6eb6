/*
 * Consumes a dragged item when it is released over the fox. Trigger callbacks track contact with
 * an object named Fox. OnMouseUp during contact calls Buy on the NumberFood or NumberPotion
 * component, chosen by the Food flag, and then clears the contact.
 */
using UnityEngine;

public class CreatParameter : MonoBehaviour
{
    public bool Food;

    private bool Contact;

    public void OnTriggerStay2D(Collider2D Object)
    {
        if (Object.gameObject.name == "Fox")
        {
            Contact = true;
        }
    }

    public void OnTriggerExit2D(Collider2D Object)
    {
        if (Object.gameObject.name == "Fox")
        {
            Contact = false;
        }
    }

    public void OnMouseUp()
    {
        if (Contact)
        {
            if (Food)
            {
                GetComponent<NumberFood>().Buy();
            }
            else
            {
                GetComponent<NumberPotion>().Buy();
            }
            // Clearing contact stops a second release from consuming again until another stay
            // callback sets it.
            Contact = false;
        }
    }
}
