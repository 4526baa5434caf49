using System.IO;

/// <summary>
/// One message from the server: its id and its protobuf body.
/// </summary>
public class NetPackage
{
    public int dataId;
    public byte[] data;

    public NetPackage(int id, byte[] body)
    {
        dataId = id;
        data = body;
    }

    public T GetProtoData<T>()
    {
        using (MemoryStream stream = new MemoryStream(data))
            return ProtoBuf.Serializer.Deserialize<T>(stream);
    }
}
