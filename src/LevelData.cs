/*
 * Wraps a private list of OneLevel entries, created empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData {

	List<OneLevel> LevelsList = new List<OneLevel>();
}
