/*
 * Lets a player drive by looking. Each LateUpdate measures the yaw of the head relative to the
 * car's viewpoint and turns it into a steer angle, a target speed and a nitro choice for a
 * CarController. Looking roughly ahead drives forward, slower the further the gaze turns; looking
 * back beyond ReverseAngle reverses. The possessed pawn is tracked as a VrDerbyCar, and nothing
 * happens while no such car is possessed or controller input is off.
 */
using AlvoLor.World.Controlling;
using UnityEngine;
using AlvoLor.Diagnostics.Logging;
using AlvoLor.Tools;

namespace Derby.VR
{
    [RequireComponent(typeof(Controller))]
    public class GazeDrivingAssistant : MonoBehaviour
    {
        public float PreferedSpeedKmh = 80.0f;
        public float PreferedReverseSpeedKmh = 50.0f;
        /// <summary>
        /// TurnLimits are look angles in degrees and TurnSpeedLimits the matching speeds in km/h:
        /// up to 15 degrees the preferred speed is used, and from 15 to 80 degrees the target falls
        /// from 70 to 20.
        /// </summary>
        public Vector2 TurnLimits = new Vector2(15, 80.0f);
        public Vector2 TurnSpeedLimits = new Vector2(70.0f, 20.0f);
        public bool SmoothSteering = true;
        public float SmoothSteeringMaxAngle = 50.0f;
        public float SteerDeadzone = 3.0f;
        public float ReverseSteerDeadzone = 5.0f;
        public float ReverseAngle = 125.0f;

        public bool UseNitro = true;
        public float NitroUsageLimitKmh = 60.0f;
        public float NitroUsageAngleLimit = 15.0f;

        public bool EnableDebugging;

        public Controller Controller { get; private set; }
        public CarController CarController { get; private set; }
        public global::Derby.Actors.Cars.VrDerbyCar Car { get; private set; }
        
        protected void Awake()
        {
            Controller = GetComponent<Controller>();
            Controller.OnPossessPawn += OnPossessPawn;
            CarController = new CarController(Controller);
            // Called once by hand so that a pawn possessed before this component woke is picked
            // up.
            OnPossessPawn(Controller.Pawn, null);
        }

        private void OnPossessPawn(AlvoLor.World.Actors.Pawns.Pawn newPawn, AlvoLor.World.Actors.Pawns.Pawn oldPawn)
        {
            Car = newPawn as global::Derby.Actors.Cars.VrDerbyCar;
        }

        protected void LateUpdate()
        {
            if(Car == null || !Controller.InputEnabled)
                return;

            Quaternion headRotation = Car.LookHandler.Rotation;
            Quaternion viewpointRotation = Car.Viewpoint.rotation;

            // Head rotation expressed in the viewpoint's frame; its yaw is the look angle relative
            // to the car's forward view.
            Quaternion deltaRotation = Quaternion.Inverse(viewpointRotation) * headRotation;

            float angle = AngleTools.SignAngle(deltaRotation.eulerAngles.y);
            float absAngle = Mathf.Abs(angle);

            bool isReverse = absAngle >= ReverseAngle;

            float steerAngle;
            float targetSpeedKmh;

            float reverseAngleCenter = isReverse ? 180.0f : 0;
            // The deadzone is measured around straight ahead, or around straight behind when
            // reversing: with SteerDeadzone 3, a look of 178 degrees in reverse is 2 from centre
            // and gives no steering.
            bool isSteerDeadZone = Mathf.Abs(reverseAngleCenter - absAngle) < SteerDeadzone;

            bool useNitro = false;

            if(!isReverse)
            {
                if(absAngle > TurnLimits.x)
                {
                    // Example with the defaults: at 47.5 degrees the hint is 0.5, so the target
                    // speed is 45 km/h.
                    float lerpHint = Mathf.InverseLerp(TurnLimits.x, TurnLimits.y, absAngle);
                    targetSpeedKmh = Mathf.Lerp(TurnSpeedLimits.x, TurnSpeedLimits.y, lerpHint);
                }
                else
                {
                    targetSpeedKmh = PreferedSpeedKmh;
                }

                if(isSteerDeadZone)
                {
                    steerAngle = 0.0f;
                }
                else if(SmoothSteering)
                {
                    float sign = Mathf.Sign(angle);
                    // Steering rises linearly from the deadzone edge to SmoothSteeringMaxAngle and
                    // then saturates; with the defaults, a 26.5 degree look gives half of
                    // MaxSteerAngle.
                    float factor = sign * Mathf.InverseLerp(SteerDeadzone, SmoothSteeringMaxAngle, absAngle);
                    steerAngle = factor * Car.MaxSteerAngle;
                }
                else
                {
                    steerAngle = angle;
                }

                // Nitro is requested only when looking nearly ahead and moving between 2 km/h and
                // NitroUsageLimitKmh; MoveTowardsSpeed still withholds it when the car is faster
                // than the target.
                useNitro = absAngle < NitroUsageAngleLimit && Car.AbsSpeedKmh < NitroUsageLimitKmh && Car.AbsSpeedKmh > 2.0f;
            }
            else
            {
                targetSpeedKmh = -PreferedReverseSpeedKmh;

                if(isSteerDeadZone)
                {
                    steerAngle = 0.0f;
                }
                else
                {
                    float sign = Mathf.Sign(angle);
                    // InverseLerp from 180 to ReverseAngle gives no steering when looking straight
                    // back and full steering at the reverse threshold: with 125, a look of 152.5
                    // degrees gives half.
                    float factor = sign * Mathf.InverseLerp(180.0f, ReverseAngle, absAngle);
                    steerAngle = factor * Car.MaxSteerAngle;
                }
            }

            CarController.SetSteerAngle(steerAngle);
            CarController.MoveTowardsSpeed(targetSpeedKmh, useNitro);

            if(EnableDebugging)
            {
                Debug.LogFormat("Steer angle: {0:0.0}\tTarget speed: {1:0} kmh\tUse nitro: {2}", steerAngle, targetSpeedKmh, useNitro);
            }
        }
    }
}
