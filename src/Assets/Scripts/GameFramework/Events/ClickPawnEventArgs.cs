/*
 * Event data carrying only a Vector3 position for a pawn click.
 */
using System;
using UnityEngine;

public class ClickPawnEventArgs : EventArgs
{
	public Vector3 Position;
}
