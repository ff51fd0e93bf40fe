/*
 * Runs UI coroutines on the manager instance and tracks them per owner GameObject, so all of one
 * owner's coroutines can be stopped together. Starting one adds it to the owner's list, which is
 * created on first use; stopping halts every listed coroutine and drops the entry.
 */
using System.Collections;
using System.Collections.Generic;
using AlvoLor.Core;
using UnityEngine;

namespace AlvoLor.UI
{
    public class UiManager : Manager<UiManager>
    {
        private readonly Dictionary<GameObject, List<Coroutine>> uiCoroutines = new Dictionary<GameObject, List<Coroutine>>();

        public static void StartUiCoroutine(IEnumerator routine, GameObject owner)
        {
            List<Coroutine> coroutines;
            if (!Instance.uiCoroutines.TryGetValue(owner, out coroutines))
            {
                coroutines = new List<Coroutine>();
                Instance.uiCoroutines[owner] = coroutines;
            }
            // The coroutine is started on the manager, not the owner, so deactivating the owner
            // does not halt it.
            coroutines.Add(Instance.StartCoroutine(routine));
        }

        public static void StopUiCoroutines(GameObject owner)
        {
            List<Coroutine> coroutines;
            if (Instance.uiCoroutines.TryGetValue(owner, out coroutines))
            {
                coroutines.ForEach(Instance.StopCoroutine);
                Instance.uiCoroutines.Remove(owner);
            }
        }
    }
}
