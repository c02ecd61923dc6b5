// Stand-in for the one protobuf-net internal type the project names (outside code): only its existence,
// public here because it lives in another assembly than its user.
namespace ProtoBuf.Serializers
{
    public interface IProtoSerializer
    {
    }
}
