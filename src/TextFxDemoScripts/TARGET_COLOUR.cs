/*
 * Names three target colours as enum values for demo scripts.
 */
using UnityEngine;

namespace TextFxDemoScripts {
	public enum TARGET_COLOUR
	{
	    BLUE,
	    GREEN,
	    RED
	}
}
