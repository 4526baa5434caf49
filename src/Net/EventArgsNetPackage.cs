using System;

/// <summary>
/// What a message handler receives: the package that came from the server.
/// </summary>
public class EventArgsNetPackage : EventArgs
{
    public NetPackage package;

    public EventArgsNetPackage(NetPackage pack)
    {
        package = pack;
    }
}
