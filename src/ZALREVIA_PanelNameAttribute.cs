using UnityEngine;

// A string naming a packed panel; the inspector can offer ZALREVIA_Gui.PanelNames
public class ZALREVIA_PanelNameAttribute : PropertyAttribute
{
}
