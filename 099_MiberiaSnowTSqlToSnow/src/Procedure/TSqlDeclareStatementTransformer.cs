/*
 * Splits a T-SQL DECLARE statement into its individual declaration items and routes each one to
 * the target slot through the target utility.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlDeclareStatementTransformer : TSqlBaseTransformer<SqlDeclareStatement, TSqlToJSContext>
{
    protected override void Transform(SqlDeclareStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Assumes the body is a comma list of declaration items. Any other body type makes the
        // cast throw InvalidCastException.
        var declarations = ((SqlDeclarationItemCommaList)(SqlDeclareStatementBody)node.Value).List;

        foreach (var declaration in declarations)
        {
            TargetUtils.SetTarget(declaration, target, ctx);
        }
    }
}
