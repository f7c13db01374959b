/*
 * The kinds of token the tokenizer emits: glyph, space, line break and colour change.
 */
using UnityEngine;

public enum ZALREVIA_TokenizerType
{
	Sprite,
	Space,
	Line,
	Colour
}
