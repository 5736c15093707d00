/*
 * Declares a class with no members, so nothing in it runs or stores state.
 */
using UnityEngine;

public class AdManager
{
	
}
