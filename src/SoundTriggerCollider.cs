/*
 * Turns audio and particles on for objects inside this trigger and off again when they leave. On
 * enter, an object with GameAudio has the AudioSources under its AudioParent enabled, and an
 * object with a ParticleEmitter becomes a trigger and starts emitting. Exit reverses both.
 */
using UnityEngine;

public class SoundTriggerCollider : MonoBehaviour {

    void OnTriggerEnter(Collider newCollider)
    {
        GameAudio gameAudio = (GameAudio)newCollider.GetComponent(typeof(GameAudio));
        
        if (gameAudio != null)
        {
            GameObject emitters = gameAudio.AudioParent;

            // This overload skips inactive objects, so AudioSources on inactive children are not
            // toggled.
            Component[] soundEmitters = emitters.GetComponentsInChildren(typeof(AudioSource));

            foreach (Component emitter in soundEmitters)
            {
                (emitter as AudioSource).enabled = true;
            }
        }
        // This check runs independently of the GameAudio one, so an object carrying both
        // components gets both treatments.
        ParticleEmitter particles = (ParticleEmitter)newCollider.GetComponent(typeof(ParticleEmitter));

        if (particles != null)
        {
            newCollider.isTrigger = true;
            particles.emit = true;
        }
    }
    void OnTriggerExit(Collider newCollider)
    {
        GameAudio gameAudio = (GameAudio)newCollider.GetComponent(typeof(GameAudio));

        if (gameAudio != null)
        {
            GameObject emitters = gameAudio.AudioParent;

            Component[] soundEmitters = emitters.GetComponentsInChildren(typeof(AudioSource));

            foreach (Component emitter in soundEmitters)
            {
                (emitter as AudioSource).enabled = false;
            }
        }
        ParticleEmitter particles = (ParticleEmitter)newCollider.GetComponent(typeof(ParticleEmitter));

        if (particles != null)
        {
            newCollider.isTrigger = false;
            particles.emit = false;
        }

    }
}
