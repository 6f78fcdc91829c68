/*
 * Holds two protocol buffer messages for the update service frontend: Environment describes one
 * local Q-Line environment through eleven numbered fields, and EnvironmentsResponse holds a
 * repeated list of Environment messages. Both read and write the protobuf wire format through
 * Google.Protobuf. WriteTo and MergeFrom(CodedInputStream) hand off to the buffer-based
 * InternalWriteTo and InternalMergeFrom, and CalculateSize must add up exactly what
 * InternalWriteTo emits. A field holding its default value is skipped when writing, sizing,
 * hashing and merging, so those default checks recur in every method and have to change together.
 * Unrecognised tags are kept in _unknownFields and written back out, so they survive a read-write
 * round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TelnoRix.UpdateServiceFrontendProtocol {

  /// <summary>
  /// A representation of a Q-Line environment
  /// </summary>
  public sealed class Environment : pb::IMessage<Environment>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds an empty Environment for each message it reads; callers
    /// parse through Parser rather than building one themselves.
    /// </summary>
    private static readonly pb::MessageParser<Environment> _parser = new pb::MessageParser<Environment>(() => new Environment());
    /// <summary>
    /// Holds tags that InternalMergeFrom did not recognise. It stays null until the first such tag
    /// arrives, which is why every method that uses it checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Environment> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by position, taking the fourth message type declared in the file
      // descriptor. Reordering the messages in the schema moves this index.
      get { return global::TelnoRix.UpdateServiceFrontendProtocol.UpdateServiceFrontendProtocolReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Environment() {
    }

    /// <summary>
    /// Copy constructor behind Clone. Strings and ByteString are immutable and are shared as they
    /// are, while nested messages and the repeated list are cloned, so changing the copy never
    /// reaches into the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Environment(Environment other) : this() {
      environmentId_ = other.environmentId_;
      name_ = other.name_;
      onlineAccessCode_ = other.onlineAccessCode_;
      // A null sub-message stays null instead of becoming an empty instance, which keeps "absent"
      // distinct from "present but empty" in Equals and on the wire.
      workplace_ = other.workplace_ != null ? other.workplace_.Clone() : null;
      posType_ = other.posType_;
      // The issues list is readonly and cannot be assigned from outside, so its clone replaces the
      // field's empty initial list here, inside the constructor.
      issues_ = other.issues_.Clone();
      midetraEdition_ = other.midetraEdition_;
      databaseUuid_ = other.databaseUuid_;
      midetraBinPath_ = other.midetraBinPath_;
      midetraVersion_ = other.midetraVersion_ != null ? other.midetraVersion_.Clone() : null;
      license_ = other.license_ != null ? other.license_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Environment Clone() {
      // Deep copy by way of the copy constructor; the clone's nested messages are independent
      // objects.
      return new Environment(this);
    }

    /// <summary>Field number for the "environment_id" field.</summary>
    public const int EnvironmentIdFieldNumber = 1;
    /// <summary>
    /// Proto3 scalar with no presence tracking, so 0 cannot be told apart from "not set"; a value
    /// of 0 is never written to the wire.
    /// </summary>
    private long environmentId_;
    /// <summary>
    /// The environment's identifier
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long EnvironmentId {
      get { return environmentId_; }
      set {
        environmentId_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    /// <summary>
    /// Starts as the empty string rather than null. The setter refuses null, so Name.Length can be
    /// read anywhere without a null check.
    /// </summary>
    private string name_ = "";
    /// <summary>
    /// The human-readable name pf the environment
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; clear the field by assigning ""
        // instead.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "online_access_code" field.</summary>
    public const int OnlineAccessCodeFieldNumber = 3;
    private string onlineAccessCode_ = "";
    /// <summary>
    /// The environment's online access code (obfuscated) or an empty string
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string OnlineAccessCode {
      get { return onlineAccessCode_; }
      set {
        onlineAccessCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "workplace" field.</summary>
    public const int WorkplaceFieldNumber = 4;
    /// <summary>
    /// Nullable sub-message: null means the field is absent, and it is the only state that
    /// InternalWriteTo leaves out.
    /// </summary>
    private global::TelnoRix.UpdateServiceFrontendProtocol.WorkplaceDetails workplace_;
    /// <summary>
    /// Details about the workplace hosting the environment
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::TelnoRix.UpdateServiceFrontendProtocol.WorkplaceDetails Workplace {
      get { return workplace_; }
      set {
        workplace_ = value;
      }
    }

    /// <summary>Field number for the "pos_type" field.</summary>
    public const int PosTypeFieldNumber = 5;
    /// <summary>
    /// The initializer sets the default. Because MidetraMaster is the default, a value of
    /// MidetraMaster is never written, so a reader cannot tell it was sent on purpose.
    /// </summary>
    private global::TelnoRix.UpdateServiceFrontendProtocol.PosType posType_ = global::TelnoRix.UpdateServiceFrontendProtocol.PosType.MidetraMaster;
    /// <summary>
    /// The Point of Sale environment type for the environment
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::TelnoRix.UpdateServiceFrontendProtocol.PosType PosType {
      get { return posType_; }
      set {
        posType_ = value;
      }
    }

    /// <summary>Field number for the "issues" field.</summary>
    public const int IssuesFieldNumber = 6;
    /// <summary>
    /// Codec for the repeated enum. Its tag 50 is field 6 with wire type 2, so entries are written
    /// packed into one length-delimited block; each enum goes through its int value both ways.
    /// </summary>
    private static readonly pb::FieldCodec<global::TelnoRix.UpdateServiceFrontendProtocol.LocalEnvironmentIssue> _repeated_issues_codec
        = pb::FieldCodec.ForEnum(50, x => (int) x, x => (global::TelnoRix.UpdateServiceFrontendProtocol.LocalEnvironmentIssue) x);
    /// <summary>
    /// Readonly, with only a getter exposed: callers change the list's contents, never the list
    /// itself.
    /// </summary>
    private readonly pbc::RepeatedField<global::TelnoRix.UpdateServiceFrontendProtocol.LocalEnvironmentIssue> issues_ = new pbc::RepeatedField<global::TelnoRix.UpdateServiceFrontendProtocol.LocalEnvironmentIssue>();
    /// <summary>
    /// Potential issues in the local environment that make it unsuitable for the update service
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::TelnoRix.UpdateServiceFrontendProtocol.LocalEnvironmentIssue> Issues {
      get { return issues_; }
    }

    /// <summary>Field number for the "midetra_edition" field.</summary>
    public const int MidetraEditionFieldNumber = 7;
    /// <summary>
    /// As with PosType, Standard is the initializer default and is left out of the wire form.
    /// </summary>
    private global::TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition midetraEdition_ = global::TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition.Standard;
    /// <summary>
    /// The Q-Line software edition of the environment
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition MidetraEdition {
      get { return midetraEdition_; }
      set {
        midetraEdition_ = value;
      }
    }

    /// <summary>Field number for the "database_uuid" field.</summary>
    public const int DatabaseUuidFieldNumber = 8;
    /// <summary>
    /// Starts as ByteString.Empty and the setter refuses null; an empty value doubles as the "not
    /// known" case that the field's own comment allows for.
    /// </summary>
    private pb::ByteString databaseUuid_ = pb::ByteString.Empty;
    /// <summary>
    /// The Q-Line database install identifier of the environment. May be
    /// empty if the local environment is unsuitable for the update service.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pb::ByteString DatabaseUuid {
      get { return databaseUuid_; }
      set {
        // Accepts any length; nothing here checks that the bytes form a UUID of a particular size.
        databaseUuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "midetra_bin_path" field.</summary>
    public const int MidetraBinPathFieldNumber = 9;
    private string midetraBinPath_ = "";
    /// <summary>
    /// The path to the Q-Line software installation (the bin directory). May
    /// be empty if the local environment is unsuitable for the update service.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MidetraBinPath {
      get { return midetraBinPath_; }
      set {
        midetraBinPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "midetra_version" field.</summary>
    public const int MidetraVersionFieldNumber = 10;
    /// <summary>
    /// Absent stays null, so callers have to null-check MidetraVersion before reading it, unlike
    /// the string and bytes fields.
    /// </summary>
    private global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber midetraVersion_;
    /// <summary>
    /// The Q-Line software version number. May
    /// be missing if the local environment is unsuitable for the update service.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber MidetraVersion {
      get { return midetraVersion_; }
      set {
        midetraVersion_ = value;
      }
    }

    /// <summary>Field number for the "license" field.</summary>
    public const int LicenseFieldNumber = 11;
    /// <summary>
    /// Same null-means-absent rule as MidetraVersion and Workplace.
    /// </summary>
    private global::TelnoRix.UpdateServiceFrontendProtocol.LicenseDetails license_;
    /// <summary>
    /// The Q-Line software license. May
    /// be missing if the local environment is unsuitable for the update service.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::TelnoRix.UpdateServiceFrontendProtocol.LicenseDetails License {
      get { return license_; }
      set {
        license_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A non-Environment argument turns into null through "as", and the typed overload then
      // returns false.
      return Equals(other as Environment);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Environment other) {
      // A null argument is never equal, even though this instance may hold only defaults.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares field by field, returning false at the first difference. This Equals depends on
      // values, so an Environment used as a dictionary key must not be changed afterwards.
      if (EnvironmentId != other.EnvironmentId) return false;
      if (Name != other.Name) return false;
      if (OnlineAccessCode != other.OnlineAccessCode) return false;
      // object.Equals treats two nulls as equal and a null against an empty message as unequal,
      // which matches how presence is written.
      if (!object.Equals(Workplace, other.Workplace)) return false;
      if (PosType != other.PosType) return false;
      // RepeatedField equality compares element by element in order, so the same issues in a
      // different order are not equal.
      if(!issues_.Equals(other.issues_)) return false;
      if (MidetraEdition != other.MidetraEdition) return false;
      // ByteString's operator compares contents, not references.
      if (DatabaseUuid != other.DatabaseUuid) return false;
      if (MidetraBinPath != other.MidetraBinPath) return false;
      if (!object.Equals(MidetraVersion, other.MidetraVersion)) return false;
      if (!object.Equals(License, other.License)) return false;
      // Unknown fields take part in equality, so two messages with identical known fields still
      // differ if one carries extra unrecognised data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each field that is not at its default. Equal
      // messages skip the same fields, so they hash alike. XOR is order-free, so different field
      // combinations can collide.
      int hash = 1;
      if (EnvironmentId != 0L) hash ^= EnvironmentId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (OnlineAccessCode.Length != 0) hash ^= OnlineAccessCode.GetHashCode();
      if (workplace_ != null) hash ^= Workplace.GetHashCode();
      // Leaving out the default enum keeps the hash the same whether the default came from the
      // initializer or was assigned explicitly.
      if (PosType != global::TelnoRix.UpdateServiceFrontendProtocol.PosType.MidetraMaster) hash ^= PosType.GetHashCode();
      // Always mixed in, even when empty: an empty list adds the same value for every message, so
      // consistency holds.
      hash ^= issues_.GetHashCode();
      if (MidetraEdition != global::TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition.Standard) hash ^= MidetraEdition.GetHashCode();
      if (DatabaseUuid.Length != 0) hash ^= DatabaseUuid.GetHashCode();
      if (MidetraBinPath.Length != 0) hash ^= MidetraBinPath.GetHashCode();
      if (midetraVersion_ != null) hash ^= MidetraVersion.GetHashCode();
      if (license_ != null) hash ^= License.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON for debugging and logging, not for a wire or storage format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to InternalWriteTo through the buffer interface, so the field order below is the
      // only writing logic.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields go out in ascending field number, and each one goes out only when it differs from
      // its default. The tag byte is the field number shifted left three bits plus the wire type:
      // 8 is field 1 as a varint.
      if (EnvironmentId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(EnvironmentId);
      }
      if (Name.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited): 2 times 8 plus 2 gives 18.
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (OnlineAccessCode.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(OnlineAccessCode);
      }
      if (workplace_ != null) {
        output.WriteRawTag(34);
        // WriteMessage writes the nested message's length before its bytes, so the sub-message's
        // CalculateSize has to be right as well.
        output.WriteMessage(Workplace);
      }
      if (PosType != global::TelnoRix.UpdateServiceFrontendProtocol.PosType.MidetraMaster) {
        output.WriteRawTag(40);
        // Enums are written as their int value in a varint under tag 40 (field 5, wire type 0).
        output.WriteEnum((int) PosType);
      }
      // Writes nothing for an empty list; otherwise one tag 50 header, the packed length and every
      // entry.
      issues_.WriteTo(ref output, _repeated_issues_codec);
      if (MidetraEdition != global::TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition.Standard) {
        output.WriteRawTag(56);
        output.WriteEnum((int) MidetraEdition);
      }
      if (DatabaseUuid.Length != 0) {
        output.WriteRawTag(66);
        output.WriteBytes(DatabaseUuid);
      }
      if (MidetraBinPath.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(MidetraBinPath);
      }
      // Tag 82 is field 10 length-delimited: 10 times 8 plus 2. The field numbers up to 11 all fit
      // into a single tag byte.
      if (midetraVersion_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(MidetraVersion);
      }
      if (license_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(License);
      }
      // Unknown fields are written last, after every known field.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must add up exactly what InternalWriteTo emits. Each "1 +" counts the single tag byte,
      // which holds because every field number here is below 16; a field numbered 16 or higher
      // would need a two-byte tag.
      int size = 0;
      if (EnvironmentId != 0L) {
        // An int64 varint takes 1 to 10 bytes; a negative id always takes the full 10.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EnvironmentId);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (OnlineAccessCode.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OnlineAccessCode);
      }
      if (workplace_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Workplace);
      }
      if (PosType != global::TelnoRix.UpdateServiceFrontendProtocol.PosType.MidetraMaster) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) PosType);
      }
      // Counts the packed block's tag, its length prefix and every entry, or 0 for an empty list.
      size += issues_.CalculateSize(_repeated_issues_codec);
      if (MidetraEdition != global::TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition.Standard) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) MidetraEdition);
      }
      if (DatabaseUuid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(DatabaseUuid);
      }
      if (MidetraBinPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MidetraBinPath);
      }
      if (midetraVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MidetraVersion);
      }
      if (license_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(License);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Environment other) {
      // Merging from null does nothing, and no exception is thrown.
      if (other == null) {
        return;
      }
      // Scalars are copied only when the source holds a non-default value, so a merge can never
      // reset a field to 0, "" or a default enum.
      if (other.EnvironmentId != 0L) {
        EnvironmentId = other.EnvironmentId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.OnlineAccessCode.Length != 0) {
        OnlineAccessCode = other.OnlineAccessCode;
      }
      // Sub-messages merge field by field rather than being replaced. A missing target is created
      // first so that MergeFrom has an instance to fill.
      if (other.workplace_ != null) {
        if (workplace_ == null) {
          Workplace = new global::TelnoRix.UpdateServiceFrontendProtocol.WorkplaceDetails();
        }
        // The nested merge follows the same rules, so a default in the source's Workplace leaves
        // the target's value as it is.
        Workplace.MergeFrom(other.Workplace);
      }
      if (other.PosType != global::TelnoRix.UpdateServiceFrontendProtocol.PosType.MidetraMaster) {
        PosType = other.PosType;
      }
      // Repeated entries are appended, not replaced: merging a message with itself doubles the
      // issues list, for example from [A] to [A, A].
      issues_.Add(other.issues_);
      if (other.MidetraEdition != global::TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition.Standard) {
        MidetraEdition = other.MidetraEdition;
      }
      if (other.DatabaseUuid.Length != 0) {
        DatabaseUuid = other.DatabaseUuid;
      }
      if (other.MidetraBinPath.Length != 0) {
        MidetraBinPath = other.MidetraBinPath;
      }
      if (other.midetraVersion_ != null) {
        if (midetraVersion_ == null) {
          MidetraVersion = new global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber();
        }
        MidetraVersion.MergeFrom(other.MidetraVersion);
      }
      if (other.license_ != null) {
        if (license_ == null) {
          License = new global::TelnoRix.UpdateServiceFrontendProtocol.LicenseDetails();
        }
        License.MergeFrom(other.License);
      }
      // Combines both unknown sets, and the result may stay null when neither side had any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges into the current contents rather than resetting them first, so reading into a used
      // instance applies the append and overwrite rules above.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the current
      // nested message's length limit.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag not listed, including a known field number with an unexpected wire type, is
          // kept as an unknown field rather than rejected.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // A later occurrence of the same scalar tag overwrites an earlier one, so the last
            // value in the stream wins.
            EnvironmentId = input.ReadInt64();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 26: {
            OnlineAccessCode = input.ReadString();
            break;
          }
          case 34: {
            // A repeated occurrence of tag 34 merges into the existing Workplace rather than
            // replacing it, which follows the protobuf rule for sub-messages that appear more than
            // once.
            if (workplace_ == null) {
              Workplace = new global::TelnoRix.UpdateServiceFrontendProtocol.WorkplaceDetails();
            }
            input.ReadMessage(Workplace);
            break;
          }
          case 40: {
            // Casts the raw int without checking it, so a number that is not a named PosType
            // member is kept as it is and written back out unchanged.
            PosType = (global::TelnoRix.UpdateServiceFrontendProtocol.PosType) input.ReadEnum();
            break;
          }
          // Accepts both encodings of field 6: 50 is the packed, length-delimited form and 48 a
          // single varint entry, so either kind of writer can be read.
          case 50:
          case 48: {
            issues_.AddEntriesFrom(ref input, _repeated_issues_codec);
            break;
          }
          case 56: {
            MidetraEdition = (global::TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition) input.ReadEnum();
            break;
          }
          case 66: {
            // Replaces any earlier bytes; unlike the sub-messages, bytes fields are not merged.
            DatabaseUuid = input.ReadBytes();
            break;
          }
          case 74: {
            MidetraBinPath = input.ReadString();
            break;
          }
          case 82: {
            if (midetraVersion_ == null) {
              MidetraVersion = new global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber();
            }
            input.ReadMessage(MidetraVersion);
            break;
          }
          case 90: {
            if (license_ == null) {
              License = new global::TelnoRix.UpdateServiceFrontendProtocol.LicenseDetails();
            }
            input.ReadMessage(License);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A description of the local environments on this machine
  /// </summary>
  public sealed class EnvironmentsResponse : pb::IMessage<EnvironmentsResponse>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Parser that reads a full list of environments from one message.
    /// </summary>
    private static readonly pb::MessageParser<EnvironmentsResponse> _parser = new pb::MessageParser<EnvironmentsResponse>(() => new EnvironmentsResponse());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<EnvironmentsResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Fifth message type in the file descriptor; this position depends on the schema's
      // declaration order, just as with Environment.
      get { return global::TelnoRix.UpdateServiceFrontendProtocol.UpdateServiceFrontendProtocolReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnvironmentsResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnvironmentsResponse(EnvironmentsResponse other) : this() {
      // Clones the list, which deep-copies each Environment in it because they are messages.
      environments_ = other.environments_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnvironmentsResponse Clone() {
      return new EnvironmentsResponse(this);
    }

    /// <summary>Field number for the "environments" field.</summary>
    public const int EnvironmentsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 length-delimited. Each Environment goes out as its own tag, length and
    /// body, and is read back through Environment.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::TelnoRix.UpdateServiceFrontendProtocol.Environment> _repeated_environments_codec
        = pb::FieldCodec.ForMessage(10, global::TelnoRix.UpdateServiceFrontendProtocol.Environment.Parser);
    /// <summary>
    /// Readonly list exposed only through its getter; it is empty by default and never null.
    /// </summary>
    private readonly pbc::RepeatedField<global::TelnoRix.UpdateServiceFrontendProtocol.Environment> environments_ = new pbc::RepeatedField<global::TelnoRix.UpdateServiceFrontendProtocol.Environment>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::TelnoRix.UpdateServiceFrontendProtocol.Environment> Environments {
      get { return environments_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as EnvironmentsResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(EnvironmentsResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equal only when both lists hold equal environments in the same order.
      if(!environments_.Equals(other.environments_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The list's hash is always mixed in, since an empty list is still a list.
      hash ^= environments_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each environment is written as its own tag 10 record, and an empty list writes nothing.
      environments_.WriteTo(ref output, _repeated_environments_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Sums, for each environment, the tag byte, its length prefix and its body size, so every
      // Environment's CalculateSize feeds in here.
      size += environments_.CalculateSize(_repeated_environments_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(EnvironmentsResponse other) {
      if (other == null) {
        return;
      }
      // Appends the other response's environments after the existing ones; nothing is merged by
      // EnvironmentId, so the same environment can show up twice.
      environments_.Add(other.environments_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      // Same read loop as Environment's: it stops at tag 0 and keeps unrecognised tags.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Each tag 10 record parses one Environment and appends it, so the order on the wire is
          // preserved.
          case 10: {
            environments_.AddEntriesFrom(ref input, _repeated_environments_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
