/*
 * Enumerates three sound identifiers, TakeWine, PayWine and ChamDa, with default values zero to
 * two.
 */
using UnityEngine;

public enum SoundGame 
{
	TakeWine,
	PayWine,
	ChamDa,
}
