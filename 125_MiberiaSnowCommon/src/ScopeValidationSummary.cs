/*
 * Holds the totals from a scope validation pass. SetOutOfScopeValues copies the validated-file
 * count, the invalid-file counts for the encoding, system object and extension checks, and the
 * unassessed rows. Until it is called, every count is zero and the row list is empty.
 */
using System.Collections.Generic;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Common;

public class ScopeValidationSummary : IScopeValidationSummary
{
  public int TotalValidatedFiles { get; private set; }
  /// <summary>
  /// The sum of the three per-check counts, so a file that fails two checks is counted twice.
  /// </summary>
  public int TotalInvalidFiles => InvalidEncodings + InvalidExtensions + InvalidSystemObjects;
  public int InvalidExtensions { get; private set; }
  public int InvalidEncodings { get; private set; }
  public int InvalidSystemObjects { get; private set; }

  public IEnumerable<UnassessedScopeFileRow> UnassessedScopeFiles { get; private set; } = new List<UnassessedScopeFileRow>();

  public void SetOutOfScopeValues(IScopeValidationInfo scopeValidationInfo, IEnumerable<UnassessedScopeFileRow> invalidExtensionsFiles)
  {
    TotalValidatedFiles = scopeValidationInfo.TotalValidatedFiles;
    InvalidEncodings = scopeValidationInfo.EncodingValidationInfo.InvalidFiles.Count;
    InvalidSystemObjects = scopeValidationInfo.SystemObjectValidationInfo.InvalidFiles.Count;
    InvalidExtensions = scopeValidationInfo.ExtensionValidationInfo.InvalidFiles.Count;
    UnassessedScopeFiles = invalidExtensionsFiles;
  }
}
