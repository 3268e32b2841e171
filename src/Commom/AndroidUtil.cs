using UnityEngine;
using PaySdk;

namespace Assets.Scripts.Commom
{
    /// <summary>
    /// The game's bridge to the phone's pay/ad SDK; its object is named "androidReceiverObj".
    /// </summary>
    public class AndroidUtil : MonoBehaviour
    {
        public const string ACTION_AD_WATCH = "AD_WATCH";
        /// <summary>
        /// In audit mode no ad is called.
        /// </summary>
        public static bool _isAudit;

        public static void callPay(string action, WatchingVedio listener)
        {
            PayService.Call(action, completed =>
            {
                if (completed)
                {
                    listener.onCompleted();
                }
                else
                {
                    listener.onNotCompleted();
                }
            });
        }
    }
}
