using UnityEngine;

/// <summary>
/// How a line wider than the text box is broken: Word breaks at the last space and falls back to
/// Character when the line holds a single word.
/// </summary>
public enum ZALREVIA_TextWrap
{
	None,
	Word,
	Character
}
