using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// The canonical language-neutral type classifier. A declared source type
/// classifies to one type category through <see cref="Classify"/>, anchored
/// on the symbol's <see cref="SqlType"/>, with the language's mappings
/// supplying each category's members and implicit facets.
/// </summary>
public static class TestbedTypeClassifier
{
    /// <summary>
    /// The implicit character width of SQL Server <c>SYSNAME</c>, the
    /// <c>nvarchar(128)</c> identifier type.
    /// </summary>
    public const int SysnameWidth = 128;

    private const string SysnameName = "sysname";

    /// <summary>
    /// The category a declared or observed <c>type</c> belongs to. A binary
    /// type is subtracted out of the string bucket, so no two primary
    /// predicates overlap; every other category takes a single set lookup.
    /// </summary>
    public static TestbedTypeCategory Classify(SqlSymbolType? type, ILanguageMappings mappings)
    {
        // A null type or a type with no resolved value yields the default category, with every
        // flag false.
        if (type?.Value is not { } value)
        {
            return default;
        }

        // A type with an implicit binary length is binary and nothing else.
        if (mappings.ImplicitBinaryLength(value) is not null)
        {
            // An implicit binary length decides on its own: any string, numeric or other
            // membership the mappings also list is ignored.
            return new TestbedTypeCategory(
                IsNumber: false, IsInteger: false, IsString: false, IsDate: false,
                IsDatetime: false, IsBoolean: false, IsBinary: true, IsTime: false,
                IsXml: false);
        }

        // Binary membership is taken once and subtracted from the string flag, so a type listed as
        // both a string and a binary type classifies as binary only.
        var binary = mappings.BinaryTypes.Contains(value);
        return new TestbedTypeCategory(
            mappings.IntegerTypes.Contains(value),
            mappings.NumericTypes.Contains(value),
            mappings.StringTypes.Contains(value) && !binary,
            // A time-of-day is not a date — test it apart from the date.
            mappings.DatetimeTypes.Contains(value),
            mappings.TimestampFamilyTypes.Contains(value),
            mappings.BooleanTypes.Contains(value),
            binary,
            mappings.TimeOfDayTypes.Contains(value),
            mappings.XmlTypes.Contains(value));
    }

    /// <summary>
    /// The resolved width and scale of a declared type. A declared width
    /// stands as stated; where the declaration states none, the language's
    /// implicit numeric facets apply, then its implicit binary length;
    /// otherwise the declared pair returns unchanged.
    /// </summary>
    public static (int? Width, int? Scale) ResolveFacets(
        ITypeSize? declaredSize,
        SqlSymbolType? type,
        ILanguageMappings mappings)
    {
        var declared = ReadDeclaredSize(declaredSize);
        // A declared width wins outright, and its declared scale, even a null one, comes with it.
        if (declared.Width is not null)
        {
            return declared;
        }

        // Implicit numeric facets are tried before the implicit binary length, so a type that has
        // both takes the numeric pair.
        if (mappings.ImplicitNumericFacets(type?.Value) is { } implicitFacets)
        {
            var (width, scale) = implicitFacets;
            return (width, scale);
        }

        if (mappings.ImplicitBinaryLength(type?.Value) is { } binaryLength)
        {
            // An implicit binary length gives only a width; scale stays null.
            return (binaryLength, null);
        }

        // Reached only when the declared width is null, so this returns null width with whatever
        // scale was declared.
        return declared;
    }

    /// <summary>
    /// The representable numeric range of a type's implicit numeric facets,
    /// or <c>null</c> when the language attaches none.
    /// </summary>
    public static (string Low, string High)? ImplicitNumericRange(
        SqlSymbolType? type,
        ILanguageMappings mappings)
    {
        if (mappings.ImplicitNumericFacets(type?.Value) is not { } arms)
        {
            return default;
        }

        var (width, scale) = arms;
        // The range comes from the width and scale the language implies, not from any declared
        // size.
        return mappings.RepresentableDomain(type?.Value, width, scale);
    }

    private static (int? Width, int? Scale) ReadDeclaredSize(ITypeSize? size)
    {
        if (size is null)
        {
            return (null, null);
        }

        int? width = null;
        // A negative precision or scale counts as undeclared and leaves that facet null.
        if (size.HasPrecision && size.Precision >= 0)
        {
            width = (int)size.Precision;
        }

        int? scale = null;
        if (size.HasScale && size.Scale >= 0)
        {
            scale = (int)size.Scale;
        }

        return (width, scale);
    }

    /// <summary>
    /// Whether the source language is the Transact-SQL family (SQL Server
    /// or Azure Synapse).
    /// </summary>
    public static bool IsTransactFamily(string? sourceLanguage) =>
        string.Equals(sourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(sourceLanguage, "AzureSynapse", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The native value range of a small integer <paramref name="value"/>:
    /// <c>TINYINT</c> is <c>0</c>–<c>255</c> under the Transact family and
    /// <c>-128</c>–<c>127</c> elsewhere; <c>BYTEINT</c>, <c>SMALLINT</c> and
    /// <c>INT</c> / <c>INTEGER</c> have fixed signed ranges. Any other type
    /// returns <c>null</c>.
    /// </summary>
    public static (long Min, long Max)? IntegerRange(SqlType value, string? sourceLanguage)
    {
        var transact = IsTransactFamily(sourceLanguage);
        return value switch
        {
            SqlType.Tinyint when transact => (0, 255),
            SqlType.Tinyint or SqlType.Byteint => (-128, 127),
            SqlType.Smallint => (-32768, 32767),
            SqlType.Int or SqlType.Integer => (-2147483648, 2147483647),
            _ => null,
        };
    }

    /// <summary>
    /// Whether a resolved type is the Transact-family <c>sysname</c> — the
    /// identifier builtin (<c>sysname</c> = <c>nvarchar(128) NOT NULL</c>)
    /// whose source declaration carries no width (see
    /// <see cref="SysnameWidth"/>). The name matches case-insensitively
    /// with any surrounding quotes removed. Scoped to
    /// <see cref="IsTransactFamily"/> sources: no other language defines
    /// <c>sysname</c>.
    /// </summary>
    public static bool IsSysname(SqlSymbolType? type, string? sourceLanguage) =>
        IsTransactFamily(sourceLanguage) &&
        type is not null &&
        string.Equals(type.Name.Trim('"'), SysnameName, StringComparison.OrdinalIgnoreCase);
}
