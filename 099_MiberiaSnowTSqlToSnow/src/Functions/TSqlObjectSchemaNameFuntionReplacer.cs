using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Default replacer for <c>OBJECT_SCHEMA_NAME(object ID)</c>, converted through the shared
/// bound-name replacement of its base class.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlObjectSchemaNameFuntionReplacer : TSqlFunctionToBindedExprName
{
    private const string OBJECTSCHEMANAME = "OBJECT_SCHEMA_NAME";

    protected override object SelectionKey => OBJECTSCHEMANAME;

    protected override bool ReplaceNode(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx,
        out SqlExprName result)
    {
        // The function name is passed on so the base class builds the bound name from it.
        return Replace(node, ctx, OBJECTSCHEMANAME, out result);
    }
}
