/*
 * Declares the protobuf contract for where an item goes: inventory, equipment, medical or map,
 * encoded as 0 to 3.
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace Cool.Share.Protocol
{
    [ProtoContract(Name = @"PutItemToWhere")]
    public enum PutItemToWhere
    {
        [ProtoEnum(Name = @"Inventory", Value = 0)]
        Inventory = 0,
        [ProtoEnum(Name = @"Equipt", Value = 1)]
        Equipt = 1,
        [ProtoEnum(Name = @"Medical", Value = 2)]
        Medical = 2,
        [ProtoEnum(Name = @"Map", Value = 3)]
        Map = 3,
        // names the client uses
        INVENTORY = Inventory,
        /// <summary>
        /// Client aliases share their target's number, so they encode identically.
        /// </summary>
        Equipment = Equipt,
        EQIIPMENT = Equipt,
        Pit = Map,
    }
}
