/*
 * Describes one dialog button: its text key, which also names its object, its colour and its click
 * action.
 */
using UnityEngine;
using UnityEngine.Events;

public class OptionButton
{
	public string textID;

	public Color color;

	public UnityAction action;

	public OptionButton(string textID, Color color, UnityAction action)
	{
		this.textID = textID;
		this.color = color;
		this.action = action;
	}
}
