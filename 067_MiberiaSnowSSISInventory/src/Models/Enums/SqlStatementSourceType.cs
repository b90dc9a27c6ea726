/*
 * Converts a source-type code string to the enum, and the enum back to its name. Parse falls back
 * to DirectInput for null, blank or unknown codes, so it never throws. GetDescription throws for
 * values outside its map.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.SSISInventory.Models.Enums;

public enum SqlStatementSourceType
{
    FileConnection = 0,
    Variable = 1,
    DirectInput = 2
}

public static class SqlStatementSourceTypeExtensions
{
    /// <summary>
    /// Keys are exact strings, so "02" or " 2" finds no match and falls through to DirectInput.
    /// </summary>
    private static readonly Dictionary<string, SqlStatementSourceType> SourceTypeMap = new()
    {
        { "0", SqlStatementSourceType.FileConnection },
        { "1", SqlStatementSourceType.Variable },
        { "2", SqlStatementSourceType.DirectInput }
    };

    private static readonly Dictionary<SqlStatementSourceType, string> SourceTypeDescriptionMap = new()
    {
        { SqlStatementSourceType.FileConnection, "FileConnection" },
        { SqlStatementSourceType.Variable, "Variable" },
        { SqlStatementSourceType.DirectInput, "DirectInput" }
    };

    public static SqlStatementSourceType Parse(string? sourceTypeCode)
    {
        // The blank check comes first because Dictionary.TryGetValue throws ArgumentNullException
        // for a null key.
        if (!string.IsNullOrWhiteSpace(sourceTypeCode) &&
            SourceTypeMap.TryGetValue(sourceTypeCode, out var sourceType))
        {
            return sourceType;
        }

        return SqlStatementSourceType.DirectInput;
    }

    public static string GetDescription(this SqlStatementSourceType sourceType)
    {
        if (SourceTypeDescriptionMap.TryGetValue(sourceType,out var description))
        {
            return description;
        }
        throw new NotImplementedException($"Unexpected SQL statement source type: {sourceType}");
    }
}
