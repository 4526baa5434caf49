/*
 * Tells a formatter how to store a Vector3 as its x, y and z floats under those three names, and
 * how to build a new Vector3 back from them.
 */
using System.Runtime.Serialization;
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// 深拷贝（Util.DeepCopy）时 Vector3 的序列化方式
    /// </summary>
    public class Vector3SerializationSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            Vector3 v = (Vector3)obj;
            info.AddValue("x", v.x);
            info.AddValue("y", v.y);
            info.AddValue("z", v.z);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            // The passed obj is ignored and a new Vector3 is returned; the key names must match
            // the ones GetObjectData writes.
            return new Vector3(info.GetSingle("x"), info.GetSingle("y"), info.GetSingle("z"));
        }
    }
}
