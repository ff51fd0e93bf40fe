/*
 * Each frame sets this transform's world rotation from a LookHandler built in Awake, whose body is
 * the parent transform.
 */
using UnityEngine;

namespace AlvoLor.VR
{
    public class CameraLookController : MonoBehaviour
    {
        public LookHandler LookHandler { get; private set; }

        protected virtual void Awake()
        {
            LookHandler = new LookHandler(transform.parent);
        }

        protected virtual void Update()
        {
            transform.rotation = LookHandler.Rotation;
        }
    }
}
