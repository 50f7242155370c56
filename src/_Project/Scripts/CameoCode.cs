/*
 * Text field for typing cameo codes: letters and digits are uppercased and appended, backspace
 * removes the last character, and "?" is shown as a placeholder. Input is ignored until a wait of
 * 10 after each enable, and tryToUnlockCameo passes the current text to CameoCollection.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class CameoCode : MonoBehaviour
{
	private tk2dTextMesh input;

	public static CameoCode inst;

	private bool ready;

	private void Awake()
	{
		inst = this;
		input = base.transform.FindChild("input").GetComponent<tk2dTextMesh>();
		input.text = "?";
	}

	private void Update()
	{
		if (ready && Input.inputString != string.Empty)
		{
			string inputString = Input.inputString;
			// Backspace also deletes the "?" placeholder if it is the only text.
			if (inputString == "\b")
			{
				if (input.text.Length != 0)
				{
					input.text = input.text.Substring(0, input.text.Length - 1);
				}
			}
			else
			{
				if (input.text == "?")
				{
					input.text = string.Empty;
				}
				// Keeps only ASCII letters and digits. If a frame's input contains only other
				// characters, the placeholder is still cleared.
				inputString = Regex.Replace(inputString, "[^a-zA-Z0-9]", string.Empty);
				input.text += inputString.ToUpper();
				input.Commit();
			}
		}
	}

	private void OnEnable()
	{
		PuppetMaster.WaitToDo(delegate
		{
			ready = true;
		}, 10, ActiveState.Generic);
		// The flag is cleared at once, and the delayed callback sets it again.
		ready = false;
	}

	public void refreshTextField()
	{
		input.text = "?";
	}

	public void tryToUnlockCameo()
	{
		string text = input.text;
		CameoCollection.inst.unlockCameoFromCode(text);
	}
}
