using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Root of the static config table read from Protos/DataSources.bytes.
/// </summary>
[ProtoContract]
public class DataSources
{
    [ProtoMember(1)]
    public List<FireworkData> m_FireworkData = new List<FireworkData>();
}
