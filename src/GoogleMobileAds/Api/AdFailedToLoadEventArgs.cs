/*
 * Carries one settable Message string as event data for handlers.
 */
using UnityEngine;
using System;
namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs() { }

        public string Message { get; set; }
    }

}
