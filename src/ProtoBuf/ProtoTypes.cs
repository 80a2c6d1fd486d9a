/*
 * Shared protobuf types spread across three namespaces: encoding and prefix choices, extension
 * storage contracts, implicit-field modes, time span units, event handler delegates, and internal
 * serializer interfaces for instance creation and callbacks.
 */
using System.IO;

namespace ProtoBuf
{
	public enum DataFormat
	{
		Default,
		ZigZag,
		TwosComplement,
		FixedSize,
		Group,
	}

	public interface IExtensible
	{
		IExtension GetExtensionObject(bool createIfMissing);
	}

	public interface IExtension
	{
		/// <summary>
		/// The Begin and End methods come in pairs, and each End method takes back a stream; commit
		/// is passed only to EndAppend.
		/// </summary>
		Stream BeginAppend();
		void EndAppend(Stream stream, bool commit);
		Stream BeginQuery();
		void EndQuery(Stream stream);
		int GetLength();
	}

	public enum ImplicitFields
	{
		None = 0,
		AllPublic = 1,
		AllFields = 2,
	}

	/// <summary>
	/// The values are explicit, so each member keeps its number even if the members are reordered.
	/// </summary>
	public enum PrefixStyle
	{
		None = 0,
		Base128 = 1,
		Fixed32 = 2,
		Fixed32BigEndian = 3,
	}

	/// <summary>
	/// Days through Ticks run from 0 to 5, while MinMax stands apart at 15.
	/// </summary>
	internal enum TimeSpanScale
	{
		Days = 0,
		Hours = 1,
		Minutes = 2,
		Seconds = 3,
		Milliseconds = 4,
		Ticks = 5,
		MinMax = 15,
	}
}

namespace ProtoBuf.Meta
{
	public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
	public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}

namespace ProtoBuf.Serializers
{
	internal interface IProtoTypeSerializer : IProtoSerializer
	{
		bool HasCallbacks(ProtoBuf.Meta.TypeModel.CallbackType callbackType);
		bool CanCreateInstance();
		object CreateInstance(ProtoReader source);
		void Callback(object value, ProtoBuf.Meta.TypeModel.CallbackType callbackType, SerializationContext context);
	}

	internal interface ISerializerProxy
	{
		IProtoSerializer Serializer { get; }
	}
}
