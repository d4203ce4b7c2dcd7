/*
 * Tints a fighter's model to show damage or death, recoloring when the flag is raised and
 * restoring white when it clears.
 */
using UnityEngine;

public class EnemyFighter : MonoBehaviour
{
    private readonly Color damageColor = new Color(2.0f, 0.5f, 0.5f, 1.0f);
    private readonly Color deathColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    public GameObject effect;
    private Color ctmp;
    /// <summary>
    /// Shared by onDeath and onDamage, so a tint is applied only when the flag goes from false to
    /// true in either method, and white is restored only when it goes back to false. A damage call
    /// while the death flag is set changes no color.
    /// </summary>
    private bool dflag = false;
    
    private static void setColor(GameObject gO, Color col)
    {
        if (gO.renderer != null && gO.renderer.material != null) {
            gO.renderer.material.color = col;
        }
        for (int i = 0, end = gO.transform.GetChildCount() ; i < end; ++i) {
            Transform obj = gO.transform.GetChild(i);
            if (obj.gameObject != null) {
                Util.setColor(obj.gameObject, col);
            }
        }
    }
    public void onDeath(bool flag)
    {
        if (!dflag && flag) {
            Util.setColor(this.gameObject, deathColor);
        }
        if (dflag && !flag) {
            Util.setColor(this.gameObject, Color.white);
        }
        dflag = flag;
    }
    public void onDamage(bool flag)
    {
        if (!dflag && flag) {
            Util.setColor(this.gameObject, damageColor);
        }
        if (dflag && !flag) {
            Util.setColor(this.gameObject, Color.white);
        }
        dflag = flag;
    }
}
