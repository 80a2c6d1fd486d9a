// Stand-in for two protobuf-net internals that src/ProtoBuf/ProtoTypes.cs names and the
// protobuf-net 3.4.40 package hides: TypeModel.CallbackType and Serializers.IProtoSerializer.
// Compiled into the Game assembly (see DESIGN.md). This local TypeModel is internal and only
// wins the name inside Game (CS0436); the package's own TypeModel still does the serialising.
namespace ProtoBuf.Meta
{
    internal abstract class TypeModel
    {
        internal enum CallbackType { }
    }
}

namespace ProtoBuf.Serializers
{
    internal interface IProtoSerializer
    {
    }
}
