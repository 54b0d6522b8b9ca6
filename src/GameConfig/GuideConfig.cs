/*
 * Config holding the guide view's object, reached through its BaseScriptConfig base.
 */
using UnityEngine;

public class GuideConfig : BaseScriptConfig<GuideConfig>
{
    public GameObject guideView;
}
