/*
 * Holds a POS user id and a password cypher text, bound to JSON keys of the same names; any
 * unknown keys are kept in the extension dictionary.
 */
namespace TelnoRix.Core.LanmemexQ;

using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

public class CloudCredentials
{
    [JsonPropertyName("PosUserId")]
    public string PosUserId { get; set; } = string.Empty;

    [JsonPropertyName("PasswordCypher")]
    public string PasswordCypher { get; set; } = string.Empty;

    /// <summary>
    /// Empty when either value is null, empty or whitespace. Being JSON-ignored, it is computed
    /// each time and never stored.
    /// </summary>
    [JsonIgnore]
    public bool IsEmpty => string.IsNullOrWhiteSpace(PosUserId) ||
        string.IsNullOrWhiteSpace(PasswordCypher);

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? extraStuff { get; set; } = null;
}
