using UnityEngine;

// A string naming a packed font; the inspector can offer ZALREVIA_Gui.FontNames
public class ZALREVIA_FontNameAttribute : PropertyAttribute
{
}
