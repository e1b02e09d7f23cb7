/*
 * Swaps this object's sprite for the serialized simplified sprite when the current simple_art
 * group's scheme is ON, and leaves it unchanged when the scheme is OFF. Awake caches the renderer
 * so that Start can write to it, targeting a UI Image if one is present and otherwise a
 * SpriteRenderer.
 */
using Core.Utils;

using UI.Util;
using UI.Scene.Graph;

using UI.Common.Button;

using UnityEngine;
using UI.Common.ButtonIface;

using UI.Scene.Base.Message;


// For for swapping the sprite for a simplified sprite
public class SimpleArtSwapper : BaseBehaviour
{
    [SerializeField]
    private Sprite m_simplified;

    private UnityEngine.UI.Image m_image;
    private SpriteRenderer m_spriteRenderer;

    protected override void Awake()
    {
        base.Awake();

        // An Image takes precedence; the SpriteRenderer is looked up only when no Image is found.
        m_image = GetComponent<UnityEngine.UI.Image>();
        if (m_image == null)
        {
            m_spriteRenderer = GetComponent<SpriteRenderer>();
        }
    }

    protected override void Start()
    {
        base.Start();
        
        var conf = SimpleArtAB.Instance.GetCurrentGroup() as SimpleArtAB.SimpleArtGroup;
        if (conf.scheme == SimpleArtAB.SimpleArtGroupType.ON)
        {
            if (m_image != null)
            {
                m_image.sprite = m_simplified;
            }
            else if (m_spriteRenderer != null)
            {
                m_spriteRenderer.sprite = m_simplified;
            }
            else
            {
                // no operation, this should never happen
            }
        }
    }
}
