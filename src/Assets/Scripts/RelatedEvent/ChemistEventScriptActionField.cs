/*
 * Serializable record holding a field's name, type and value, all as strings.
 */
using System;

[Serializable]
public class ChemistEventScriptActionField
{
	public string fieldName;

	public string fieldType;

	public string fieldValue;
}
