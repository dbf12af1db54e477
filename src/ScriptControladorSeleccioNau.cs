/*
 * Lets the player cycle through the ship names in ships, updating a preview image and a
 * description text on each change. The chosen name is handed out as the first element of
 * GetGameArguments. The index starts at 0 and wraps at both ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScriptControladorSeleccioNau : MonoBehaviour
{

    private int currentShip;
    public string[] ships;

    // Use this for initialization
    void Start()
    {
        _ShipHasChanged();
    }

    public void NextShip()
    {

        // From the last index NextShip goes back to 0; PreviousShip mirrors this, going from 0 to
        // the last.
        if (this.currentShip == this.ships.Length - 1)
        {
            this.currentShip = 0;
        }
        else
        {
            this.currentShip++;
        }

        _ShipHasChanged();

    }

    public void PreviousShip()
    {

        if (this.currentShip == 0)
        {
            this.currentShip = this.ships.Length - 1;
        }
        else
        {
            this.currentShip--;
        }

        _ShipHasChanged();

    }

    public ArrayList GetGameArguments()
    {

        ArrayList arguments = new ArrayList();

        // One entry, the selected name. ControladorJoc treats its own first argument as a prefab
        // name under Prefabs.
        arguments.Add(this.ships[this.currentShip]);

        return arguments;

    }

    void _ShipHasChanged()
    {

        // An empty ships array makes this index throw. A name other than the three cases below
        // leaves the preview and the text as they were.
        switch (this.ships[this.currentShip])
        {

            case "nau1":

                // The preview and description objects are looked up by name on every change rather
                // than kept.
                GameObject shipPreview = GameObject.Find("ShipPreview");
                GameObject descripcio = GameObject.Find("Descripcio");

                Image shipImage = shipPreview.GetComponent<Image>();
                Text desc = descripcio.GetComponent<Text>();

                shipImage.sprite = Resources.Load<Sprite>("Sprites/nau1");
                desc.text = "Aquesta nau és l'estàndard de les naus de l'aliança, que va entrar en servei fa 30 anys i es va convertir en l'orgull de la flota. Gràcies a la seva lleugeresa té una gran capacitat de moviment. Inclou el phaser genèric.\n\nStats:\n\nVida ++\nVelocitat +++\nAtac +";
                break;

            case "nau2":

                shipPreview = GameObject.Find("ShipPreview");
                descripcio = GameObject.Find("Descripcio");

                shipImage = shipPreview.GetComponent<Image>();
                desc = descripcio.GetComponent<Text>();

                shipImage.sprite = Resources.Load<Sprite>("Sprites/nau2");
                desc.text = "Aquesta nau inclou una aliatge d'última tecnologia. A causa d'això, la seva velocitat es veu disminuïda. Inclou dos phasers menys potents que la N-01 però dispara dos projectils alhora.\n\nStats:\n\nVida +++\nVelocitat +\nAtac ++";
                break;

            case "nau3":

                shipPreview = GameObject.Find("ShipPreview");
                descripcio = GameObject.Find("Descripcio");

                shipImage = shipPreview.GetComponent<Image>();
                desc = descripcio.GetComponent<Text>();

                // Unlike the other two cases, this sprite name does not equal the ship name.
                shipImage.sprite = Resources.Load<Sprite>("Sprites/NAU3on");

                desc.text = "Aquesta nau incorpora l'arma més potent creada. Per contra, no compta amb escuts i és una nau dèbil i lenta, amb un gran poder de foc.\n\nStats:\n\nVida +\nVelocitat +\nAtac +++";
                break;

        }

    }
}
