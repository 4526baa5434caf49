/*
 * Lazily creates one GalrinexSDK on the first GetInterface read and returns that same instance,
 * typed as ISDKInterface, on every later read.
 */
using UnityEngine;
using Common.Utils;
using Common.Base;
using System.Timers;

public class SDKFactory
{
    static ISDKInterface mSdk = null;

    static SDKFactory()
    {

    }

    public static ISDKInterface GetInterface
    {
        get
        {
            ISDKInterface ret = null;

            if (mSdk == null)
            {
                ret = mSdk = new GalrinexSDK();
                
            }
            return mSdk;
        }
    }
}
