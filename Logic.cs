/*
 * Cycles the scene skybox through the skies array and shows the current material's name on screen;
 * Start shows the first one and locks the cursor, Update advances on Fire1 or Jump and frees the
 * cursor on escape.
 */
using System.Linq;
using UnityEngine;

public class Logic : MonoBehaviour
{
    public Material[] skies;
    public int currentMaterial;
    public GUIText skyNameGuiText;

    public void Start()
    {
        currentMaterial = 0;
        // skies must hold at least one material here.
        RenderSettings.skybox = skies[currentMaterial];
        skyNameGuiText.text = skies[currentMaterial].name;
        Cursor.visible = false;
        Screen.lockCursor = true;
    }

    public void Update()
    {
        if (Input.GetButtonDown("Fire1")) ToggleMaterial();
        if (Input.GetButtonDown("Jump")) ToggleMaterial();
        if (Input.GetKeyDown("escape")) {
            Screen.lockCursor = false;
            Cursor.visible = true;
        }
    }

    public void ToggleMaterial()
    {
        currentMaterial++;
        // Wraps the index: with three skies, index 2 becomes 3 and resets to 0.
        if (currentMaterial == skies.Count()) currentMaterial = 0;
        RenderSettings.skybox = skies[currentMaterial];
        skyNameGuiText.text = skies[currentMaterial].name;
    }
}
