/*
 * Turns a qualified name such as s.city into a semi-structured access expression when the left
 * part resolves to a Struct or VARIANT type. IsApplicable resolves that type through the context's
 * type solver and symbol resolver. NewNode then rebuilds the access from the left expression and
 * the right part's simple name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

#region HvStructFieldAccessReplacer
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvStructFieldAccessReplacer : SingleReplaceAstDelegate<SqlQualifiedNameExpr, SfSemiStructuredAccessExpression, HvToSnowContext>
{

    protected override bool IsApplicable(SqlQualifiedNameExpr node, HvToSnowContext context)
    {
        // An unqualified name has no left part to access into, so it is left as it is.
        if (node.Left is null)
        {
            return false;
        }
        // A type that cannot be resolved comes back null and falls to the false arm, as does any
        // type other than Struct or VARIANT. This keeps ordinary table.column names unchanged.
        var typeLeft = context.TypeSolver.GetType(node.Left, key => context.SymbolResolver.GetSymbol(key));
        return (typeLeft?.Value) switch
        {
            SqlType.Struct or SqlType.VARIANT => true,
            _ => false
        };
    }

    protected override SfSemiStructuredAccessExpression NewNode(SqlQualifiedNameExpr node, HvToSnowContext ctx)
    {
        // The left expression is reused as is, and the right part is re-created as a new simple
        // identifier. For example, s.city becomes an access on s with the field name city.
        return Sf.SemiStructuredAccessExpression(node.Left, Sql.SimpleName(Sql.Ident(node.Right.GetName(NameFormat.Simple))));
    }
}
#endregion
