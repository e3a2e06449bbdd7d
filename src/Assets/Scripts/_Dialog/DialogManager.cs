/*
 * Loads the shared BubbleTextSetting asset from Resources once, so other code can read it through
 * a static field.
 */
using Febucci.UI;
using UnityEngine;

#region CLASS
	public class DialogManager
	{
		public static BubbleTextSetting BUBBLE_TEXT_SETTING;

		public static void INIT() {
			// The path Settings/BUBBLE_TEXT_SETTING comes from the field name, so renaming the
			// field changes which asset loads.
			BUBBLE_TEXT_SETTING = Resources.Load<BubbleTextSetting>("Settings/" + nameof(BUBBLE_TEXT_SETTING));
		}
	}
#endregion
