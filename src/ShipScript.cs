/*
 * Drives a ship forward at a speed that eases toward its maximum, and plays a sinking sequence
 * once it is destroyed. Movement happens in FixedUpdate, and only when the event-scene mode
 * matches whether the object sits on the event layer. DestroyAction runs once and starts the
 * SinkAndTurn coroutine. That coroutine uses the start position saved in Start to hold the sink
 * splash at the original water height.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class ShipScript : SeaObject {
    public float speed;
    public float maxSpeed = 1f;
    public ParticleEmitter sideSplashL;
    public ParticleEmitter sideSplashR;
    public ParticleSystem surfaceSplash;
    public ParticleSystem sinkSplash;
    /// <summary>
    /// Captured in Start and read by SinkAndTurn, so the sink splash stays at this height while the
    /// hull goes down.
    /// </summary>
    private Vector3 initPos;

    void Start() {
        initPos = transform.position;
    }

    void FixedUpdate() {
        if (!Common.EventSceneMode && gameObject.layer != Common.EventLayerID ||
            Common.EventSceneMode && gameObject.layer == Common.EventLayerID) {
            // 前進モードの決定
            if (hp > 0.0f) {
                // Eases 2% of the gap per fixed step: from 0 with maxSpeed 1 it gives 0.02, then
                // 0.0396.
                speed = Mathf.Lerp(speed, maxSpeed, 0.02f);
            }
            else {
                speed = Mathf.Lerp(speed, 0.0f, 0.01f);
            }
            // Speed is a distance per fixed step in local space, not scaled by deltaTime.
            this.transform.Translate(Vector3.forward * speed, Space.Self);
        }
    }

    public override void DestroyAction() {
        // The flag makes repeat calls do nothing, so the effects, coroutines and timed Destroy
        // start only once.
        if (!_isDestroyed) {
            _isDestroyed = true;
            BroadcastMessage("DestroyAction", SendMessageOptions.DontRequireReceiver);
            if (Common.objectList) {
                Common.objectList.RemoveUnitList(this);
            }

            CoroutineManager.Start(SinkAndTurn());
            surfaceSplash.Stop();
            sideSplashL.emit = false;
            sideSplashR.emit = false;
            sinkSplash.Play();

            Destroy(radarIconInst);

            CoroutineManager.Start(EmitExplosion(transform.position, 15, 2, 0));
            CoroutineManager.Start(EmitFire(transform.position, transform, 20, 0, destroyTime));
            CoroutineManager.Start(EmitSmoke(transform.position, transform, 60, 0, destroyTime));
            // This final blast is timed FieldScale seconds before the object is removed by the
            // Destroy call below.
            CoroutineManager.Start(EmitExplosion(transform.position, 50, 2, destroyTime - FieldScale));
            Destroy(gameObject, destroyTime);
        }
    }

    public IEnumerator SinkAndTurn() {
        // Each axis gets a random tilt rate from RandLocal() - 0.5, with no yaw, so the hull rolls
        // and pitches as it sinks.
        var rot = new Vector3(RandLocal() - 0.5f, 0.0f, RandLocal() - 0.5f);
        var sinkTrans = sinkSplash.transform;
        while (true) {
            sinkTrans.position = new Vector3(sinkTrans.position.x, initPos.y, sinkTrans.position.z);
            this.transform.Rotate(rot * 0.05f);
            this.transform.Translate(Vector3.down * 0.0015f, Space.World);
            yield return new WaitForFixedUpdate();
            // A destroyed Unity object compares equal to null, which ends the loop after Destroy
            // removes the ship.
            if (this == null) yield break;
        }
    }

}
