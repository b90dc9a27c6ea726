/*
 * Groups the validation results of one scope, some per file and some plain, with one answer for
 * whether every check passed.
 */
using System.Text.Json.Serialization;

namespace Miberia.Snow.Common;

public interface IScopeValidationInfo
{
    IFileValidationInfo AmbiguousCommentValidationInfo { get; }
    IFileValidationInfo ExtensionValidationInfo { get; }
    IFileValidationInfo EncodingValidationInfo { get; }
    IValidationInfo ExtractionValidationInfo { get; }
    IFileValidationInfo SystemObjectValidationInfo { get; }
    IValidationInfo FileFormatValidationInfo { get; }

    /// <summary>
    /// Ignored by System.Text.Json, so serialized output carries no file total.
    /// </summary>
    [JsonIgnore]
    int TotalValidatedFiles { get; }

    bool AllValidationsPassed();
}
