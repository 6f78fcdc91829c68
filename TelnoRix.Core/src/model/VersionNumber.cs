/*
 * Wraps System.Version in a comparable, JSON-serializable value. Comparison operators and equality
 * delegate to the wrapped Version. The converter reads and writes the dotted string form, so
 * "1.2.3" round-trips through JSON as a string.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TelnoRix.Core.model
{
    public class VersionNumberJsonConverter : JsonConverter<VersionNumber>
    {
        /// <summary>
        /// A string that fails VersionNumber.TryParse deserializes to null rather than throwing.
        /// </summary>
        public override VersionNumber? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (VersionNumber.TryParse(reader.GetString(), out var result))
            {
                return result;
            }

            return null;
        }

        public override void Write(Utf8JsonWriter writer, VersionNumber value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString());
        }
    }

    [JsonConverter(typeof(VersionNumberJsonConverter))]
    public class VersionNumber : IComparable<VersionNumber>
    {
        /// <summary>
        /// The parameterless form wraps new Version(), which is 0.0 with Build and Revision at -1;
        /// IsEmpty detects exactly this.
        /// </summary>
        private readonly Version version = new Version();
        public VersionNumber()
        {

        }

        /// <summary>
        /// Throws for text that System.Version cannot parse; use TryParse to avoid exceptions.
        /// </summary>
        public VersionNumber(string input)
        {
            version = new Version(input);
        }

        public VersionNumber(Version v)
        {
            version = v;
        }

        public static bool TryParse(string input, [NotNullWhen(true)] out VersionNumber? result)
        {
            if (Version.TryParse(input, out var version))
            {
                result = new VersionNumber(version);
                return true;
            }

            result = null;
            return false;
        }

        /// <summary>
        /// A null other compares lower, so any instance sorts after null.
        /// </summary>
        public int CompareTo([AllowNull] VersionNumber other)
        {
            return version.CompareTo(other?.version);
        }

        /// <summary>
        /// Parsed "0.0" also counts as empty, but "0.0.0" does not, because its Build is 0.
        /// </summary>
        public bool IsEmpty => this.version.Major == 0 && this.version.Minor == 0 && this.version.Build == -1 && this.version.Revision == -1;
        public int Major => version.Major;
        public int Minor => version.Minor;
        public int Build => version.Build;
        public int Revision => version.Revision;

        /// <summary>
        /// Comparer.Default handles nulls first, so v == null is false without a
        /// NullReferenceException, and two nulls are equal. Unset parts count as -1, so 1.2 &lt;
        /// 1.2.0 and 1.2 != 1.2.0.
        /// </summary>
        public static bool operator == (VersionNumber l, VersionNumber r)
        {
            return Comparer<VersionNumber>.Default.Compare(l, r) == 0;
        }
        public static bool operator != (VersionNumber l, VersionNumber r)
        {
            return Comparer<VersionNumber>.Default.Compare(l, r) != 0;
        }
        public static bool operator > (VersionNumber l, VersionNumber r)
        {
            return Comparer<VersionNumber>.Default.Compare(l, r) > 0;
        }
        public static bool operator < (VersionNumber l, VersionNumber r)
        {
            return Comparer<VersionNumber>.Default.Compare(l, r) < 0;
        }
        public static bool operator >= (VersionNumber l, VersionNumber r)
        {
            return Comparer<VersionNumber>.Default.Compare(l, r) >= 0;
        }
        public static bool operator <= (VersionNumber l, VersionNumber r)
        {
            return Comparer<VersionNumber>.Default.Compare(l, r) <= 0;
        }

        public override string ToString()
        {
            return version.ToString();
        }

        /// <summary>
        /// Equality and GetHashCode both come from the wrapped Version, so hashing stays consistent
        /// with ==.
        /// </summary>
        public bool Equals(VersionNumber? obj)
        {
            return version.Equals(obj?.version);
        }
        public override bool Equals(object? obj)
        {
            var vn = obj as VersionNumber;
            if (vn is null)
            {
                return false;
            }
            else
            {
                return Equals(vn);
            }
        }

        public override int GetHashCode()
        {
            return version.GetHashCode();
        }
    }
}
