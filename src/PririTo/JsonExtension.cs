using LitJson;
using UnityEngine;

namespace PririTo
{
    public static class JsonExtension
    {
        /// <summary>
        /// LitJson already reads and writes float, long and enums (as numbers). Vector3 (in
        /// PlayerInfo and Item) it would write through its static members and properties without
        /// end, so it is written as {"x","y","z"}; reading fills those fields by name.
        /// </summary>
        public static void RegisterImporters()
        {
            JsonMapper.RegisterExporter<Vector3>((v, writer) =>
            {
                writer.WriteObjectStart();
                writer.WritePropertyName("x");
                writer.Write(v.x);
                writer.WritePropertyName("y");
                writer.Write(v.y);
                writer.WritePropertyName("z");
                writer.Write(v.z);
                writer.WriteObjectEnd();
            });
        }
    }
}
