/*
 * Plural categories Zero to Plural, numbered 0 to 5, and an interface that loads an asset of a
 * given type from a bundle path.
 */
using UnityEngine;
using System;

namespace I2.Loc
{
    public enum ePluralType : int
    {
        Zero,
        One,
        Two,
        Few,
        Many,
        Plural
    }

		//////////////////////////////////////////////////////////////////////////
		/// MANAGER
		//////////////////////////////////////////////////////////////////////////

    public interface IResourceManager_Bundles
    {
        /// <summary>
        /// UnityEngine.Object is written in full because System is also imported, and a bare Object
        /// would be ambiguous.
        /// </summary>
        UnityEngine.Object LoadFromBundle( string path , System.Type assetType);
    }
}
