/*
 * Mail list layout built on ChemistCustomListLayout, exposing an UpdateMailList entry point.
 */
using UnityEngine;

public class MailUILayout : ChemistCustomListLayout
{
	#region METHOD
	public void UpdateMailList()
	{
		
	}
	#endregion
}
