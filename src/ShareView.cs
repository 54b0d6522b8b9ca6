/*
 * Share window that captures the main camera on show, stamps the logo onto the capture, displays
 * it and saves it as Screenshot.png in persistent data. Share sends the saved file through
 * ShareSDK. On success it adds a 3 gem reward and dispatches OnShare. The captured texture is
 * destroyed on close.
 */
using Dorrimex.Analysis;
using System;
using UnityEngine;
using UnityEngine.UI;
using cn.sharesdk.unity3d;

public class ShareView : UIWindow
{
    public RawImage rawImage;

    public Texture2D logoTexture;

    Texture2D cur_tex;

    [Inject]
    RewardComponent rewardComponent { get; set; }
    public override void OnShow()
    {
        base.OnShow();
        CaptureScreenshot();

        AnalysisManager.Instance.Event("Share", "State", "Ready");
        AudioManager.PlayClip(AudioManager.Clip.拍照分享);
    }

    public override void OnClose()
    {
        base.OnClose();
        // A texture created at runtime is not released with the window, so the capture is
        // destroyed here.
        if (cur_tex)
        {
            Destroy(cur_tex);
            cur_tex = null;
        }
    }

    public void CaptureScreenshot()
    {
        cur_tex = ScreenCaptureUtil.CaptureCamera(Camera.main, Camera.main.pixelRect);  //截图  
        // Offsets the logo so its right edge lines up with the capture's right edge, at y 0.
        ScreenCaptureUtil.TextureCombin(cur_tex, logoTexture, cur_tex.width - logoTexture.width, 0);
        rawImage.texture = cur_tex;
        ScreenCaptureUtil.SaveTexture(cur_tex, Application.persistentDataPath, "Screenshot.png");
    }

    public void Share()
    {

        if (!cur_tex)
            return;

        // Must match the folder and file name that CaptureScreenshot writes.
        string path = Application.persistentDataPath + "/Screenshot.png";
        AnalysisManager.Instance.Event("Share", "State", "Show");
        ShareSDKManager.Instance.ShareImage("title", "conent", path, (ResponseState state) =>
        {
            AnalysisManager.Instance.Event("Share", "State", state.ToString());
            // The window closes on every response state, so on success the reward is added after
            // closing.
            Close();
            if (state == ResponseState.Success)
            {
                rewardComponent.AddReward(new RewardData(RewardSource.Share)
                {
                    type = RewardType.Dimond,
                    value = 3
                });
                Dispatch(ShareEvent.OnShare);
            }
        });
    }

    string GetCurTime()
    {
        return DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() +
        DateTime.Now.Day.ToString() +
        DateTime.Now.Hour.ToString() +
        DateTime.Now.Minute.ToString() +
        DateTime.Now.Second.ToString();
    }
}
