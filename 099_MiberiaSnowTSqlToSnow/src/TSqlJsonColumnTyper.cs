/*
 * Maps a T-SQL declared type to a testbed JSON column. Column reduces the type name to an
 * upper-case base, resolves a symbol type through the optional analyzer, lets
 * TestbedTypeClassifier pick the category and length/scale facets, and rebuilds a normalized
 * spelling. NumberConversion reuses Column on a bare target type and adds integer bounds only for
 * integer categories. No state is kept between calls; every input comes from the arguments and the
 * typing context.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Carries the language mappings, type analyzer and source language used to type generated json columns.
/// </summary>
public sealed record TSqlJsonColumnTypeContext(
    ILanguageMappings Mappings,
    SqlTypeAnalyzer? TypeAnalyzer,
    string SourceLanguage);

/// <summary>
/// Turns a T-SQL declared type into a generated json table column and numeric conversion bounds.
/// </summary>
[Export(typeof(ITSqlJsonColumnTyper))]
public sealed class TSqlJsonColumnTyper : ITSqlJsonColumnTyper
{
    private const string MaxSize = "MAX";

    public TestbedJsonColumn Column(
        string name,
        string path,
        SqlDataType type,
        bool asJson,
        TSqlJsonColumnTypeContext typing)
    {
        string baseName = BaseName(type);
        ITypeSize? size = type?.GetSize();
        SqlSymbolType? resolved = SymbolType(type, typing);
        // Fallback category for a type with no readable base name; only its third flag is set.
        TestbedTypeCategory category = new(
            false, false, true, false, false, false, false, false, false);
        if (baseName.Length > 0)
        {
            category = TestbedTypeClassifier.Classify(resolved, typing.Mappings);
        }
        (int? Length, int? Scale) bounds = TestbedTypeClassifier.ResolveFacets(
            size, resolved, typing.Mappings);
        int? length = bounds.Length;
        int? scale = bounds.Scale;
        // A sysname type is forced to a string category of length 128, whatever the classifier
        // returned.
        if (TestbedTypeClassifier.IsSysname(resolved, typing.SourceLanguage))
        {
            category = category with { IsString = true };
            length = 128;
        }
        string? spelling = null;
        // A nameless type gets a null spelling.
        if (baseName.Length > 0)
        {
            spelling = Spelling(baseName, size);
        }
        return new TestbedJsonColumn(
            name,
            path,
            spelling,
            category.IsInteger,
            category.IsNumber,
            category.IsString,
            category.IsDate,
            category.IsDatetime,
            category.IsBoolean,
            category.IsBinary,
            length,
            scale,
            asJson);
    }

    public TestbedJsonConversion? NumberConversion(
        SqlDataType target,
        TSqlJsonColumnTypeContext typing)
    {
        // Name and path are empty because only the typing of the column is used here. Non-numeric
        // targets give null.
        TestbedJsonColumn column = Column(
            string.Empty, string.Empty, target, false, typing);
        if (!column.IsNumber && !column.IsInteger)
        {
            return null;
        }
        (long Minimum, long Maximum)? range = null;
        // Bounds come only for integer categories and need a resolved SqlType. With no type
        // analyzer, Minimum and Maximum stay null.
        if (column.IsInteger)
        {
            SqlType? sqlType = SymbolType(target, typing)?.Value;
            if (sqlType is { } integer)
            {
                range = TestbedTypeClassifier.IntegerRange(
                    integer, typing.SourceLanguage);
            }
        }
        return new TestbedJsonConversion(
            column.Type,
            column.IsInteger,
            column.IsNumber,
            column.Precision,
            column.Scale,
            range?.Minimum,
            range?.Maximum);
    }

    /// <summary>
    /// Returns null when there is no type or no analyzer. Classification then runs on a null
    /// resolved type.
    /// </summary>
    private static SqlSymbolType? SymbolType(
        SqlDataType? type, TSqlJsonColumnTypeContext typing)
    {
        if (type is null || typing.TypeAnalyzer is null)
        {
            return null;
        }
        // Typed as the interface so CreateType receives the ISqlDataType contract.
        ISqlDataType contract = type;
        return typing.TypeAnalyzer.CreateType(contract);
    }

    /// <summary>
    /// For a friendly name such as "[decimal](10, 2)", the text is cut at '(' to "[decimal]",
    /// trimmed of brackets and upper-cased to "DECIMAL". An empty name yields "".
    /// </summary>
    private static string BaseName(SqlDataType? type)
    {
        string raw = type?.GetName(NameFormat.FriendlyName)?.Trim() ?? string.Empty;
        int length = raw.IndexOf('(', StringComparison.Ordinal);
        if (length >= 0)
        {
            raw = raw[..length];
        }
        return raw.Trim().Trim('[', ']').ToUpperInvariant();
    }

    /// <summary>
    /// Examples: a null size gives "VARCHAR". A size without precision gives "VARCHAR(MAX)".
    /// Precision 10 gives "DECIMAL(10)". Precision 10 with scale 2 gives "DECIMAL(10,2)". The casts
    /// to int truncate the facet values.
    /// </summary>
    private static string Spelling(string typeName, ITypeSize? size)
    {
        if (size is null || !size.HasPrecision)
        {
            return size is null ? typeName : typeName + "(MAX)";
        }
        if (!size.HasScale)
        {
            return $"{typeName}({(int)size.Precision})";
        }
        return $"{typeName}({(int)size.Precision},{(int)size.Scale})";
    }
}
