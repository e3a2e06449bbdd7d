/*
 * Serializable pairing of a step index with a list of steps.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ChemistEventSimultant
{
	public int stepIndex;

	public List<ChemistEventStep> stepList;
}
