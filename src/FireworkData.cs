/*
 * Protobuf-serializable firework record with field tags 1 to 3; GetData builds a new instance from
 * a DataRow, and Clone copies every field into a new object.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class FireworkData
{
	[ProtoMember(1)]
 	public int Id;	
	[ProtoMember(2)]
 	public int Type;	
	[ProtoMember(3)]
 	public string PrefabImg;	

	public FireworkData() {}

	public FireworkData GetData (DataRow r)
	{
		FireworkData data = new FireworkData();
		
		// Fields are pulled from the row as Id, Type, then PrefabImg.
		data.Id = r.Pull(data.Id);
		data.Type = r.Pull(data.Type);
		data.PrefabImg = r.Pull();
		return data;
	}

	public FireworkData Clone ()
	{
		return new FireworkData{
			Id = this.Id,
			Type = this.Type,
			PrefabImg = this.PrefabImg,
		};
	}
}
