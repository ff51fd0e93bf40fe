/*
 * Derby car for VR play that builds a LookHandler around its Viewpoint after the base Awake, so
 * head rotation is applied relative to that viewpoint.
 */
using AlvoLor.VR;
using DerbyBase.Actors.Cars.Derby;
using UnityEngine;

namespace Derby.Actors.Cars
{
    public class VrDerbyCar : DerbyCar
    {
        public Transform Viewpoint;

        public LookHandler LookHandler { get; private set; }

        public VrDerbyCarVisuals VrDerbyCarVisuals
        {
            get { return GetComponent<VrDerbyCarVisuals>(); }
        }

        protected override void Awake()
        {
            base.Awake();
            LookHandler = new LookHandler(Viewpoint);
        }
    }
}
