/*
 * A MonoBehaviour with no members; it adds nothing to the object it sits on.
 */
using UnityEngine;

namespace AlvoLor.Networking.StateSyncing
{
    public class StateSynchronizer : MonoBehaviour
    {
    }
}
