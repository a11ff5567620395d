/*
 * Scales a jet exhaust's particle lifetime and an engine glow colour with one turbine engine's
 * thrust. Initialize caches the engine, stops the particles, records their start lifetime and sets
 * the glow to the off colour; Play and Stop toggle engineOn, which gates the per-frame work in
 * Update.
 */
using UnityEngine;

public class ParticleJetFlame : SystemEffects {
    public int engineNumber;
    public float maxThrust;
    public float bias;
    public GameObject engineGlow;
    public Color engineOffColor;
    public Color engineGlowColor;

    private bool engineOn;
    
    private ParticleSystem jetParticleSystem;
    private TurbineEngine engine;
    private float initialStartLifetime;
    private Material engineGlowMaterial;

    public override void Initialize() {
        engine = (TurbineEngine) aircraft.propulsion.GetEngine (engineNumber);
        jetParticleSystem = GetComponent<ParticleSystem>();
        jetParticleSystem.Stop(true);
        initialStartLifetime = jetParticleSystem.startLifetime;
        engineGlowMaterial = engineGlow.renderer.material;
        engineGlowMaterial.SetColor ("_Color", engineOffColor);
    }

    public void Play () {
        engineOn = true;
        particleSystem.Play(true);
    }

    private void Update () {
        if(engineOn) {
            // With maxThrust 20000, bias 0.2 and 10000 lbs, emission is 0.7, so lifetime becomes
            // 0.7 times the recorded value.
            float emission = engine.ThrustLbs / maxThrust + bias;
            jetParticleSystem.startLifetime = initialStartLifetime * emission;
            // The blend factor equals 1 minus thrust/maxThrust, giving full glow at maxThrust and
            // the off colour at zero thrust; the 0.7 case above gives 0.5.
            Color color = Color.Lerp (engineGlowColor, engineOffColor, (1.0f + bias - emission));
            engineGlowMaterial.SetColor ("_Color", color);
        }
    }

    public void Stop () {
        engineOn = false;
        jetParticleSystem.Stop (true);
        engineGlowMaterial.SetColor ("_Color", engineOffColor);
    }
}
