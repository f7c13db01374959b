/*
 * Links a font renderer to a device TouchScreenKeyboard while its Collider is
 * ZALREVIA_Collider.LastClicked. Only one instance holds the static keyboard at a time. Update
 * copies the keyboard's text in each frame, and dismissing the keyboard clears LastClicked so the
 * next Update closes it.
 */
using UnityEngine;

[AddComponentMenu("ZALREVIA/ZALREVIA Keyboard")]
[RequireComponent(typeof(ZALREVIA_FontRenderer))]
public class ZALREVIA_Keyboard : ZALREVIA_OneMonoBehaviour
{
	public static ZALREVIA_Keyboard ActiveKeyboard;
	
	static TouchScreenKeyboard keyboard;

	public bool             Multiline = true;
	public bool             IsOpen;
	public ZALREVIA_Collider     Collider;
	private ZALREVIA_FontRenderer fontRenderer;

	#region Public Methods

	/// <summary>
	/// Opens the keyboard.
	/// </summary>
	public void Open()
	{
		if (fontRenderer == null)
		{
			fontRenderer = GetComponent<ZALREVIA_FontRenderer>();
		}

		if (Collider == null)
		{
			Collider = GetComponent<ZALREVIA_Collider>();
		}

		// Setting LastClicked keeps the next Update from closing the keyboard again.
		enabled = true;

		if (Collider != null)
		{
			ZALREVIA_Collider.LastClicked = Collider;
		}

		if (IsOpen == false)
		{
			// The previous owner closes first, which deactivates the shared static keyboard before
			// a new one opens.
			if (ActiveKeyboard != null)
			{
				ActiveKeyboard.Close();
			}

			IsOpen         = true;
			ActiveKeyboard = this;

			keyboard = TouchScreenKeyboard.Open(fontRenderer.Text);
		}
	}

	/// <summary>
	/// Closes the keyboard.
	/// </summary>
	public void Close()
	{
		if (IsOpen == true)
		{
			IsOpen = false;

			ActiveKeyboard = null;

			if (keyboard != null)
			{
				keyboard.active = false;
				keyboard        = null;
			}
		}
	}

	#endregion

	#region Private Methods
	
	protected virtual void OnGUI()
	{
		if (Collider != null && Collider == ZALREVIA_Collider.LastClicked)
		{
			Event e = Event.current;
			
			if (e.type == EventType.KeyDown)
			{
				if (e.control == true && e.keyCode == KeyCode.V)
				{
					fontRenderer.SetText(FixText(ZALREVIA_Helper.ReadClipboard()));
					
					// The open device keyboard takes the pasted text too, or the next Update
					// would put its old text back.
					if (keyboard != null)
					{
						keyboard.text = fontRenderer.Text;
					}
				}
			}
		}
	}

	/// <summary>
	/// This will automatically open the keyboard when the ZALREVIA_Collider is pressed.
	/// </summary>
	protected virtual void Update()
	{
		if (fontRenderer == null)
		{
			fontRenderer = GetComponent<ZALREVIA_FontRenderer>();
		}

		if (Collider == null)
		{
			Collider = GetComponent<ZALREVIA_Collider>();
		}

		if (keyboard != null)
		{
			// A dismissed or finished keyboard releases LastClicked, so the check below falls
			// through to Close.
			if (keyboard.active == false || keyboard.done == true)
			{
				if (ZALREVIA_Collider.LastClicked == Collider)
				{
					ZALREVIA_Collider.LastClicked = null;
				}

				keyboard = null;
			}
		}

		if (Collider != null && Collider == ZALREVIA_Collider.LastClicked)
		{
			Open();
			
			string text = fontRenderer.Text;
			
			// Without a device keyboard, the renderer's own text is kept and still passes through
			// FixText.
			if (keyboard != null)
			{
				text = keyboard.text;
			}

			fontRenderer.SetText(FixText(text));

			return;
		}

		Close();
	}
	
	string FixText(string input)
	{
		if (Multiline == true)
		{
			// "\r\n" must be replaced before the lone "\r", or it would become "\n\n". Example:
			// "a\r\nb" becomes "a\nb" here and "ab" in single-line mode.
			input = input.Replace("\r\n", "\n");
			input = input.Replace("\n\r", "\n");
			input = input.Replace("\r"  , "\n");
		}
		else
		{
			input = input.Replace("\r", string.Empty);
			input = input.Replace("\n", string.Empty);
		}
		
		return input;
	}

	protected virtual void OnDisable()
	{
		Close();
	}

	protected virtual void OnDestroy()
	{
		Close();
	}
	#endregion
}
