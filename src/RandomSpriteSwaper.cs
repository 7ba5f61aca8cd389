/*
 * Sets this object's sprite, and an optional second renderer's, from an indexed list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSpriteSwaper : MonoBehaviour
{
    public List<Sprite> sprites;
    public SpriteRenderer m_secondSprite = null;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SetSpriteIndex( int index)
    {
        // index must be within sprites, or the list indexer throws.
        var sprite = sprites[index];
        GetComponent<SpriteRenderer>().sprite = sprite;
        if (m_secondSprite)
        {
            m_secondSprite.sprite = sprite;
        }
    }
}
