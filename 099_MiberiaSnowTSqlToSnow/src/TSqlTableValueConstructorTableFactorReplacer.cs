using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableValueConstructorTableFactorReplacer
    : TSqlSingleReplaceAstDelegate<TSqlTableValueConstructorTableFactor, SqlTableFactor, TSqlToSnowContext>
{
    protected override bool IsApplicable(TSqlTableValueConstructorTableFactor node, TSqlToSnowContext context)
    {
        // VALUES lists are matched only under a FROM clause; the node is returned unchanged, so
        // any flagging comes from the base class.
        return context.GetParents().HasOfType<SqlFromClause>(context);
    }

    /// <summary>
    /// Returns the node unchanged - the replacer is not expected to modify the node,
    /// but it must implement the abstract method from base class.
    /// </summary>
    protected override TSqlTableValueConstructorTableFactor NewNode(TSqlTableValueConstructorTableFactor node, TSqlToSnowContext context)
    {
        return node;
    }
}
