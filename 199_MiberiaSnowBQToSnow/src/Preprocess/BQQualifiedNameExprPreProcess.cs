/*
 * Detects whether a WHERE clause refers to a struct-typed column. While the struct manager's WHERE
 * nesting level is above -1, each qualified name is resolved, and if its symbol has a struct type,
 * WhereHasStructColumns is set.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQQualifiedNameExprPreProcess : BaseSearchAstDelegate<SqlQualifiedNameExpr, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlQualifiedNameExpr node, BQToSnowPreProcessContext ctx)
        {
            StructPreprocessManager manager = ctx.StructPreprocessManager;
            // Names are checked only when a manager exists, the level is above -1 and no struct
            // column has been found yet, so the lookups stop after the first hit.
            return manager is not null
                && manager.WhereClauseNestingLevel > -1
                && !manager.WhereHasStructColumns;
        }

        protected override void EnterNodeLogic(SqlQualifiedNameExpr node, BQToSnowPreProcessContext ctx)
        {
            // Unresolved names give null and leave the flag unchanged.
            if (ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(node.GetName(NameFormat.SimpleQualified))?.Type is SqlStructSymbolType)
            {
                ctx.StructPreprocessManager.WhereHasStructColumns = true;
            }
        }
    }
}
