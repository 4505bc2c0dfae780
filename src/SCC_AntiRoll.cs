/*
 * Applies anti-roll forces in FixedUpdate to the car's Rigidbody for each configured pair of
 * wheels. For each pair it measures how far each wheel's suspension is extended, as a fraction of
 * its travel. It then pushes the two sides in opposite directions along their up axes, in
 * proportion to the difference. Pairs missing either wheel are skipped.
 */
using System;
using UnityEngine;

    [AddComponentMenu("BoneCracker Games/Simple Car Controller/SCC Antiroll")]
    public class SCC_AntiRoll : MonoBehaviour
    {

        [Serializable]
        public class Wheels
        {
            public SCC_Wheel leftWheel;                 // Left wheel definition.
            public SCC_Wheel rightWheel;                // Right wheel definition.
            public float force = 1000f;                 // Strength of the anti-roll force.
        }
        Rigidbody rigid;

    /// <summary>
    /// Fetched on first use and cached in rigid.
    /// </summary>
    Rigidbody Rigid
    {
        get
        {
            if (rigid == null)
            {
                rigid = GetComponent<Rigidbody>();
            }
            return rigid;
        }
    }



        public Wheels[] wheels;
        private void FixedUpdate()
        {
            for (int i = 0; i < wheels.Length; i++)
            {

                if (wheels[i].leftWheel && wheels[i].rightWheel)
                {
                    WheelHit hit;

                    // A wheel that is off the ground counts as fully extended, with a value of 1.
                    float travelL = 1;
                    float travelR = 1;

                    bool groundedL = wheels[i].leftWheel.WheelCollider.GetGroundHit(out hit);

                    if (groundedL)
                    {
                        // This is the distance from the wheel transform down to the contact point,
                        // minus the radius, divided by suspensionDistance. With a radius of 0.5,
                        // suspension of 0.3 and the contact 0.65 below, the result is
                        // (0.65-0.5)/0.3 = 0.5.
                        travelL = (-wheels[i].leftWheel.transform.InverseTransformPoint(hit.point).y - wheels[i].leftWheel.WheelCollider.radius) / wheels[i].leftWheel.WheelCollider.suspensionDistance;
                    }

                    bool groundedR = wheels[i].rightWheel.WheelCollider.GetGroundHit(out hit);

                    if (groundedR)
                    {
                        travelR = (-wheels[i].rightWheel.transform.InverseTransformPoint(hit.point).y - wheels[i].rightWheel.WheelCollider.radius) / wheels[i].rightWheel.WheelCollider.suspensionDistance;
                    }

                    // With travelL 0.2, travelR 0.6 and force 1000, the result is -400, so the
                    // left side is pushed up by 400 and the right side down by 400.
                    float antiRollForce = (travelL - travelR) * wheels[i].force;

                    // Force is applied only at wheels that touch the ground.
                    if (groundedL)
                    {
                        Rigid.AddForceAtPosition(wheels[i].leftWheel.transform.up * -antiRollForce, wheels[i].leftWheel.transform.position);
                    }

                    if (groundedR)
                    {
                        Rigid.AddForceAtPosition(wheels[i].rightWheel.transform.up * antiRollForce, wheels[i].rightWheel.transform.position);
                    }
                }
            }
        }
    }
