/*
 * Plays a rim explosion particle at the position sent with each onRimExplode event. It uses the
 * event's texture, or defaultExplosionTex when none is given. One particle system is reused, so a
 * new explosion moves a running one.
 */
using UnityEngine;

public class BasketExplosion : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem explodeParticle;
    [SerializeField]
    private ParticleSystemRenderer particleRender;

    [SerializeField]
    private Texture defaultExplosionTex;

    // Use this for initialization
    void Start ()
    {
        // Subscribes in Start, so explosions raised before this object starts are not shown.
        EventManager.Instance.onRimExplode += OnRimExplode;
    }

    private void OnRimExplode(Vector3 _explodePos, Texture _tex) {
        if (_tex != null)
            particleRender.material.SetTexture("_MainTex", _tex);
        else
            particleRender.material.SetTexture("_MainTex", defaultExplosionTex);

        explodeParticle.transform.position = _explodePos;

        explodeParticle.gameObject.SetActive(true);
        explodeParticle.Play();
    }
}
