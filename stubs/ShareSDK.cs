// Stand-in for the ShareSDK plug-in (cn.sharesdk.unity3d): sharing an image succeeds when the image
// file exists; the Facebook client counts as installed.
using System;
using System.Collections.Generic;
using System.IO;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        Facebook,
    }

    public enum ResponseState
    {
        Success,
        Fail,
    }

    public class ShareSDKManager
    {
        public static ShareSDKManager Instance { get; } = new ShareSDKManager();

        public List<PlatformType> installedClients = new List<PlatformType> { PlatformType.Facebook };

        public bool IsClientValid(PlatformType platform)
        {
            return installedClients.Contains(platform);
        }

        public void ShareImage(string title, string text, string imagePath, Action<ResponseState> callback)
        {
            var state = File.Exists(imagePath) ? ResponseState.Success : ResponseState.Fail;
            Console.WriteLine("Share " + imagePath + ": " + state);
            callback(state);
        }
    }
}
