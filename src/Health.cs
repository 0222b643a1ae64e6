/*
 * Tracks hit points and takes 16 damage from each bullet collision, removing the bullet. It shows
 * one of sixteen health-bar frames, which becomes fully visible whenever the frame changes and
 * then fades over fadeTime seconds.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public SpriteRenderer healthBar;
    public Texture2D spritesheet;

    public float health = 100;
    public float maxHealth = 100;
    public float fadeTime = 2.0f;

    public float fade;
    public int sprite_i;
    private Color initColor;

    void Start()
    {
        initColor = healthBar.color;
    }

    void Update()
    {
        float deltaTime = Mathf.Min(0.1f, Time.deltaTime);

        float healthPct = Mathf.Max(0f, Mathf.Min(1f, health/maxHealth));
        int oldsprite_i = sprite_i;
        // Example: 50 of 100 health gives 0.5 * 15 = 7.5, which is frame 7. The first update at
        // full health moves the frame from 0 to 15, so the bar shows at start.
        sprite_i = Mathf.FloorToInt(healthPct * 15);

        if (sprite_i != oldsprite_i)
        {
            Sprite[] sprites = Resources.LoadAll<Sprite>(spritesheet.name);
            healthBar.sprite = sprites[sprite_i];
            fade = 1.0f;
        }

        Color color = healthBar.color;
        color.a = initColor.a*fade;
        healthBar.color = color;
        fade = Mathf.Max(0f, fade - deltaTime/fadeTime);
    }

    public void TakeDamage(float damage)
    {
        health -= damage;
    }

    void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "bullet")
        {
            TakeDamage(16);
            Destroy(c.gameObject); 
        }
    }
}
