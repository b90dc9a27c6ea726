/*
 * Inside a WHERE clause not yet known to reference a struct, resolves each bare name and flags the
 * clause once a name's symbol has a struct type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQSingleNameExprPreProcess : BaseSearchAstDelegate<SqlSingleNameExpr, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowPreProcessContext ctx)
        {
            var context = ctx.StructPreprocessManager;
            // A nesting level of -1 means no WHERE clause is open. Once the flag is set, further
            // names are skipped until BQWhereClausePreProcess exits the clause and clears it.
            return context is not null && context.WhereClauseNestingLevel > -1 && !context.WhereHasStructColumns;
        }

        protected override void EnterNodeLogic(SqlSingleNameExpr node, BQToSnowPreProcessContext ctx)
        {
            var name = node.GetName(NameFormat.Normalized);
            var symbol = ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ISqlTypeSymbol>(name);
            if (symbol is not null && symbol.Type is SqlStructSymbolType)
            {
                ctx.StructPreprocessManager.WhereHasStructColumns = true;
            }
        }
    }
}
