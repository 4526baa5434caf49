/// <summary>
/// 跟随场景物体的界面所在场景（决定用哪个相机换算屏幕位置）
/// </summary>
public enum AttachmentUIType
{
    MAIN_SCENE,
    FAMILY_DOMAIN,
}
