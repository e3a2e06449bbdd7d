/*
 * Lists symptom identifiers with NONE at zero, so the 25 named symptoms occupy 1 to 25 in
 * declaration order.
 */
using UnityEngine;

namespace ChemistSymptomEnum
{
    public enum SymptomID
    {
        NONE,
        BLISTERS,
        BLOATING,
        BLURREDVISION,
        BRUISES,
        BURNING,
        CLAMMYPATCHES,
        CRAMPS,
        DRYNESS,
        REYNERSHOULDER,
        HIGHHEARTRATE,
        INFLAMMATION,
        ITCHINESS,
        LOWHEARTRATE,
        LUMPS,
        CASSANDRAHAND,
        NUMBNESS,
        OXYGENDEPRIVATION,
        RASHES,
        SOCELLIAMOUTH,
        STIFFNESS,
        GARRETLEGS,
        SUNWORM,
        SWELLING,
        TINGLING,
        /// <summary>
        /// This last member is 25, and inserting a member earlier in the list would renumber every
        /// later symptom.
        /// </summary>
        WOBBLINESS,

    }
}
