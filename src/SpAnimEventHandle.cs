/*
 * Emits particles from the assigned emitter when ShowEffect is invoked.
 */
using UnityEngine;

public class SpAnimEventHandle : MonoBehaviour {
    public ParticleEmitter fx;
    
    private void ShowEffect() {
        fx.Emit();
    }
}
