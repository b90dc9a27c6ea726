using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Microsoft.CodeAnalysis;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Resolves the cross-join operands of a joined filter to their artifacts.
/// The SQL's own dialect delimits the column read
/// (`[Salary]`, `` `Name` ``, `"Name"`), and the artifact name is the table's DDL name when
/// the schema fallback resolves one, otherwise the table name qualified through
/// `QualifyWithDatabase`.
/// </summary>
[Export(typeof(IEtlJoinedFilterOperandResolver))]
public sealed class EtlJoinedFilterOperandResolver : IEtlJoinedFilterOperandResolver
{
    private readonly EtlSchemaFallbackResolver ddl;

    [ImportingConstructor]
    public EtlJoinedFilterOperandResolver(EtlSchemaFallbackResolver ddl)
    {
        this.ddl = ddl;
    }

    /// <summary>
    /// Every column operand of the condition, decoded from the condition's printed text, its
    /// artifact named through the condition's declaring table.
    /// </summary>
    public IReadOnlyDictionary<string, ResolvedColumnRef> Resolve(
        SqlExpr condition,
        EtlEmbeddedJoinedFilter joined,
        string? database,
        Func<string, string, ResolvedColumnRef> operand)
    {
        // Operands are keyed case-insensitively by their written form, so "E.Salary" and
        // "e.salary" share one entry.
        var columns = new Dictionary<string, ResolvedColumnRef>(StringComparer.OrdinalIgnoreCase);
        // A condition that prints to null is scanned as empty text.
        string text = NodePrinter.PrettyPrint(condition)?.Trim() ?? string.Empty;
        foreach ((string bare, string written) in EtlBranchPredicate.ReferencedOperands(condition, text))
        {
            // TryAdd keeps the first resolution of a repeated operand, so later occurrences never
            // call the operand factory's result into the map.
            columns.TryAdd(written, operand(bare, OperandTable(bare, written, joined, database)));
        }

        return columns;
    }

    public string ArtifactName(string table, string? database)
    {
        return ddl.ResolveDdlName(table, database) ?? EtlTableIdentity.QualifyWithDatabase(table, database);
    }

    /// <summary>
    /// One artifact per column, first resolution wins: a covered condition reads each feed
    /// operand once, and a feed resolves to the same artifact through both qualified operands
    /// (<c>d.Salary</c>, <c>e.Salary</c>), which would otherwise double its column list.
    /// </summary>
    internal static List<ResolvedColumnRef> DistinctColumns(IEnumerable<ResolvedColumnRef> columns)
    {
        return columns
            .GroupBy(column => column.Table + "\u001f" + column.Column, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.First())
            .ToList();
    }

    /// <summary>
    /// The table a cross-join operand resolves against: its own qualifier
    /// (<c>d.Salary</c>) bound through the filter's qualifiers, or an unqualified operand read
    /// against the DDL of the filter's tables, the declaring table being the single one whose
    /// columns declare it.
    /// </summary>
    private string? OperandTable(string bare, string written, EtlEmbeddedJoinedFilter joined, string? database)
    {
        // Delimiters are stripped before splitting, so "[d].[Salary]" reads as qualifier "d".
        string text = written.StripIdentifierDelimiters().Trim();
        // LastIndexOf keeps a multi-part qualifier whole: for "db.d.Salary" the qualifier looked
        // up is "db.d".
        int dot = text.LastIndexOf('.');
        // A dot at position 0 leaves no qualifier, so such an operand is treated as unqualified.
        string? table = dot > 0
            ? joined.Qualifiers.GetValueOrDefault(text[..dot])
            : DeclaringTable(joined.Tables, bare, database);
        // An operand with no known qualifier or no single declaring table resolves to a null
        // table.
        return table is null ? null : ArtifactName(table, database);
    }


    private string? DeclaringTable(IReadOnlyList<string> tables, string column, string? database)
    {
        string bare = column.StripIdentifierDelimiters().Trim();
        var declaring = tables
            .Where(table => ddl.ResolveDdlTable(table, database) is { } schema
                && schema.Symbols.OfType<IColumnSymbol>().Any(declared => declared.Name.StripIdentifierDelimiters().Trim()
                    .Equals(bare, StringComparison.OrdinalIgnoreCase)))
            .ToList();
        // Zero declaring tables or an ambiguous column declared by two or more tables both give
        // null; a table whose DDL does not resolve never counts.
        return declaring.Count == 1 ? declaring[0] : null;
    }
}
