/*
 * Resolves and normalizes T-SQL system procedure names. Possibly quoted multipart names are split
 * into unquoted parts, and a leading database part is dropped. Double-dot, master.dbo and
 * dbo-qualified OLE automation names are mapped onto the sys schema. A small case-insensitive
 * table lists the procedures rewritten to a helper together with their parameter names.
 * IsConvertedToHelper and TryGetParameterNames both strip the database part before the lookup, so
 * master.sys.sp_addextendedproperty and [sys].[sp_addextendedproperty] both match.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlBuiltInProcedureSignatures
{
    public const string SystemSchemaName = "sys";
    private const string MasterDatabaseName = "master";
    private const string DboSchemaName = "dbo";
    private static readonly ImmutableList<string> AddExtendedPropertyParameters = ImmutableList.Create(
        "@name",
        "@value",
        "@level0type",
        "@level0name",
        "@level1type",
        "@level1name",
        "@level2type",
        "@level2name");

    // System procedures that are still system procedures when qualified with the dbo schema.
    private static readonly HashSet<string> DboBoundSystemProcedureNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "sp_OACreate",
        "sp_OADestroy",
        "sp_OAGetErrorInfo",
        "sp_OAGetProperty",
        "sp_OAMethod",
        "sp_OASetProperty",
        "sp_OAStop"
    };

    /// <summary>
    /// Keys are matched against WithoutDatabase output, so only one- and two-part spellings are
    /// needed. Names with four or more parts are never reduced and so never match.
    /// </summary>
    private static readonly Dictionary<string, ImmutableList<string>> ParametersByProcedureName = new(StringComparer.OrdinalIgnoreCase)
    {
        ["SP_ADDEXTENDEDPROPERTY"] = AddExtendedPropertyParameters,
        [$"{SystemSchemaName}.{"SP_ADDEXTENDEDPROPERTY"}"] = AddExtendedPropertyParameters,
        [$"{DboSchemaName}.{"SP_ADDEXTENDEDPROPERTY"}"] = AddExtendedPropertyParameters
    };

    public static bool IsConvertedToHelper(string procedureName)
    {
        return procedureName is not null && ParametersByProcedureName.ContainsKey(WithoutDatabase(procedureName));
    }

    /// <summary>
    /// The pattern is not { IsEmpty: false } is true when the parameter list is null or empty.
    /// </summary>
    public static bool IsBuiltInWithoutSignature(IProcedureSymbol procedureSymbol, string procedureName)
    {
        // Symbol resolution owns built-in procedure identity. Syntax checks here would hide database-qualified routines
        // like MASTER.SYS.SP_ADDEXTENDEDPROPERTY and turn them back into ordinary user procedures.
        return procedureSymbol is { IsBuiltInElement: true } &&
            procedureSymbol.ParametersNameList is not { IsEmpty: false } &&
            !IsConvertedToHelper(procedureName);
    }

    public static bool TryGetParameterNames(string procedureName, out ImmutableList<string> parameterNames)
    {
        if (procedureName is not null && ParametersByProcedureName.TryGetValue(WithoutDatabase(procedureName), out parameterNames))
        {
            return true;
        }

        // A null or unknown name yields an empty list rather than null.
        parameterNames = ImmutableList<string>.Empty;
        return false;
    }

    public static string WithoutDatabase(string procedureName)
    {
        return string.Join('.', PartsWithoutDatabase(procedureName));
    }

    public static string AsSystemProcedureName(SqlName procedureName)
    {
        return string.Join('.', SystemProcedureNameParts(procedureName));
    }

    /// <summary>
    /// Examples: master.dbo.sp_who gives [sys, sp_who], db.dbo.sp_OAMethod gives [sys,
    /// sp_OAMethod], and db.s.p gives [s, p]. nameParts[^1] is always valid because
    /// UnquotedNameParts returns at least one part.
    /// </summary>
    public static string[] SystemProcedureNameParts(SqlName procedureName)
    {
        var nameParts = UnquotedNameParts(procedureName.GetName(NameFormat.Composed));
        var explicitlyMasterOwned = nameParts.Length == 3 &&
            nameParts[0].Equals(MasterDatabaseName, StringComparison.OrdinalIgnoreCase) &&
            nameParts[1].Equals(DboSchemaName, StringComparison.OrdinalIgnoreCase);

        // Double-dot names, master.dbo names and dbo-qualified system procedures
        // are mapped to the sys schema.
        if (procedureName is TSqlDoubleDotIdentifier || explicitlyMasterOwned || IsDboBoundSystemProcedureName(nameParts))
        {
            return [SystemSchemaName, nameParts[^1]];
        }

        return PartsWithoutDatabase(nameParts);
    }

    public static string AsRemoteSystemProcedureName(string remoteProcedureName)
    {
        var nameParts = UnquotedNameParts(remoteProcedureName);
        if (IsDboBoundSystemProcedureName(nameParts))
        {
            // Names that are not dbo-bound come back exactly as passed, quotes included.
            return string.Join(".", SystemSchemaName, nameParts[^1]);
        }

        return remoteProcedureName;
    }

    /// <summary>
    /// Splits on dots that lie outside "..." or [...] delimiters, then unwraps each part. Example:
    /// [a.b].dbo."x""y" gives a.b, dbo and x"y. An empty string yields one empty part, and an
    /// unclosed quote keeps the rest of the text in the last part.
    /// </summary>
    internal static string[] UnquotedNameParts(string name)
    {
        var parts = new List<string>();
        var start = 0;
        char? quote = null;
        for (var index = 0; index < name.Length; index++)
        {
            var character = name[index];
            if (quote is { } activeQuote)
            {
                if (character != activeQuote)
                {
                    continue;
                }

                // A doubled closing character, such as ]] inside brackets, is an escaped character
                // and does not end the quote.
                if (index + 1 < name.Length && name[index + 1] == activeQuote)
                {
                    index++;
                    continue;
                }

                quote = null;
                continue;
            }

            switch (character)
            {
                case '"':
                    quote = '"';
                    break;
                case '[':
                    quote = ']';
                    break;
                case '.':
                    parts.Add(name[start..index]);
                    start = index + 1;
                    break;
            }
        }

        parts.Add(name[start..]);
        return parts.ConvertAll(Undelimited).ToArray();
    }

    internal static string[] PartsWithoutDatabase(string procedureName)
    {
        return PartsWithoutDatabase(UnquotedNameParts(procedureName));
    }

    private static bool IsDboBoundSystemProcedureName(string[] nameParts)
    {
        return nameParts.Length is 2 or 3 &&
            nameParts[^2].Equals(DboSchemaName, StringComparison.OrdinalIgnoreCase) &&
            DboBoundSystemProcedureNames.Contains(nameParts[^1]);
    }

    private static string[] PartsWithoutDatabase(string[] nameParts)
    {
        // Only exactly three parts are treated as database.schema.name; one, two, or four or more
        // parts are returned as they are.
        return nameParts.Length == 3 ? [nameParts[1], nameParts[2]] : nameParts;
    }

    private static string Undelimited(string part)
    {
        // The delimiters are stripped only when both ends match, and doubled closing characters
        // inside are collapsed to one.
        return part.Length >= 2 && part[0] == '[' && part[^1] == ']'
            ? part[1..^1].Replace("]]", "]", StringComparison.Ordinal)
            : part.Length >= 2 && part[0] == '"' && part[^1] == '"'
                ? part[1..^1].Replace("\"\"", "\"", StringComparison.Ordinal)
                : part;
    }
}
