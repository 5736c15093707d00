/*
 * The signature check: the app's signature as the platform reports it must be one of the
 * signatures of the game's own release keys, else the copy is not the game's and failCall runs.
 * It runs as a coroutine so the platform has a frame to come up before it is asked.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Obdatec
{
    public static class Signature
    {
        /// <summary>
        /// The signatures of the game's release keys, as the platform reports them. None is known
        /// here, so no signature passes until the release key's signature is entered.
        /// </summary>
        static readonly string[] gameSignatures = new string[0];

        public static IEnumerator CheckSignature(UnityAction successCall, UnityAction failCall)
        {
            yield return null;

            string appSignature = CoreManager.Instance.GetSignature();
            bool matches = false;
            if (!string.IsNullOrEmpty(appSignature))
            {
                foreach (string signature in gameSignatures)
                {
                    if (string.Equals(signature, appSignature, StringComparison.OrdinalIgnoreCase))
                    {
                        matches = true;
                        break;
                    }
                }
            }
            Debug.Log("Signature check: " + (matches ? "passed" : "failed"));

            if (matches)
            {
                if (successCall != null) successCall();
            }
            else
            {
                if (failCall != null) failCall();
            }
        }
    }
}
