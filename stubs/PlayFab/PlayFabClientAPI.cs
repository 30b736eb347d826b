// Stand-in for the PlayFab client API's receipt validation (ValidateGooglePlayPurchase,
// ValidateIOSReceipt). A billing service: it refuses every receipt (error callback) unless a test
// sets acceptsReceipts; the answer comes at once. Each request is remembered in requests.
// Test hook and memory are cleared on Engine.Resetting; nothing else sets acceptsReceipts.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        public static bool acceptsReceipts;
        public static readonly List<PlayFabRequestCommon> requests = new List<PlayFabRequestCommon>();

        static PlayFabClientAPI()
        {
            Engine.Resetting += () =>
            {
                acceptsReceipts = false;
                requests.Clear();
            };
        }

        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            requests.Add(request);
            if (acceptsReceipts)
            {
                resultCallback(new ValidateGooglePlayPurchaseResult());
            }
            else
            {
                errorCallback(new PlayFabError { ErrorMessage = "Receipt not valid" });
            }
        }

        public static void ValidateIOSReceipt(ValidateIOSReceiptRequest request, Action<ValidateIOSReceiptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            requests.Add(request);
            if (acceptsReceipts)
            {
                resultCallback(new ValidateIOSReceiptResult());
            }
            else
            {
                errorCallback(new PlayFabError { ErrorMessage = "Receipt not valid" });
            }
        }
    }
}
