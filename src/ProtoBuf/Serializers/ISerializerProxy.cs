/*
 * Lets an object hand out its IProtoSerializer through a read-only property.
 */
namespace ProtoBuf.Serializers
{
    interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
