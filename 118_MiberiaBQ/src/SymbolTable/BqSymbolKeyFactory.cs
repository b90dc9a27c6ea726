/*
 * Key factory for BigQuery created once on first use. It is built with new BigQuery mappings and
 * the BigQuery type solver, and it overrides the quoted-name pattern.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.BQ.SymbolTable;

public class BqSymbolKeyFactory : SqlSymbolKeyFactory
{
    private static BqSymbolKeyFactory instance;

    public static BqSymbolKeyFactory Instance => instance ??= new BqSymbolKeyFactory();

    public override AnsiTypeSolver TypeSolver => BQTypeSolver.Instance;

    /// <summary>
    /// Verbatim regex matching one or more word characters, '-', '#', '$', '{' or '}'.
    /// </summary>
    protected override string ExpectedQuotedPattern => @"[\w\-#${{}}]+";

    private BqSymbolKeyFactory() : base(new BQMappings())
    {
    }
}
