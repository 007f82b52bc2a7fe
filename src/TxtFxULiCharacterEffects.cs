/*
 * Enums for a text animation system: the unit to animate per, which letters, words or lines to
 * animate, loop and finish behaviour, value progression modes, letter playback states, transform
 * space, play events, display axis, particle type and time source.
 */
using System;
using UnityEngine;

public enum AnimatePerOptions 	{ LETTER, WORD, LINE }
public enum ACTION_TYPE 		{	ANIM_SEQUENCE, BREAK }

public enum LETTERS_TO_ANIMATE { ALL_LETTERS, FIRST_LETTER, FIRST_LETTER_WORDS, FIRST_LETTER_LINES, LAST_LETTER, LAST_LETTER_WORDS, LAST_LETTER_LINES, CUSTOM
    , FIRST_WORD, LAST_WORD, NTH_WORD, FIRST_LINE, LAST_LINE, NTH_LINE }

public enum OBJ_POS													
{
	CENTER = 0, TOP_LEFT, TOP_RIGHT, BOTTOM_RIGHT, BOTTOM_LEFT
}

public enum LOOP_TYPE							
{ 
	LOOP, 										
	LOOP_REVERSE 								
}

public enum ON_FINISH_ACTION 
{
	/// <summary>
	/// NONE is pinned to 0, so a default-initialized value means no finish action.
	/// </summary>
	NONE = 0, DISABLE_OBJECT, DESTROY_OBJECT, RESET_ANIMATION
}

public enum ValueProgression
{
	Constant = 0, Random = 1, Eased = 2, EasedCustom = 3
}

public enum LETTER_ANIMATION_STATE
{ 
	PLAYING, STOPPED, WAITING 
}

public enum TRANSFORM_SPACE
{
	LOCAL = 0, WORLD
}

public enum PLAY_ITEM_EVENTS
{
	ON_START, ON_FINISH
}

public enum PLAY_ITEM_ASSIGNMENT
{
	PER_LETTER, CUSTOM
}

public enum TextDisplayAxis
{
	HORIZONTAL, VERTICAL
}

public enum PARTICLE_EFFECT_TYPE 
{
	SHURIKEN, LEGACY
}

public enum AnimationTime
{
    GAME_TIME, REAL_TIME
}
