/*
 * Checks a library mapping table given as rows of string cells, where the first row must be the
 * exact seven-column header and each later row describes one source library.
 * VerifyConversionStatus checks the header, then VerifyRows runs the per-row checks while
 * gathering each distinct non-empty SOURCE_LIBRARY_NAME in row order, and finally checks that
 * those names are sorted. Every check reports through AddError into the shared static list, so all
 * of them must run inside the lock held by VerifyConversionStatus.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

/// <summary>
/// Static validator for the library mapping table; errors collect in one static list that is
/// cleared at the start of each call, and each call returns its own copy.
/// </summary>
public static class ConversionStatusValidationLibraryUtils
{
    /// <summary>
    /// Zero-based positions of each name in ColumnsHeader; for example, Status is 4 because STATUS
    /// is the fifth name.
    /// </summary>
    public const int Library = 0;
    public const int LibraryPrefix = 1;
    public const int Origin = 2;
    public const int Supported = 3;
    public const int Status = 4;
    public const int LibraryTarget = 5;
    public const int SourceLanguage = 6;
    /// <summary>
    /// Cleared and used under a lock by each VerifyConversionStatus call.
    /// </summary>
    private static readonly List<StatusErrorInfo> ErrorList = new();
    private const string ColumnsHeader = "SOURCE_LIBRARY_NAME,LIBRARY_PREFIX,ORIGIN,SUPPORTED,STATUS,TARGET_LIBRARY_NAME,SOURCE_LANGUAGE";
    /// <summary>
    /// Equals the seven names in ColumnsHeader; VerifyRowLength compares each row against it
    /// exactly, so both shorter and longer rows are reported.
    /// </summary>
    private const int ColumnsQuantity = 7;
    private const string SourceLibraryNameColumn = "SOURCE_LIBRARY_NAME";
    private const string LibraryPrefixColumn = "LIBRARY_PREFIX";
    private const string OriginColumn = "ORIGIN";
    private const string SupportedColumn = "SUPPORTED";
    private const string StatusColumn = "STATUS";
    private const string SourceLanguageColumn = "SOURCE_LANGUAGE";
    private const string TargetLibraryNameColumn = "TARGET_LIBRARY_NAME";
    private static readonly string[] ValidStatusValues = MappingStatusUtils.GetValues();
    /// <summary>
    /// Matched with exact, case-sensitive string equality, so "true" or "True" is reported as
    /// invalid.
    /// </summary>
    private static readonly string[] ValidBooleanValues = ["TRUE", "FALSE"];
    private const string False = "FALSE";
    private const string True = "TRUE";

    /// <summary>
    /// The first element is checked as the header and the remaining elements as data rows; an
    /// empty sequence throws in First.
    /// </summary>
    public static IEnumerable<StatusErrorInfo> VerifyConversionStatus(IEnumerable<string[]> data)
    {
        lock (ErrorList)
        {
            // Clearing first keeps errors from an earlier call out of this result.
            ErrorList.Clear();
            VerifyHeader(data.First());
            // data is enumerated again here after First; Skip(1) drops the header, so index 0 of
            // this list is the first data row.
            VerifyRows(data.Skip(1).ToList());
            return ErrorList.ToList();
        }
    }

    private static void AddError(string errorMessage, int line = 0)
    {
        // Stored line is the row index plus 2, so row index 0 is reported as line 2 and the header
        // call with -1 is reported as line 1.
        var error = new StatusErrorInfo(lineNumber: line + 2, errorMessage);
        LoggerHelper.Logger?.LogInformation(error.ErrorMessage);
        ErrorList.Add(error);
    }

    private static void VerifyHeader(string[] headers)
    {
        // Joining with commas and comparing to the expected string is exact and case-sensitive, so
        // a reordered, missing, extra or space-padded column name fails with a single error.
        var header = string.Join(",", headers);
        if (!ColumnsHeader.Equals(header))
        {
            AddError("Header values does not match expected ones", -1);
        }
    }

    private static void VerifyRows(List<string[]> rows)
    {
        var fullnames = new List<string>();
        for (var line = 0; line < rows.Count; line++)
        {
            VerifyRow(rows[line], fullnames, line);
        }
        VerifyCategoryFullnamesOrder(fullnames);
    }

    private static void VerifyRow(string[] row, List<string> fullnames, int line)
    {
        var sourceLibraryNameIndex = GetIndex(SourceLibraryNameColumn);
        var supportedIndex = GetIndex(SupportedColumn);
        var statusIndex = GetIndex(StatusColumn);
        // A row shorter than the STATUS position reports a column-count error and is not read further.
        if (row.Length <= statusIndex)
        {
            VerifyRowLength(row, line);
            return;
        }
        // Index 4 is the largest index read here, so the check above guarantees that indices 0, 3
        // and 4 exist. A row of 5 or 6 cells is still read, and it also gets a column-count error.
        var fullname = row[sourceLibraryNameIndex];
        var supportedColumn = row[supportedIndex];
        var statusColumn = row[statusIndex];
        var status = MappingStatusUtils.Parse(statusColumn);
        VerifyRowLength(row, line);
        VerifyFullName(fullname, fullnames, line);
        VerifyBooleanColumns(supportedColumn, SupportedColumn, line);
        VerifyStatus(statusColumn, line);
        VerifySupportedStatus(supportedColumn, status, line);
    }

    private static int GetIndex(string header)
    {
        var headerIndex = ColumnsHeader.Split(',');
        return Array.IndexOf(headerIndex, header);
    }

    private static void VerifyStatus(string status, int line)
    {
        if (string.IsNullOrEmpty(status))
        {
            AddError("Column status is empty", line);
            return;
        }
        if (!ValidStatusValues.Contains(status))
        {
            AddError("Column status does not contain a valid value", line);
        }
    }

    private static void VerifyBooleanColumns(string valueColumn, string columnName, int line)
    {
        if (string.IsNullOrEmpty(valueColumn))
        {
            AddError($"Column {columnName} is empty", line);
            return;
        }
        if (!ValidBooleanValues.Contains(valueColumn))
        {
            AddError($"Column {columnName} does not contain a valid value", line);
        }
    }

    private static void VerifyFullName(string fullname, List<string> fullnames, int line)
    {
        if (string.IsNullOrEmpty(fullname))
        {
            AddError("Column fullname is empty", line);
        }
        else if (fullnames.Contains(fullname))
        {
            AddError("Column fullname is duplicated", line);
        }
        // fullnames ends up holding each non-empty name once, in order of first appearance. Empty
        // and repeated names are reported but not added, so duplicates do not affect the ordering
        // check.
        if (!fullnames.Contains(fullname) && !string.IsNullOrEmpty(fullname))
        {
            fullnames.Add(fullname);
        }
    }

    private static void VerifyRowLength(string[] row, int line)
    {
        if (!row.Length.Equals(ColumnsQuantity))
        {
            AddError($"Current number of columns {row.Length} and expected is {ColumnsQuantity}", line);
        }
    }

    /// <summary>
    /// Applies only when SUPPORTED is exactly FALSE or TRUE. FALSE requires NotSupported or
    /// Pending, and TRUE requires one of the six kinds in GetStatusList. For example, TRUE with
    /// status Pending adds the second error; any other SUPPORTED value triggers neither check.
    /// </summary>
    private static void VerifySupportedStatus(string supported, MappingStatusKind status, int line)
    {
        var expectedStatusList = GetNotSupportedList();
        if (supported == False && IsValidStatus(status, expectedStatusList))
        {
            AddError("Column STATUS must be NotSupported or Pending", line);
        }
        expectedStatusList = GetStatusList();
        if (supported == True && IsValidStatus(status, expectedStatusList))
        {
            AddError("Column STATUS must be Direct, Rename, Helper, Transformation or Partial", line);
        }
    }

    /// <summary>
    /// Returns true when status is absent from the list, which is the case that raises an error in
    /// VerifySupportedStatus.
    /// </summary>
    private static bool IsValidStatus(MappingStatusKind status, List<MappingStatusKind> expectedStatusList)
    {
        return !expectedStatusList.Contains(status);
    }

    private static List<MappingStatusKind> GetStatusList()
    {
        return [MappingStatusKind.Direct, MappingStatusKind.Rename, MappingStatusKind.Transformation, MappingStatusKind.Partial, MappingStatusKind.Helper, MappingStatusKind.DirectHelper];
    }

    private static List<MappingStatusKind> GetNotSupportedList()
    {
        return [MappingStatusKind.NotSupported, MappingStatusKind.Pending];
    }

    private static void VerifyCategoryFullnamesOrder(List<string> fullnames)
    {
        // OrderBy uses the default string comparer. For example, names b then a differ from the
        // ordered a, b and produce one error for the whole table.
        var fullnamesOrdered = fullnames.OrderBy(row => row);
        if (!fullnames.SequenceEqual(fullnamesOrdered))
        {
            AddError("Fullnames are not ordered");
        }
    }
}
