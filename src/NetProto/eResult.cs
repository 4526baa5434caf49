namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"eResult")]
  public enum eResult
  {
    [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
    succeed = 0
  }
}
