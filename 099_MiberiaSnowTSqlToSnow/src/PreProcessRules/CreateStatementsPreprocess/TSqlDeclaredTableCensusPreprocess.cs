/*
 * Reads each created table's name through TSqlDeclaredName, records it in the injected superseded
 * declaration census, and then continues with the base visit.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess;

/// <summary>
/// Registers the names of created tables with the superseded declaration census.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlDeclaredTableCensusPreprocess(ITSqlSupersededDeclarationCensus census)
    : BaseSearchAstDelegate<SqlCreateTable, TSqlPreProcessContext>
{
    private readonly ITSqlSupersededDeclarationCensus census = census;

    protected override void Visit(SqlCreateTable node, TSqlPreProcessContext ctx)
    {
        // No CREATE TABLE node is filtered out here, so each visited one is recorded.
        census.RecordDeclaredTable(TSqlDeclaredName.Read(node.TableName));
        base.Visit(node, ctx);
    }
}
