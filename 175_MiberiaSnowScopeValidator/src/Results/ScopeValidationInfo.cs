/*
 * Gathers the outcomes of six checks for one scope into one object that the handler fills and the
 * results wrapper reads. Four checks keep invalid-file lists and two keep only a flag. Every check
 * starts as passed, so a fresh instance reports all passed.
 */
using System.Text.Json.Serialization;

namespace Miberia.Snow.ScopeValidator.Results;

public class ScopeValidationInfo : Common.IScopeValidationInfo
{
    public ScopeValidationInfo()
    {
        ExtensionValidationInfo = new FileValidationInfo();
        EncodingValidationInfo = new FileValidationInfo();
        ExtractionValidationInfo = new ValidationInfo();
        SystemObjectValidationInfo = new FileValidationInfo();
        // Built as a file-list type but exposed only as a flag; the handler sets it directly.
        FileFormatValidationInfo = new FileValidationInfo();
        AmbiguousCommentValidationInfo = new FileValidationInfo();
    }
    
    public Common.IFileValidationInfo AmbiguousCommentValidationInfo { get; }
    public Common.IFileValidationInfo ExtensionValidationInfo { get; }
    public Common.IFileValidationInfo EncodingValidationInfo { get; }
    public Common.IValidationInfo ExtractionValidationInfo { get; }
    public Common.IFileValidationInfo SystemObjectValidationInfo { get; }
    public Common.IValidationInfo FileFormatValidationInfo { get; }
    [JsonIgnore]
    public int TotalValidatedFiles { get; set; }

    /// <summary>
    /// True only when all six flags are still set.
    /// </summary>
    public bool AllValidationsPassed() =>
        ExtensionValidationInfo.Passed && 
        EncodingValidationInfo.Passed && 
        ExtractionValidationInfo.Passed && 
        SystemObjectValidationInfo.Passed && 
        FileFormatValidationInfo.Passed &&
        AmbiguousCommentValidationInfo.Passed;
}
