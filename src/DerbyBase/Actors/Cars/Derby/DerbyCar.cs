/*
 * A pawn carrying derby car data: an Id that is matched against the saved car selection, a
 * steering limit, and a signed speed in km/h whose magnitude AbsSpeedKmh returns. The component
 * properties call GetComponent on every access.
 */
using AlvoLor.World.Actors.Pawns;
using AlvoLor.World.Actors.Pawns.Vehicles.Cars.Default.Components;
using UnityEngine;
using UnityEngine.Networking;

namespace DerbyBase.Actors.Cars.Derby
{
    public class DerbyCar : Pawn
    {
        public string Id;
        public float MaxSteerAngle = 35;

        public float SignedSpeedKmh { get; set; }

        public float AbsSpeedKmh
        {
            get { return Mathf.Abs(SignedSpeedKmh); }
        }

        public NetworkIdentity NetworkIdentity
        {
            get { return GetComponent<NetworkIdentity>(); }
        }

        public CarAudio CarAudio
        {
            get { return GetComponent<CarAudio>(); }
        }
    }
}
