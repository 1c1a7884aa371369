#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Cool.Share.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2F_BurstSkill")]
    public class C2F_BurstSkill : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Read-only and created up front, so deserialisation appends into it and it is never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<C2F_ChangeSkill> _burstSkills = new global::System.Collections.Generic.List<C2F_ChangeSkill>();
        [global::ProtoBuf.ProtoMember(1, Name = @"burstSkills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<C2F_ChangeSkill> burstSkills
        {
            get { return _burstSkills; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// IExtensible keeps fields this class does not declare, so unknown tags survive a read and
        /// a write.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
