/*
 * Drives a wheeled vehicle toward targetPos at targetSpeed through WheelColliders. Each physics
 * step, while isMove is set, GoAhead picks motor torque from a speed band around targetSpeed and
 * drives and brakes the front or rear wheels depending on isBack. TurnTarget then steers every
 * wheel toward the target, with the angle growing as the square of the heading error. When isMove
 * is cleared, the wheels are braked and steering eases back to centre instead. All torque and
 * angle changes go through Lerp, so the response builds up over several steps.
 */
using UnityEngine;

//車両用ですー。
[RequireComponent(typeof(Rigidbody))]
public class Car : Common
{
    //MYクラス
    public WheelCollider[] frontWheels;
    public WheelCollider[] rearWheels;
    public float maxSpeed = 150f;//速度の限界値
    public float maxPower = 10f;//トルクの限界値
    [Range(0f, 60f)]
    public float maxSteerAngle = 5f;
    [Range(0f, 1f)]
    public float responseSteer = 0.5f;//ハンドルの応答性
    [Range(0f, 1f)]
    public float responsePower = 0.5f;//モーターの応答性
    public float targetSpeed = 100f;//目標速度
    public Vector3 targetPos = Vector3.zero;//目標地点
    [HideInInspector]
    public bool isMove = true;
    [HideInInspector]
    public bool isBack = false;//バック機能をつけたい時に有効
    void Start()
    {
        // Puts the centre of mass at the body's origin, replacing the one Unity derives from the
        // colliders.
        GetComponent<Rigidbody>().centerOfMass = Vector3.zero;//重心位置設定

    }
    void FixedUpdate()
    {
        if ((!EventSceneMode && (gameObject.layer != EventLayerID)) || (EventSceneMode && (gameObject.layer == EventLayerID)))
        {
            if (isMove)
            {
                GoAhead();
                TurnTarget();
            }
            else//停車
            {
               // Brake torque closes 5% of its gap to 100 each step. Steering closes 20% of its
               // gap to centre each step.
               for (int i = 0; i < frontWheels.Length; i++)
               {
                    frontWheels[i].brakeTorque = Mathf.Lerp(frontWheels[i].brakeTorque, 100, 0.05f);
               }
                for (int i = 0; i < rearWheels.Length; i++)
                {
                    rearWheels[i].brakeTorque = Mathf.Lerp(rearWheels[i].brakeTorque, 100, 0.05f);
                }
                for (int i = 0; i < frontWheels.Length; i++)
                {
                    frontWheels[i].steerAngle = Mathf.Lerp(frontWheels[i].steerAngle, 0, 0.2f);
                }
                for (int i = 0; i < rearWheels.Length; i++)
                {
                    rearWheels[i].steerAngle = Mathf.Lerp(-rearWheels[i].steerAngle, 0, 0.2f);
                }
            }
        }
    }
    void GoAhead()
    { 
        // This lowers targetSpeed itself, so the clamp stays in place even if maxSpeed is raised
        // later.
        if (maxSpeed < targetSpeed) { targetSpeed = maxSpeed; }
        float power = 0;
        // A ±2 dead band keeps power from flipping every step. With targetSpeed 100 and FieldScale
        // 1, scaled speed below 98 gives full power and above 102 gives half reverse torque. In
        // between, power is 0 and the motors ease off.
        if (GetComponent<Rigidbody>().velocity.magnitude * MPStoKPH < (targetSpeed - 2f) * FieldScale)
        {
            power = maxPower;
        }
        else if (GetComponent<Rigidbody>().velocity.magnitude * MPStoKPH > (targetSpeed + 2f) * FieldScale)
        {
            power = - maxPower * 0.5f;
        }
        
        // Forward mode drives only the front wheels and lets the rear motors wind down to zero.
        if (!isBack)
        {
            for (int i = 0; i < frontWheels.Length; i++)
            {
                // At standstill the normalized velocity is zero and the dot product is 0, which
                // counts as not reversing, so no brake is applied. Brake torque eases toward the
                // body's mass.
                if (Vector3.Dot(GetComponent<Rigidbody>().velocity.normalized, transform.forward.normalized) < 0)//前方と逆行時ブレーキ
                {
                    frontWheels[i].brakeTorque = Mathf.Lerp(frontWheels[i].brakeTorque, GetComponent<Rigidbody>().mass, 0.2f);
                    frontWheels[i].motorTorque = Mathf.Lerp(frontWheels[i].motorTorque, 0, responsePower);
                }
                else
                {
                    frontWheels[i].brakeTorque = 0;
                    frontWheels[i].motorTorque = Mathf.Lerp(frontWheels[i].motorTorque, power, responsePower * 0.5f);
                }
            }
            for (int i = 0; i < rearWheels.Length; i++)
            {
                rearWheels[i].motorTorque = Mathf.Lerp(rearWheels[i].motorTorque, 0, responsePower * 0.5f);
                if (Vector3.Dot(GetComponent<Rigidbody>().velocity.normalized, transform.forward.normalized) < 0)//前方と逆行時ブレーキ
                {
                    rearWheels[i].brakeTorque = Mathf.Lerp(rearWheels[i].brakeTorque, GetComponent<Rigidbody>().mass, 0.2f);
                }
                else
                {
                    rearWheels[i].brakeTorque = 0;
                }
            }
        }
        else  //bachの場合
        {
            // Reverse mode drives only the rear wheels with -power and brakes while the car still
            // rolls forward.
            for (int i = 0; i < frontWheels.Length; i++)
            {
                frontWheels[i].motorTorque = Mathf.Lerp(frontWheels[i].motorTorque, 0, responsePower);
                if (Vector3.Dot(GetComponent<Rigidbody>().velocity.normalized, transform.forward.normalized) > 0)//前方と逆行時ブレーキ
                {
                    frontWheels[i].brakeTorque = Mathf.Lerp(frontWheels[i].brakeTorque, GetComponent<Rigidbody>().mass, 0.2f);
                }
                else
                {
                    frontWheels[i].brakeTorque = 0;
                }
            }
            for (int i = 0; i < rearWheels.Length; i++)
            {
                if (Vector3.Dot(GetComponent<Rigidbody>().velocity.normalized, transform.forward.normalized) > 0)//前方と逆行時ブレーキ
                {
                    rearWheels[i].brakeTorque = Mathf.Lerp(rearWheels[i].brakeTorque, GetComponent<Rigidbody>().mass, 0.2f);
                    rearWheels[i].motorTorque = Mathf.Lerp(rearWheels[i].motorTorque, 0, responsePower);
                }
                else
                {
                    rearWheels[i].brakeTorque = 0;
                    rearWheels[i].motorTorque = Mathf.Lerp(rearWheels[i].motorTorque, -power, responsePower * 0.5f);
                }
            }
        }
    }
    void TurnTarget()
    {
        // The target is taken into local space and flattened so that height differences do not
        // affect steering.
        Vector3 diff = transform.InverseTransformPoint(targetPos);//モデル(actual)ローカル基準のVector3を求める
        diff.y = 0f;
        float turnAngle = 0f;//舵角
        if (isBack)
        {
            // When reversing, the error is measured from the rear, so a target straight behind
            // gives 0.
            turnAngle = Vector3.Angle(diff, -Vector3.forward);
            Debug.DrawLine(transform.position, targetPos);
            if (diff.x > 0f)
            {
                // Steering grows with the square of the error. 20° gives 400 × 0.005 = 2°, while
                // 40° gives 8°, which is clipped to maxSteerAngle (5 by default). The sign follows
                // diff.x, which is positive for targets on the right.
                turnAngle = Mathf.Clamp(turnAngle * turnAngle * 0.005f, 0f, maxSteerAngle);
            }
            else
            {
                turnAngle = -Mathf.Clamp(turnAngle * turnAngle * 0.005f, 0f, maxSteerAngle);
            }

            for (int i = 0; i < frontWheels.Length; i++)
            {
                frontWheels[i].steerAngle = Mathf.Lerp(frontWheels[i].steerAngle, turnAngle, responseSteer * 0.5f);
            }

            for (int i = 0; i < rearWheels.Length; i++)
            {
                rearWheels[i].steerAngle = Mathf.Lerp(rearWheels[i].steerAngle, turnAngle, responseSteer * 0.5f);
            }
        }
        else
        {
            turnAngle = Vector3.Angle(diff, Vector3.forward);
            if (diff.x > 0f)
            {
                turnAngle = Mathf.Clamp(turnAngle * turnAngle * 0.005f, 0f, maxSteerAngle);
            }
            else
            {
                turnAngle = -Mathf.Clamp(turnAngle * turnAngle * 0.005f, 0f, maxSteerAngle);
            }

            // Front and rear wheels receive the same angle, eased by half of responseSteer each
            // step.
            for (int i = 0; i < frontWheels.Length; i++)
            {
                frontWheels[i].steerAngle = Mathf.Lerp(frontWheels[i].steerAngle, turnAngle, responseSteer*0.5f);
            }

            for (int i = 0; i < rearWheels.Length; i++)
            {
                rearWheels[i].steerAngle = Mathf.Lerp(rearWheels[i].steerAngle, turnAngle, responseSteer*0.5f);
            }
        }
    }

}
