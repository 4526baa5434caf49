/// <summary>
/// Two values with implicit numbers: CENTRE is 0 and BOTTOM is 1.
/// </summary>
public enum MessageAlertType
{
    CENTRE,
    BOTTOM
}
