using UnityEngine;

/// <summary>
/// Shows the next or the previous sprite of Sprites on Background, wrapping round at either end.
/// </summary>
public class BackgroundSwitcher : MonoBehaviour
{
    public SpriteRenderer Background;
    public Sprite[] Sprites;
    int current = 0;

    public void Switch(Iterators iterator)
    {
        current = (current + (iterator == Iterators.NEXT ? 1 : -1) + Sprites.Length) % Sprites.Length;
        Background.sprite = Sprites[current];
    }
}
