/*
 * Checks a six-column element status CSV and asserts with FluentAssertions that the number of
 * problems found equals the caller's expectation. Each call clears a shared static error list
 * under a lock and then checks the header. Each row is then checked for length, unique element
 * name, TRUE/FALSE flags, status, EWI format and flag/status combinations. Last comes an
 * alphabetical order check. Errors carry the file line number, and the column index constants are
 * also used by the loader's DbxElementParse.
 */
using System.Collections.Generic;
using System.Linq;
using FluentAssertions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using static System.String;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public static class ConversionStatusValidationDbxElementsUtils
{
    /// <summary>
    /// Positions follow the ColumnsHeader order.
    /// </summary>
    public const int Category = 0;
    public const int Element = 1;
    public const int ToolSupported = 2;
    public const int SnowflakeSupported = 3;
    public const int MappingStatus = 4;
    public const int Ewi = 5;

    /// <summary>
    /// Cleared and used under a lock by each VerifyConversionStatus call.
    /// </summary>
    private static readonly List<StatusErrorInfo> ErrorList = new ();
    /// <summary>
    /// VerifyStatus compares the raw text against these values with exact string matching.
    /// </summary>
    private static readonly string[] ValidStatusValues = MappingStatusUtils.GetValues();

    /// <summary>
    /// Only uppercase values pass, so "True" is rejected here even though bool.Parse in the loader
    /// would accept it.
    /// </summary>
    private static readonly string[] ValidBooleanValues =
    [
        "TRUE",
        "FALSE"
    ];

    /// <summary>
    /// The header cells are joined with commas and compared exactly, with no trimming and no case
    /// folding.
    /// </summary>
    private const string ColumnsHeader = "CATEGORY,ELEMENT,TOOL_SUPPORTED,SNOWFLAKE_SUPPORTED,MAPPING_STATUS,EWI";
    private const int ColumnsQuantity = 6;
    private const string CategoryColumn = "CATEGORY";
    private const string ElementColumn = "ELEMENT";
    private const string ToolSupportedColumn = "TOOL_SUPPORTED";
    private const string SnowflakeSupportedColumn = "SNOWFLAKE_SUPPORTED";
    private const string MappingStatusColumn = "MAPPING_STATUS";
    private const string EwiColumn = "EWI";
    /// <summary>
    /// Anchored, so the whole code must match the pattern; connect codes such as
    /// the SPRKCNTPY default do not match.
    /// </summary>
    private const string EwiCodePattern = "^((SPRK|PNDS)(PY|SCL)[0-9]{4})$";
    private const string False = "FALSE";
    private const string True = "TRUE";

    public static void VerifyConversionStatus(string fileName, IEnumerable<string[]> data, int expectedErrors)
    {
        // Only the header is checked here. VerifyRows then gets every line after the header,
        // so the first data line is row 0.
        lock (ErrorList)
        {
            // The list is static, so without clearing it errors from an earlier call would count
            // against this file.
            ErrorList.Clear();
            // First() throws InvalidOperationException when data is empty.
            VerifyHeader(data.First());
            VerifyRows(data.Skip(1).ToList());

            // A count mismatch throws an assertion exception; the lock is still released on the
            // way out.
            ErrorList.Should().HaveCount(expectedErrors, $"File {fileName}, ErrorList missmatch");
        }
    }

    private static void AddError(string errorMessage, int line = 0)
    {
        //  Rows start at 0,
        //  Header (-1)
        var lineIndex = line + 2;
        var error = new StatusErrorInfo(lineIndex, errorMessage);
        // Logging happens only when LoggerHelper.Logger is set; the error is recorded either way.
        LoggerHelper.Logger?.LogInformation(error.ErrorMessage);
        ErrorList.Add(error);
    }

    private static void VerifyHeader(string[] headers)
    {
        var headersText = string.Join(",", headers);
        if (!ColumnsHeader.Equals(headersText))
        {
            AddError("Header values does not match expected ones", -1);
        }
    }

    private static void VerifyRows(List<string[]> rows)
    {
        // Collects each distinct, non-empty element name in row order for the duplicate and sort
        // checks.
        var fullnames = new List<string>();

        for (var i = 0; i < rows.Count; i++)
        {
            VerifyRow(rows[i], fullnames, i);
        }

        // The order check runs once, after every row has been seen.
        VerifyCategoryFullnamesOrder(fullnames);
    }

    private static void VerifyRow(string[] row, List<string> fullnames, int line)
    {
        // The length is checked before columns are read by index, so a row shorter than five fields
        // is reported instead of throwing.
        VerifyRowLength(row, line);
        if (row.Length <= MappingStatus)
        {
            return;
        }

        var category = row[Category];
        var fullname = row[Element];
        var toolSupported = row[ToolSupported];
        var snowflakeSupported = row[SnowflakeSupported];
        var status = row[MappingStatus];
        // A five-field row gets a placeholder that is non-empty and fails the pattern. Such a row
        // therefore also reports "Must have right format." on top of its length error.
        var ewiCode = row.Length > Ewi ? row[Ewi] : "noEwi_Code";
        // Parsed once and shared by the EWI and combination checks; VerifyStatus still checks the
        // raw text.
        var mappingStatus = MappingStatusUtils.Parse(status);

        VerifyFullName(fullname, fullnames, line);
        VerifyBooleanColumns(toolSupported, ToolSupportedColumn, line);
        VerifyBooleanColumns(snowflakeSupported, SnowflakeSupportedColumn, line);
        VerifyStatus(status, line);
        VerifyEWICode(mappingStatus, ewiCode, line);
        VerifyToolSnowflakeSupported(toolSupported, snowflakeSupported, line);
        VerifyValuesCombination(toolSupported, snowflakeSupported, mappingStatus, line);
    }

    private static int GetIndex(string header) =>
        System.Array.IndexOf(ColumnsHeader.Split(','), header);

    private static void VerifyStatus(string status, int line)
    {
        if (IsNullOrEmpty(status))
        {
            AddError("Column status is empty", line);
            return;
        }

        // Matching is case-sensitive.
        if (!ValidStatusValues.Contains(status))
        {
            AddError("Column status does not contain a valid value", line);
        }
    }

    private static void VerifyBooleanColumns(string valueColumn, string columnName, int line)
    {
        if (IsNullOrEmpty(valueColumn))
        {
            AddError($"Column {columnName} is empty", line);
            return;
        }

        if (!ValidBooleanValues.Contains(valueColumn))
        {
            AddError($"Column {columnName} does not contain a valid value", line);
        }
    }

    /// <summary>
    /// Empty names and repeats are both reported but never added, so a name that appears three
    /// times yields two duplicate errors.
    /// </summary>
    private static void VerifyFullName(string fullname, List<string> fullnames, int line)
    {
        if (IsNullOrEmpty(fullname))
        {
            AddError("Column fullname is empty", line);
        }
        else if (fullnames.Contains(fullname))
        {
            AddError("Column fullname is duplicated", line);
        }

        if (!fullnames.Contains(fullname) && !IsNullOrEmpty(fullname))
        {
            fullnames.Add(fullname);
        }
    }

    private static void VerifyRowLength(string[] row, int line)
    {
        // Any count other than six, shorter or longer, adds one error.
        if (!row.Length.Equals(ColumnsQuantity))
        {
            AddError($"Current number of columns {ColumnsQuantity} and expected is {row.Length}", line);
        }
    }

    /// <summary>
    /// Because IsValidStatus returns true when a status is outside the list, each check fires when
    /// the status falls outside its allowed set. With "FALSE" the allowed set is NotSupported or
    /// Pending; with "TRUE" it is the GetStatusList entries.
    /// </summary>
    private static void VerifySupportedStatus(string supported, MappingStatusKind status, int line)
    {
        var notSupportedListWithIssue = GetNotSupportedList();
        if (supported == False && IsValidStatus(status, notSupportedListWithIssue))
        {
            AddError("Column STATUS must be NotSupported or Pending", line);
        }

        var listWithIssue = GetStatusList();
        if (supported == True && IsValidStatus(status, listWithIssue))
        {
            AddError(
                "Column STATUS must be Direct, Rename, Helper, Transformation or Partial", line);
        }
    }

    private static void VerifyEWICode(MappingStatusKind status, string ewiCode, int line)
    {
        // The pattern is anchored: "SPRKPY1032" and "SPRKSCL1142" match, but "SPRKPY12345" fails
        // because it has five digits.
        var regexPattern = new System.Text.RegularExpressions.Regex(EwiCodePattern);

        var notEmptyEWI = !IsNullOrEmpty(ewiCode);
        if (notEmptyEWI && !regexPattern.Match(ewiCode).Success)
        {
            AddError("Must have right format.", line);
        }

        // An EWI is required only for MissingDependency and NotSupported; other statuses may leave
        // it empty.
        if ((status == MappingStatusKind.MissingDependency || status == MappingStatusKind.NotSupported)
            && !notEmptyEWI)
        {
            AddError("Must have EWICode.", line);
        }
    }

    private static void VerifyToolSnowflakeSupported(string toolSupported, string snowflakeSupported, int line)
    {
        // This is the one flag pair rejected outright. VerifyValuesCombination has no rule for it,
        // so it is reported only here.
        if (toolSupported.Equals(True) && snowflakeSupported.Equals(False)) {
            AddError("TOOL_SUPPORTED = TRUE and SNOWFLAKE_SUPPORTED = FALSE is NOT valid.", line);
        }
    }

    private static void VerifyValuesCombination(
        string tool,
        string snowflake,
        MappingStatusKind status,
        int line
    )
    {
        // When both flags are FALSE, the status must be NotSupported or Pending.
        var notSupportedListWithIssue = GetNotSupportedList();
        if (tool == False && snowflake == False && IsValidStatus(status, notSupportedListWithIssue))
        {
            AddError(
                "Column MAPPING_STATUS must be NotSupported",
                line
            );
        }
        var listWorkAround = GetStatusWithIssueList();
        // Tool FALSE with Snowflake TRUE allows only MissingDependency.
        if (tool == False && snowflake == True && IsValidStatus(status, listWorkAround))
        {
            AddError(
                "Column MAPPING_STATUS must be WorkAround",
                line
            );
        }
        var listWithIssue = GetStatusList();
        // When both are TRUE, Rename, Direct, Transformation, Helper, Partial and Unknown pass.
        // Flags that are not exactly TRUE or FALSE match no branch and add no combination error.
        if (tool == True && snowflake == True && IsValidStatus(status, listWithIssue))
        {
            AddError(
                "Column MAPPING_STATUS must be Direct, Partial, Rename, Helper or Transformation",
                line
            );
        }
    }

    private static bool IsValidStatus(MappingStatusKind status, List<MappingStatusKind> expectedStatusList)
    {
        // Returns true when the status is not in the list, so callers treat true as a violation.
        return !expectedStatusList.Contains(status);
    }

    private static List<MappingStatusKind> GetStatusWithIssueList()
    {
        return new List<MappingStatusKind>
        {
            MappingStatusKind.MissingDependency,
        };
    }

    private static List<MappingStatusKind> GetStatusList()
    {
        return new List<MappingStatusKind>
        {
            MappingStatusKind.Rename,
            MappingStatusKind.Direct,
            MappingStatusKind.Transformation,
            MappingStatusKind.Helper,
            MappingStatusKind.Partial,
            MappingStatusKind.Unknown,
        };
    }

    private static List<MappingStatusKind> GetNotSupportedList()
    {
        return new List<MappingStatusKind>
        {
            MappingStatusKind.NotSupported,
            MappingStatusKind.Pending,
        };
    }

    private static void VerifyCategoryFullnamesOrder(List<string> fullnames)
    {
        var sorted = fullnames.OrderBy(row => row);
        var areEqual = fullnames.SequenceEqual(sorted);
        if (!areEqual)
        {
            AddError("Fullnames are not ordered", 0);
        }
    }
}
