/*
 * Replaces the pseudo type ANYELEMENT with VARIANT when it sits in a parameter declaration under
 * CREATE FUNCTION. IsApplicable filters the node by its ancestors, and NewNode builds the
 * replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.RS.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.RSToSnow;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Maps the RS-only pseudo type ANYELEMENT to Snow VARIANT only in executable
/// function-parameter declarations.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSAnyElementFunctionParameterReplacer : SingleReplaceAstDelegate<PgPseudoTypes, SqlDataType, RSToSnowContext>
{
    protected override bool IsApplicable(PgPseudoTypes node, RSToSnowContext context)
    {
        // Both ancestor checks must hold, so ANYELEMENT elsewhere is left unchanged.
        return node.Alias.Kind == Miberia.Pg.Sql.Ast.Keyword.Anyelement &&
            context.GetParents()
                .HasOfType<SqlParameterDeclarationValue>(context) &&
            context.GetParents()
                .HasOfType<SqlCreateFunction>(context);
    }

    protected override SqlDataType NewNode(
        PgPseudoTypes node,
        RSToSnowContext context)
    {
        // The input node's details are not used: every match becomes a plain VARIANT with no size.
        return Sql.VariantType();
    }
}
