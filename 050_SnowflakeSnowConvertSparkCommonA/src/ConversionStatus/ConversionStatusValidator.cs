/*
 * Validates a Spark or Pandas mapping table row by row, with subclasses supplying the expected
 * header, the column count and the row check. VerifyConversionStatus compares the first row with
 * ExpectedHeader, then VerifyRows passes every later row to the subclass's VerifyRow, which calls
 * VerifyCommonRowAttributes. Along the way, VerifyFullName gathers distinct API names for the
 * final ordering check. All errors collect in the per-instance _errorList, which
 * VerifyConversionStatus does not clear, so calling it twice on one instance returns the errors of
 * both calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public abstract partial class ConversionStatusValidator
{
    /// <summary>
    /// Anchored, so the whole code must match, e.g. "xSPRKPY1234x" is rejected.
    /// </summary>
    private const string EwiCodePattern = @"^((SPRK|PNDS)(PY|SCL|CNT)[0-9]{4})$";
    private static readonly string[] ValidStatusValues = MappingStatusUtils.GetValues();
    /// <summary>
    /// Compared with exact, case-sensitive equality, so only upper-case TRUE and FALSE pass.
    /// </summary>
    private static readonly string[] ValidBooleanValues = ["TRUE", "FALSE"];
    private readonly List<StatusErrorInfo> _errorList = [];
    private const string False = "FALSE";
    private const string True = "TRUE";
    private const string SnowflakeSupportedColumn = "SNOWFLAKE_SUPPORTED";
    private const string ToolSupportedColumn = "TOOL_SUPPORTED";

    protected abstract IReadOnlyCollection<string> ExpectedHeader { get; }
    protected abstract int ExpectedColumnCount { get; }
    protected abstract void VerifyRow(string[] row, ICollection<string> fullNames, int line);
    /// <summary>
    /// The header row is checked only by VerifyHeader, and VerifyRows starts after it; an empty
    /// input throws in First.
    /// </summary>
    public IEnumerable<StatusErrorInfo> VerifyConversionStatus(IEnumerable<string[]> data)
    {
        VerifyHeader(data.First());
        // The full list, header included, is passed on, and VerifyRows skips index 0 itself; data
        // is enumerated here a second time after First.
        VerifyRows(data.ToList());
        return _errorList.ToList();
    }

    protected void VerifyCommonRowAttributes(string[] row, ICollection<string> fullNames, int line)
    {
        // These positions are shared by both subclasses and all lie within the first 14 columns
        // that both tables have.
        var fullName = row.GetValueAtIndex(ConversionStatusValidationUtils.ApiFullyQualifiedNameColumnIndex);
        var toolSupported = row.GetValueAtIndex(ConversionStatusValidationUtils.ToolSupportedColumnIndex);
        var snowflakeSupported = row.GetValueAtIndex(ConversionStatusValidationUtils.SnowflakeSupportedColumnIndex);
        var statusColumn = row.GetValueAtIndex(ConversionStatusValidationUtils.MappingStatusColumnIndex);
        var ewiCode = row.GetValueAtIndex(ConversionStatusValidationUtils.EwiCodeColumnIndex);
        var status = MappingStatusUtils.Parse(statusColumn);
        // The length check runs after the cells are read and does not stop the remaining checks,
        // so a short or long row can gather several errors.
        VerifyRowLength(row, ExpectedColumnCount, line);
        VerifyFullName(fullName, fullNames, line);
        VerifyBooleanColumns(toolSupported, ToolSupportedColumn, line);
        VerifyBooleanColumns(snowflakeSupported, SnowflakeSupportedColumn, line);
        VerifyStatus(statusColumn, line);
        // WorkAround and NotSupported rows require a non-empty code; any non-empty code must
        // match the pattern.
        VerifyEwiCode(status, ewiCode, line);
        VerifyToolSnowflakeSupported(toolSupported, snowflakeSupported, line);
        VerifyValuesCombination(toolSupported, snowflakeSupported, status, line);
    }

    protected void VerifyBooleanColumns(string valueColumn, string columnName, int line)
    {
        if (string.IsNullOrEmpty(valueColumn))
        {
            var error = $"Column {columnName} is empty";
            AddError(error, line);
            return;
        }

        if (!ValidBooleanValues.Contains(valueColumn))
        {
            var error = $"Column {columnName} does not contain a valid value";
            AddError(error, line);
        }
    }

    /// <summary>
    /// Returns true when status is not in the allowed list, which is when VerifyValuesCombination
    /// adds an error.
    /// </summary>
    private static bool IsValidStatus(MappingStatusKind status, IReadOnlyCollection<MappingStatusKind> expectedStatusList)
    {
        return !expectedStatusList.Contains(status);
    }

    private static IReadOnlyCollection<MappingStatusKind> GetStatusWithIssueList()
    {
        return [MappingStatusKind.WorkAround];
    }

    private static IReadOnlyCollection<MappingStatusKind> GetStatusList()
    {
        return [MappingStatusKind.Direct, MappingStatusKind.Partial, MappingStatusKind.Rename, MappingStatusKind.Helper, MappingStatusKind.Transformation];
    }

    private static IReadOnlyCollection<MappingStatusKind> GetNotSupported()
    {
        return [MappingStatusKind.NotSupported, MappingStatusKind.Pending];
    }

    private void VerifyHeader(IEnumerable<string> headers)
    {
        if (!headers.SequenceEqual(ExpectedHeader))
        {
            const string error = "Header values does not match expected ones";
            AddError(error, 1);
        }
    }

    private void VerifyRows(IReadOnlyList<string[]> rows)
    {
        var fullNames = new List<string>();
        // Row 0 is the header, which VerifyHeader checks.
        for (var line = 1; line < rows.Count; line++)
        {
            VerifyRow(rows[line], fullNames, line);
        }

        VerifyCategoryFullNamesOrder(fullNames);
    }
    /// <summary>
    /// Unlike the library validator, the line is stored as given, so the first data row (index 1)
    /// is reported as line 1.
    /// </summary>
    protected void AddError(string errorMessage, int line = 0)
    {
        var error = new StatusErrorInfo(lineNumber: line, errorMessage);
        LoggerHelper.Logger?.LogInformation(error.ErrorMessage);
        _errorList.Add(error);
    }

    private void VerifyRowLength(string[] row, int expectedColumnCount, int line)
    {
        if (!row.Length.Equals(expectedColumnCount))
        {
            var error = $"Current number of columns {row.Length} and expected is {expectedColumnCount}";
            AddError(error, line);
        }
    }

    private void VerifyStatus(string status, int line)
    {
        if (string.IsNullOrEmpty(status))
        {
            var error = "Column status is empty";
            AddError(error, line);
            return;
        }
        if (!ValidStatusValues.Contains(status))
        {
            var error = "Column status does not contain a valid value";
            AddError(error, line);
        }
    }

    /// <summary>
    /// The format check needs a non-empty code and the missing-code check needs an empty one, so a
    /// row gets at most one of these two errors. For example, "SPRKPY1234" passes, while "SPRK1234"
    /// fails the format.
    /// </summary>
    private void VerifyEwiCode(MappingStatusKind status, string ewiCode, int line)
    {
        var regexPattern = new Regex(EwiCodePattern);
        var containEwiCode = !string.IsNullOrEmpty(ewiCode);
        if (containEwiCode && !regexPattern.Match(ewiCode).Success)
        {
            var error = "Must have right format.";
            AddError(error, line);
        }
        if ((status == MappingStatusKind.WorkAround || status == MappingStatusKind.NotSupported) && !containEwiCode)
        {
            var error = "Must have EWICode.";
            AddError(error, line);
        }
    }

    private void VerifyToolSnowflakeSupported(string toolSupported, string snowflakeSupported, int line)
    {
        // TRUE with FALSE is the one pairing that VerifyValuesCombination leaves unchecked, and it
        // is reported here instead.
        if (toolSupported.Equals(True) && snowflakeSupported.Equals(False))
        {
            const string error = "TOOL_SUPPORTED = TRUE and SNOWFLAKE_SUPPORTED = FALSE is NOT valid.";
            AddError(error, line);
        }
    }

    private void VerifyFullName(string fullname, ICollection<string> fullNames, int line)
    {
        if (string.IsNullOrEmpty(fullname))
        {
            var error = "Column fullname is empty";
            AddError(error, line);
        }
        else if (fullNames.Contains(fullname))
        {
            var error = "Column fullname is duplicated";
            AddError(error, line);
        }

        // fullNames keeps each non-empty name once in first-seen order; empty and repeated names
        // are reported but not added.
        if (!fullNames.Contains(fullname) && !string.IsNullOrEmpty(fullname))
        {
            fullNames.Add(fullname);
        }
    }

    private void VerifyCategoryFullNamesOrder(IReadOnlyCollection<string> fullNames)
    {
        var fullNamesOrdered = fullNames.OrderBy(row => row);
        if (!fullNames.SequenceEqual(fullNamesOrdered))
        {
            const string error = "FullNames are not ordered";
            AddError(error);
        }
    }

    /// <summary>
    /// Maps each pairing of TOOL_SUPPORTED and SNOWFLAKE_SUPPORTED to the statuses it allows.
    /// FALSE/FALSE needs NotSupported or Pending, FALSE/TRUE needs WorkAround, and TRUE/TRUE needs
    /// one of the five kinds in GetStatusList. For example, TRUE/TRUE with WorkAround adds the
    /// third error; values other than exact TRUE or FALSE match no branch.
    /// </summary>
    private void VerifyValuesCombination(string tool, string snowflake, MappingStatusKind status, int line)
    {
        var expectedStatusList = GetNotSupported();
        if (tool == False && snowflake == False && IsValidStatus(status, expectedStatusList))
        {
            var error = "Column MAPPING_STATUS must be NotSupported";
            AddError(error, line);
        }

        expectedStatusList = GetStatusWithIssueList();
        if (tool == False && snowflake == True && IsValidStatus(status, expectedStatusList))
        {
            var error = "Column MAPPING_STATUS must be WorkAround";
            AddError(error, line);
        }

        expectedStatusList = GetStatusList();
        if (tool == True && snowflake == True && IsValidStatus(status, expectedStatusList))
        {
            var error = "Column MAPPING_STATUS must be Direct, Partial, Rename, Helper or Transformation";
            AddError(error, line);
        }
    }
}
