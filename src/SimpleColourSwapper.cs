/*
 * Tints this object with the serialized simplified colour when the current simple_art group's
 * scheme is ON, and leaves its colour unchanged when the scheme is OFF. Awake caches the renderer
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


// For swapping the colour for a simplified colour
public class SimpleColourSwapper : BaseBehaviour
{
    [SerializeField]
    private Color m_simplified;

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
                m_image.color = m_simplified;
            }
            else if (m_spriteRenderer != null)
            {
                m_spriteRenderer.color = m_simplified;
            }
            else
            {
                // no operation, this should never happen
            }
        }
    }
}
