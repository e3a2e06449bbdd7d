/*
 * A tutorial info UI that adds nothing of its own and takes all its behaviour from
 * ChemistCustomUI.
 */
using UnityEngine;

public class TutorialInfoUI : ChemistCustomUI
{
}
