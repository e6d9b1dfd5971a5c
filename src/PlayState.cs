/*
 * Names the three game phases as an enum: Play, Stop and End.
 */
using UnityEngine;

public enum PlayState {
	Play,
	Stop,
	End
};
