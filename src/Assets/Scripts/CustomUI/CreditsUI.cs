/*
 * An empty subclass of ChemistButtonLayoutData that adds no members.
 */
using UnityEngine;
using InControl;

public class CreditsUI : ChemistButtonLayoutData
{

}
