/*
 * One second after Awake, replaces the first sprite renderer's material with the second renderer's
 * material, using a coroutine started by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestSpriteColor : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _sprite;

    [SerializeField]
    private SpriteRenderer _targetMaterial;

    // Start is called before the first frame update
    void Start()
    {
    }

    private void Awake()
    {
        // The string must match the coroutine method's name exactly.
        StartCoroutine("Test");
    }

    private IEnumerator Test()
    {
        yield return new WaitForSeconds(1f);
        _sprite.material = _targetMaterial.material;
    }
}
