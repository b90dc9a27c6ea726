/*
 * Decorates each evaluation operation met while ctx.QueryWithSysForeignKeyLevel is positive.
 * TSqlForeignKeyInSysTablesPreprocess raises and lowers that counter around the queries it
 * accepts, so only predicates inside them are marked.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.ForeignKeyInSysTablesPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlForeignKeyInSysTablesConditionalPreprocess
    : BaseSearchAstDelegate<SqlEvaluationOperation, TSqlPreProcessContext>
{
    protected override void Visit(SqlEvaluationOperation node, TSqlPreProcessContext ctx)
    {
        if (ctx.QueryWithSysForeignKeyLevel > 0)
            TSqlDecorations.SetSysTableForeignKeys(node, ctx.ItemInstance);
    }
}
