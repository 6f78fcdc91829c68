/*
 * Defines three protocol buffer message types: a package-update record, the package description it
 * nests, and a four-part version message. The update record holds one package and two version
 * values, typed as VersionNumber rather than VersionResponse. Every type keeps its data in private
 * backing fields and keeps any unrecognised wire data in an unknown-field set, so that data
 * survives a read followed by a write. Stream I/O goes through IBufferMessage: WriteTo and
 * MergeFrom(CodedInputStream) hand off to the library, which calls back into InternalWriteTo and
 * InternalMergeFrom. CalculateSize has to agree byte for byte with what InternalWriteTo emits,
 * because the library writes that figure as the length prefix when a message is nested. Scalar
 * fields at their initial value are left off the wire, and MergeFrom copies only the fields that
 * the source has set.
 */
using pb = global::Google.Protobuf;

namespace TelnoRix.UpdateServiceFrontendProtocol
{
    /// <summary>
    /// Represents a software package and the available version of it.
    /// </summary>
    public sealed class AvailableSoftwarePackageUpdate : Google.Protobuf.IMessage<global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate>, Google.Protobuf.IMessage, global::System.IEquatable<global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate>, Google.Protobuf.IDeepCloneable<global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate>, Google.Protobuf.IBufferMessage
    {
        /// <summary>
        /// One parser instance is shared by all callers. Its factory builds a fresh empty message
        /// for each parse, so parsed results never share state with one another.
        /// </summary>
        private static readonly pb::MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate> _parser = new pb::MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate>(() => new global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate());
        /// <summary>
        /// Keeps the fields whose tags this type does not recognise, so they are written back out
        /// unchanged. It stays null until the first unknown tag is read or merged in, and null is
        /// handled by every method that touches it.
        /// </summary>
        private Google.Protobuf.UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static Google.Protobuf.MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate> Parser {
            get {
                return _parser;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get {
                // Finds the schema by position, index 13 in the reflection descriptor's message
                // list. The index is therefore tied to where this message sits in that list.
                return global::TelnoRix.UpdateServiceFrontendProtocol.UpdateServiceFrontendProtocolReflection.Descriptor.MessageTypes[13];
            }
        }

        /// <summary>
        /// Explicit interface implementation, so code holding only an IMessage reaches the same
        /// static descriptor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        global::Google.Protobuf.Reflection.MessageDescriptor pb::IMessage.Descriptor {
            get {
                return Descriptor;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AvailableSoftwarePackageUpdate() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AvailableSoftwarePackageUpdate(global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate other) : this() {
            // Deep copy: each nested message is cloned, so later edits to the copy cannot reach
            // the source. A null nested field, which means the field is unset, stays null.
            softwarePackage_ = other.softwarePackage_ != null ? other.softwarePackage_.Clone() : null;
            installedVersion_ = other.installedVersion_ != null ? other.installedVersion_.Clone() : null;
            availableVersion_ = other.availableVersion_ != null ? other.availableVersion_.Clone() : null;
            // The unknown-field set is cloned too, and a null set stays null.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate Clone() {
            // Clone goes through the copy constructor above, so the result shares no mutable
            // nested message with this instance.
            return new global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate(this);
        }

        /// <summary>Field number for the "softwarePackage" field.</summary>
        public const int SoftwarePackageFieldNumber = 1;
        /// <summary>
        /// Null means the package field is absent. An absent field is skipped by InternalWriteTo,
        /// CalculateSize and GetHashCode.
        /// </summary>
        private global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage softwarePackage_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage SoftwarePackage {
            get { return softwarePackage_; }
            set {
                // The setter accepts null, which clears the field. The value is stored as given,
                // so the caller's instance is now shared with this message and edits through
                // either reference show in both.
                softwarePackage_ = value;
            }
        }

        /// <summary>Field number for the "installedVersion" field.</summary>
        public const int InstalledVersionFieldNumber = 2;
        /// <summary>
        /// Follows the same null-means-absent rule as softwarePackage_. On the wire this is field
        /// 2, tag 18.
        /// </summary>
        private global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber installedVersion_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber InstalledVersion {
            get { return installedVersion_; }
            set {
                installedVersion_ = value;
            }
        }

        /// <summary>Field number for the "availableVersion" field.</summary>
        public const int AvailableVersionFieldNumber = 3;
        /// <summary>
        /// Field 3, tag 26. It is also null when absent.
        /// </summary>
        private global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber availableVersion_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber AvailableVersion {
            get { return availableVersion_; }
            set {
                availableVersion_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
            // The as cast yields null for a null argument or an object of another type, and the
            // typed overload then returns false.
            return Equals(other as global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // object.Equals treats two nulls as equal and one null as unequal. Otherwise it calls
            // the nested message's own Equals, so the comparison is by value all the way down.
            if (!object.Equals(SoftwarePackage, other.SoftwarePackage)) return false;
            if (!object.Equals(InstalledVersion, other.InstalledVersion)) return false;
            if (!object.Equals(AvailableVersion, other.AvailableVersion)) return false;
            // Unknown fields count as well: two messages with identical known fields but different
            // unrecognised data are unequal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            // Starts at 1 and XORs in the hash of each present field. Absent fields add nothing,
            // which matches Equals treating two nulls as equal.
            int hash = 1;
            if (softwarePackage_ != null) hash ^= SoftwarePackage.GetHashCode();
            if (installedVersion_ != null) hash ^= InstalledVersion.GetHashCode();
            if (availableVersion_ != null) hash ^= AvailableVersion.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
            // Renders the message as JSON text, meant for logs and debugging.
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            // The library's WriteRawMessage routes back into InternalWriteTo below through the
            // IBufferMessage interface.
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            if (softwarePackage_ != null) {
                // Tag 10 is (field 1 << 3) | wire type 2, which is length-delimited. WriteMessage
                // then writes the nested message's size, taken from its CalculateSize, followed by
                // its bytes.
                output.WriteRawTag(10);
                output.WriteMessage(SoftwarePackage);
            }
            if (installedVersion_ != null) {
                // Tag 18 is (2 << 3) | 2: field 2, length-delimited.
                output.WriteRawTag(18);
                output.WriteMessage(InstalledVersion);
            }
            if (availableVersion_ != null) {
                // Tag 26 is (3 << 3) | 2: field 3, length-delimited.
                output.WriteRawTag(26);
                output.WriteMessage(AvailableVersion);
            }
            if (_unknownFields != null) {
                // Unrecognised fields are written last, after all known fields, as they were read.
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
            // This total must match InternalWriteTo exactly. Each present nested field costs one
            // tag byte plus ComputeMessageSize, which already includes the length varint. A nested
            // message of 5 bytes therefore adds 1 + (1 + 5) = 7.
            int size = 0;
            if (softwarePackage_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(SoftwarePackage);
            }
            if (installedVersion_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(InstalledVersion);
            }
            if (availableVersion_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(AvailableVersion);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(global::TelnoRix.UpdateServiceFrontendProtocol.AvailableSoftwarePackageUpdate other) {
            // A null source does nothing rather than raise an error.
            if (other == null) {
                return;
            }
            if (other.softwarePackage_ != null) {
                // An absent target field is first replaced by an empty message, so the source has
                // something to merge into. A field that is already present is merged into, not
                // replaced.
                if (softwarePackage_ == null) {
                    SoftwarePackage = new global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage();
                }
                // The nested message's own MergeFrom copies only values the source has set. Values
                // in this message that the source leaves unset survive.
                SoftwarePackage.MergeFrom(other.SoftwarePackage);
            }
            if (other.installedVersion_ != null) {
                if (installedVersion_ == null) {
                    InstalledVersion = new global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber();
                }
                // Same pattern for the installed version: a target instance is created when
                // needed, then merged into.
                InstalledVersion.MergeFrom(other.InstalledVersion);
            }
            if (other.availableVersion_ != null) {
                if (availableVersion_ == null) {
                    AvailableVersion = new global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber();
                }
                AvailableVersion.MergeFrom(other.AvailableVersion);
            }
            // The two unknown-field sets are combined. The static helper copes with either side
            // being null.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            // Routes back into InternalMergeFrom through IBufferMessage. Parsed data is merged
            // into the current contents instead of replacing them.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or at the end of the current nested
            // message's length, and that ends the loop.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    default:
                        // Any tag not listed is stored rather than rejected, including a known
                        // field number that arrives with an unexpected wire type, because the
                        // switch matches the full tag.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10: {
                        // If field 1 appears more than once, later occurrences merge into the
                        // existing package instead of replacing it.
                        if (softwarePackage_ == null) {
                            SoftwarePackage = new global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage();
                        }
                        input.ReadMessage(SoftwarePackage);
                        break;
                    }
                    case 18: {
                        // Same merge-on-repeat rule for field 2, the installed version.
                        if (installedVersion_ == null) {
                            InstalledVersion = new global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber();
                        }
                        input.ReadMessage(InstalledVersion);
                        break;
                    }
                    case 26: {
                        // Same merge-on-repeat rule for field 3, the available version.
                        if (availableVersion_ == null) {
                            AvailableVersion = new global::TelnoRix.UpdateServiceFrontendProtocol.VersionNumber();
                        }
                        input.ReadMessage(AvailableVersion);
                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Represents a unit of software.
    /// </summary>
    public sealed class SoftwarePackage : Google.Protobuf.IMessage<global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage>, Google.Protobuf.IMessage, global::System.IEquatable<global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage>, Google.Protobuf.IDeepCloneable<global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage>, Google.Protobuf.IBufferMessage
    {
        /// <summary>
        /// The parser is shared in the same way as in the type above, with a fresh SoftwarePackage
        /// built for each parse.
        /// </summary>
        private static readonly pb::MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage> _parser = new pb::MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage>(() => new global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage());
        private Google.Protobuf.UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static Google.Protobuf.MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage> Parser {
            get {
                return _parser;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get {
                // Index 14 in the reflection descriptor's message list, directly after the update
                // record's 13.
                return global::TelnoRix.UpdateServiceFrontendProtocol.UpdateServiceFrontendProtocolReflection.Descriptor.MessageTypes[14];
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        global::Google.Protobuf.Reflection.MessageDescriptor pb::IMessage.Descriptor {
            get {
                return Descriptor;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SoftwarePackage() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SoftwarePackage(global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage other) : this() {
            // Strings are assigned directly because .NET strings are immutable. The int and enum
            // fields are values, so this already amounts to a full, independent copy.
            id_ = other.id_;
            name_ = other.name_;
            publisher_ = other.publisher_;
            description_ = other.description_;
            packageType_ = other.packageType_;
            productLine_ = other.productLine_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage Clone() {
            return new global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage(this);
        }

        /// <summary>Field number for the "id" field.</summary>
        public const int IdFieldNumber = 1;
        /// <summary>
        /// Zero is treated as unset: it is never written, hashed or taken from another message by
        /// MergeFrom.
        /// </summary>
        private int id_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Id {
            get { return id_; }
            set {
                id_ = value;
            }
        }

        /// <summary>Field number for the "name" field.</summary>
        public const int NameFieldNumber = 2;
        /// <summary>
        /// Starts as empty rather than null, so the Length checks elsewhere never meet null. The
        /// setter keeps that invariant.
        /// </summary>
        private string name_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Name {
            get { return name_; }
            set {
                // CheckNotNull throws ArgumentNullException on null, so assigning null fails. To
                // clear the field, assign an empty string instead.
                name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "publisher" field.</summary>
        public const int PublisherFieldNumber = 3;
        /// <summary>
        /// Same empty-not-null rule as name_. This is field 3 on the wire.
        /// </summary>
        private string publisher_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Publisher {
            get { return publisher_; }
            set {
                publisher_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "description" field.</summary>
        public const int DescriptionFieldNumber = 4;
        /// <summary>
        /// Same empty-not-null rule. This is field 4 on the wire, tag 34.
        /// </summary>
        private string description_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Description {
            get { return description_; }
            set {
                description_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "packageType" field.</summary>
        public const int PackageTypeFieldNumber = 5;
        /// <summary>
        /// Peltetra is this field's initial value and is treated as unset: a PackageType equal to
        /// it is not written, hashed or merged.
        /// </summary>
        private global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackageType packageType_ = global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackageType.Peltetra;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackageType PackageType {
            get { return packageType_; }
            set {
                packageType_ = value;
            }
        }

        /// <summary>Field number for the "productLine" field.</summary>
        public const int ProductLineFieldNumber = 6;
        /// <summary>
        /// Notspecified is the initial value here and plays the same unset role for the product
        /// line.
        /// </summary>
        private global::TelnoRix.UpdateServiceFrontendProtocol.SoftwareProductLine productLine_ = global::TelnoRix.UpdateServiceFrontendProtocol.SoftwareProductLine.Notspecified;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::TelnoRix.UpdateServiceFrontendProtocol.SoftwareProductLine ProductLine {
            get { return productLine_; }
            set {
                productLine_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
            return Equals(other as global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (Id != other.Id) return false;
            // C# string != compares contents ordinally, not references.
            if (Name != other.Name) return false;
            if (Publisher != other.Publisher) return false;
            if (Description != other.Description) return false;
            if (PackageType != other.PackageType) return false;
            if (ProductLine != other.ProductLine) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            int hash = 1;
            // Initial values are skipped, so a field at its initial value hashes the same as an
            // absent one. That matches the wire, where the two cannot be told apart.
            if (Id != 0) hash ^= Id.GetHashCode();
            if (Name.Length != 0) hash ^= Name.GetHashCode();
            if (Publisher.Length != 0) hash ^= Publisher.GetHashCode();
            if (Description.Length != 0) hash ^= Description.GetHashCode();
            if (PackageType != global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackageType.Peltetra) hash ^= PackageType.GetHashCode();
            if (ProductLine != global::TelnoRix.UpdateServiceFrontendProtocol.SoftwareProductLine.Notspecified) hash ^= ProductLine.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            if (Id != 0) {
                // Tag 8 is (1 << 3) | 0, a varint. WriteInt32 writes a negative Id as a
                // sign-extended varint of 10 bytes.
                output.WriteRawTag(8);
                output.WriteInt32(Id);
            }
            if (Name.Length != 0) {
                // Tag 18 is (2 << 3) | 2. The string goes out as a length varint followed by its
                // UTF-8 bytes.
                output.WriteRawTag(18);
                output.WriteString(Name);
            }
            if (Publisher.Length != 0) {
                // Tag 26 is field 3, length-delimited.
                output.WriteRawTag(26);
                output.WriteString(Publisher);
            }
            if (Description.Length != 0) {
                // Tag 34 is (4 << 3) | 2: field 4, length-delimited.
                output.WriteRawTag(34);
                output.WriteString(Description);
            }
            if (PackageType != global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackageType.Peltetra) {
                // Tag 40 is (5 << 3) | 0. The enum is written as its underlying int, so numeric
                // values with no named member also round-trip.
                output.WriteRawTag(40);
                output.WriteEnum((int) PackageType);
            }
            if (ProductLine != global::TelnoRix.UpdateServiceFrontendProtocol.SoftwareProductLine.Notspecified) {
                // Tag 48 is (6 << 3) | 0: field 6, a varint.
                output.WriteRawTag(48);
                output.WriteEnum((int) ProductLine);
            }
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
            // Worked example: Id = 5 and Name = "abc" give (1 + 1) + (1 + 1 + 3) = 7 bytes. The
            // string costs a tag byte, a length byte and three UTF-8 bytes.
            int size = 0;
            if (Id != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
            }
            if (Name.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
            }
            if (Publisher.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Publisher);
            }
            if (Description.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Description);
            }
            if (PackageType != global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackageType.Peltetra) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) PackageType);
            }
            if (ProductLine != global::TelnoRix.UpdateServiceFrontendProtocol.SoftwareProductLine.Notspecified) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ProductLine);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackage other) {
            // A null source does nothing.
            if (other == null) {
                return;
            }
            // Only values the source has set overwrite. A source Id of 0 cannot reset a nonzero Id
            // here, so clearing a field needs a direct assignment.
            if (other.Id != 0) {
                Id = other.Id;
            }
            // An empty source string is treated as unset and leaves this Name as it is. The same
            // holds for Publisher and Description below.
            if (other.Name.Length != 0) {
                Name = other.Name;
            }
            if (other.Publisher.Length != 0) {
                Publisher = other.Publisher;
            }
            if (other.Description.Length != 0) {
                Description = other.Description;
            }
            // A source enum at its initial value is likewise ignored, so merging cannot set
            // PackageType back to Peltetra.
            if (other.PackageType != global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackageType.Peltetra) {
                PackageType = other.PackageType;
            }
            if (other.ProductLine != global::TelnoRix.UpdateServiceFrontendProtocol.SoftwareProductLine.Notspecified) {
                ProductLine = other.ProductLine;
            }
            // The unknown-field sets are combined, and the helper copes with either side being
            // null.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            // Same hand-off as the first type: the library calls InternalMergeFrom on this
            // instance.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // The loop stops when ReadTag returns 0 at the end of the input or of the enclosing
            // length limit.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    default:
                        // Unlisted tags, and known field numbers carrying the wrong wire type, are
                        // kept in the unknown-field set.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 8: {
                        // A repeated scalar tag simply overwrites the earlier value, so the last
                        // one read wins.
                        Id = input.ReadInt32();
                        break;
                    }
                    case 18: {
                        // The string setter's null check cannot fire here, because ReadString
                        // returns a string. A repeated tag replaces the earlier text.
                        Name = input.ReadString();
                        break;
                    }
                    case 26: {
                        Publisher = input.ReadString();
                        break;
                    }
                    case 34: {
                        Description = input.ReadString();
                        break;
                    }
                    case 40: {
                        // The cast accepts any integer, so values with no named member are kept as
                        // they are rather than dropped.
                        PackageType = (global::TelnoRix.UpdateServiceFrontendProtocol.SoftwarePackageType) input.ReadEnum();
                        break;
                    }
                    case 48: {
                        ProductLine = (global::TelnoRix.UpdateServiceFrontendProtocol.SoftwareProductLine) input.ReadEnum();
                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Represents a version number.
    /// </summary>
    public sealed class VersionResponse : Google.Protobuf.IMessage<global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse>, Google.Protobuf.IMessage, global::System.IEquatable<global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse>, Google.Protobuf.IDeepCloneable<global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse>, Google.Protobuf.IBufferMessage
    {
        /// <summary>
        /// The parser is shared in the same way, with a new VersionResponse built for each parse.
        /// </summary>
        private static readonly pb::MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse> _parser = new pb::MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse>(() => new global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse());
        private Google.Protobuf.UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static Google.Protobuf.MessageParser<global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse> Parser {
            get {
                return _parser;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get {
                // Index 15 in the reflection descriptor's message list, following
                // SoftwarePackage's 14.
                return global::TelnoRix.UpdateServiceFrontendProtocol.UpdateServiceFrontendProtocolReflection.Descriptor.MessageTypes[15];
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        global::Google.Protobuf.Reflection.MessageDescriptor pb::IMessage.Descriptor {
            get {
                return Descriptor;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public VersionResponse() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public VersionResponse(global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse other) : this() {
            // All four parts are ints, so copying the fields directly gives an independent copy.
            major_ = other.major_;
            minor_ = other.minor_;
            revision_ = other.revision_;
            build_ = other.build_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse Clone() {
            return new global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse(this);
        }

        /// <summary>Field number for the "major" field.</summary>
        public const int MajorFieldNumber = 1;
        private int major_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Major {
            get { return major_; }
            set {
                major_ = value;
            }
        }

        /// <summary>Field number for the "minor" field.</summary>
        public const int MinorFieldNumber = 2;
        private int minor_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Minor {
            get { return minor_; }
            set {
                minor_ = value;
            }
        }

        /// <summary>Field number for the "revision" field.</summary>
        public const int RevisionFieldNumber = 3;
        private int revision_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Revision {
            get { return revision_; }
            set {
                revision_ = value;
            }
        }

        /// <summary>Field number for the "build" field.</summary>
        public const int BuildFieldNumber = 4;
        private int build_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Build {
            get { return build_; }
            set {
                build_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
            return Equals(other as global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (Major != other.Major) return false;
            if (Minor != other.Minor) return false;
            if (Revision != other.Revision) return false;
            if (Build != other.Build) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            int hash = 1;
            if (Major != 0) hash ^= Major.GetHashCode();
            if (Minor != 0) hash ^= Minor.GetHashCode();
            if (Revision != 0) hash ^= Revision.GetHashCode();
            if (Build != 0) hash ^= Build.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            if (Major != 0) {
                // Tags 8, 16, 24 and 32 are field numbers 1 to 4 shifted left by 3, with wire type
                // 0 (varint).
                output.WriteRawTag(8);
                output.WriteInt32(Major);
            }
            if (Minor != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(Minor);
            }
            if (Revision != 0) {
                output.WriteRawTag(24);
                output.WriteInt32(Revision);
            }
            if (Build != 0) {
                output.WriteRawTag(32);
                output.WriteInt32(Build);
            }
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
            // Example: Major = 1 and Minor = 300 give (1 + 1) + (1 + 2) = 5 bytes, since 300 needs
            // two varint bytes. A negative part costs 1 + 10 bytes.
            int size = 0;
            if (Major != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Major);
            }
            if (Minor != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Minor);
            }
            if (Revision != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Revision);
            }
            if (Build != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Build);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(global::TelnoRix.UpdateServiceFrontendProtocol.VersionResponse other) {
            // A null source does nothing.
            if (other == null) {
                return;
            }
            if (other.Major != 0) {
                Major = other.Major;
            }
            if (other.Minor != 0) {
                Minor = other.Minor;
            }
            if (other.Revision != 0) {
                Revision = other.Revision;
            }
            if (other.Build != 0) {
                Build = other.Build;
            }
            // Unknown fields from both sides are combined, and null is accepted on either side.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // Reads tags until ReadTag returns 0 at the end of the input or of the nested length.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    default:
                        // Unrecognised tags are kept, so they are written back out by
                        // InternalWriteTo.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 8: {
                        // A repeated tag overwrites the earlier value, so the last value read
                        // wins. The same holds for the three parts below.
                        Major = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        Minor = input.ReadInt32();
                        break;
                    }
                    case 24: {
                        Revision = input.ReadInt32();
                        break;
                    }
                    case 32: {
                        Build = input.ReadInt32();
                        break;
                    }
                }
            }
        }

    }

}
