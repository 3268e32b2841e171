// Stand-in for the phone's pay/ad SDK, which cannot be had here: it shows no ad and takes no
// payment. It answers "not completed" unless a test's own call sets Completes.
using UnityEngine;

namespace PaySdk
{
    public static class PayService
    {
        public static bool Completes;

        public static void Call(string action, System.Action<bool> answer)
        {
            Debug.Log("[Pay SDK] " + action + (Completes ? ": completed" : ": not completed"));
            answer(Completes);
        }
    }
}
