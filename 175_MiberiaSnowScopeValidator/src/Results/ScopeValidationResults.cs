/*
 * Wraps a filled ScopeValidationInfo behind a read-only query interface. Each getter reads
 * straight from the wrapped object, so nothing is cached and later changes to the info show
 * through.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Snow.Common;
using System.Text.Json;

namespace Miberia.Snow.ScopeValidator.Results;

public class ScopeValidationResults : IScopeValidationResult
{
    public ScopeValidationResults(ScopeValidationInfo scopeValidationInfo)
    {
        ScopeValidationInfo = scopeValidationInfo;
    }

    public bool AllValidationsPassed => ScopeValidationInfo.AllValidationsPassed();

    private IScopeValidationInfo ScopeValidationInfo { get; }

    /// <summary>
    /// These return the live sets, so a caller that edits one changes the stored results.
    /// </summary>
    public HashSet<string> GetFilesWithWrongExtension() => ScopeValidationInfo.ExtensionValidationInfo.InvalidFiles;
    public HashSet<string> GetFilesWithWrongEncoding() => ScopeValidationInfo.EncodingValidationInfo.InvalidFiles;
    public HashSet<string> GetFilesSystemObjectValidation() => ScopeValidationInfo.SystemObjectValidationInfo.InvalidFiles;
    public HashSet<string> GetAmbiguousCommentValidation() => ScopeValidationInfo.AmbiguousCommentValidationInfo.InvalidFiles;

    public bool IsExtracted() => ScopeValidationInfo.ExtractionValidationInfo.Passed;
    public bool HasValidFormat() => ScopeValidationInfo.FileFormatValidationInfo.Passed;
    /// <summary>
    /// Inverted: true means the ambiguous-comment check failed.
    /// </summary>
    public bool HasAmbiguousComment() => !ScopeValidationInfo.AmbiguousCommentValidationInfo.Passed;

    public IScopeValidationInfo GetScopeValidationInfo() => ScopeValidationInfo;

    /// <summary>
    /// Serializes through the interface-typed property and writes indented JSON.
    /// </summary>
    public string GetScopeValidationResultsAsJson() =>
        JsonSerializer.Serialize(ScopeValidationInfo, new JsonSerializerOptions { WriteIndented = true });
}
