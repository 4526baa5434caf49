/// <summary>
/// Two values: PublishRelease is 0 and the default, PublishDebug is 1.
/// </summary>
public enum EPublishType
{
    PublishRelease,
    PublishDebug
}
