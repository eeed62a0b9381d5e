using UnityEngine;

public class SoundTriggerCollider : MonoBehaviour {

    void OnTriggerEnter(Collider newCollider)
    {
        // Entering enables every AudioSource under the object's AudioParent, and leaving disables
        // them, so sounds only play inside this zone.
        GameAudio tag = (GameAudio)newCollider.GetComponent(typeof(GameAudio));
        
        if (tag != null)
        {
            GameObject emitters = tag.AudioParent;

            Component[] soundEmitters = emitters.GetComponentsInChildren(typeof(AudioSource));

            foreach (Component emitter in soundEmitters)
            {
                (emitter as AudioSource).enabled = true;
            }
        }
        ParticleEmitter Particletag = (ParticleEmitter)newCollider.GetComponent(typeof(ParticleEmitter));

        if (Particletag != null)
        {
            // While an emitter is inside the zone, its collider is made a trigger so it doesn't
            // block; on exit it becomes solid again.
            newCollider.isTrigger = true;
            Particletag.emit = true;
        }
    }
    void OnTriggerExit(Collider newCollider)
    {
        GameAudio tag = (GameAudio)newCollider.GetComponent(typeof(GameAudio));

        if (tag != null)
        {
            GameObject emitters = tag.AudioParent;

            Component[] soundEmitters = emitters.GetComponentsInChildren(typeof(AudioSource));

            foreach (Component emitter in soundEmitters)
            {
                (emitter as AudioSource).enabled = false;
            }
        }
        ParticleEmitter Particletag = (ParticleEmitter)newCollider.GetComponent(typeof(ParticleEmitter));

        if (Particletag != null)
        {
            newCollider.isTrigger = false;
            Particletag.emit = false;
        }

    }
}
