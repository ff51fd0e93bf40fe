/*
 * Turns driving requests (a steer angle, a point to steer at, a target speed) into the owning
 * controller's inputs: MoveX for steering, MoveY for throttle and Speed for nitro. It follows the
 * controller's possessed pawn through OnPossessPawn and stores it as a DerbyCar, or null when the
 * pawn is of another type. Methods that read Car or carTransform need a car to be possessed.
 */
using DerbyBase.Actors.Cars.Derby;
using AlvoLor.Input;
using AlvoLor.World.Actors.Pawns.Vehicles.Cars;
using AlvoLor.World.Controlling;
using UnityEngine;
using DerbyBase.VFX;
using AlvoLor.Tools;

namespace Derby.VR
{
    public class CarController
    {
        public Controller Controller { get; private set; }

        protected ControllerInput ControllerInput;

        private Transform carTransform;
        private DerbyCar car;
        public DerbyCar Car { get { return car; } }

        public CarController(Controller owner)
        {
            Controller = owner;
            Controller.OnPossessPawn += OnPossess;
            ControllerInput = Controller.ControllerInput;

            if(Controller.Pawn != null)
            {
                SetCar(Controller.Pawn as DerbyCar);
            }
        }

        private void OnPossess(AlvoLor.World.Actors.Pawns.Pawn newPawn, AlvoLor.World.Actors.Pawns.Pawn oldPawn)
        {
            SetCar(newPawn as DerbyCar);
        }

        private void SetCar(DerbyCar newCar)
        {
            car = newCar;
            carTransform = (newCar != null) ? newCar.Transform : null;
        }

        public void SetSteerAngle(float angle)
        {
            // Steering is normalised by the car's maximum: with MaxSteerAngle 30, an angle of 15
            // gives input 0.5 and 45 is clamped to 1.
            SetSteerInput(Mathf.Clamp(angle / Car.MaxSteerAngle, -1, 1));
        }

        public void SetSteerInput(float steerInput)
        {
            ControllerInput.MoveX.Value = steerInput;
        }

        public void SteerTowards(Vector3 position)
        {
            // http://answers.unity3d.com/questions/1068508/i-need-a-vector3-that-aims-towards-a-specific-poin.html
            Vector3 direction = carTransform.InverseTransformDirection(position - carTransform.position);
            // The yaw of a rotation looking along the car-local direction is the target's bearing;
            // SignAngle is applied to that 0 to 360 Euler yaw before it is used as the steer
            // angle.
            Quaternion q = Quaternion.LookRotation(direction);
            float angle = AngleTools.SignAngle(q.eulerAngles.y);
            SetSteerAngle(angle);
        }

        public void SetAcceleration(float acceleration)
        {
            ControllerInput.MoveY.Value = Mathf.Clamp(acceleration, -1, 1);
        }

        public void SetBrake(float brake)
        {
            // Braking is throttle against the current motion: at +40 km/h a brake of 1 gives
            // acceleration -1. Mathf.Sign returns 1 for zero, so a stopped car braking pushes
            // backwards.
            float sign = -Mathf.Sign(Car.SignedSpeedKmh);
            SetAcceleration(Mathf.Clamp(sign * brake, -1, 1));
        }

        public void SetNitroEnabled(bool nitroEnabled)
        {
            ControllerInput.Speed = nitroEnabled;
        }

        /// <summary>
        /// Chooses between coasting, braking and driving. Within the deadzone it releases the
        /// throttle; if the target is in the other direction, or the car is more than 10 km/h too
        /// fast, it brakes. Otherwise it drives toward the target's sign. Example: target 80 at 85
        /// km/h gives a difference of 5, which is not below the deadzone, and a delta of -5, so the
        /// car throttles forward without nitro.
        /// </summary>
        public void MoveTowardsSpeed(float speedKmh, bool allowNitro, float deadzoneKmh = 5.0f)
        {
            // Nitro is cleared first so that each early return leaves it off.
            SetNitroEnabled(false);
            if(Mathf.Abs(speedKmh - Car.SignedSpeedKmh) < deadzoneKmh)
            {
                SetAcceleration(0);
                return;
            }

            // If we need to go in the opposite direction, brake.
            if(Mathf.Abs(Mathf.Sign(Car.SignedSpeedKmh) - Mathf.Sign(speedKmh)) > 0.001f)
            {
                SetBrake(1);
                return;
            }

            float speedSign = Mathf.Sign(speedKmh);
            float directedSpeedDelta = Mathf.Abs(speedKmh) - Car.AbsSpeedKmh; // Positive if we're going too slow.

            // If we're going much too fast, brake.
            if(directedSpeedDelta < 0 && Mathf.Abs(directedSpeedDelta) > 10)
            {
                SetBrake(1);
                return;
            }
            
            SetAcceleration(speedSign);
            SetNitroEnabled((directedSpeedDelta >= 0 && allowNitro));
        }
    }
}
