using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.RS.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.RSToSnow;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Converts the RS quoted-identifier conversion spelling "VARCHAR"(expr)
/// into a Snow VARCHAR cast of the operand, and drops "VARCHAR" from the
/// missing objects recorded on the source node and its parents.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSQuotedVarcharFunctionCastReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
{
    private const string VarcharFunctionName = "VARCHAR";

    /// <summary>
    /// The key limits this delegate to function calls selected by the VARCHAR name, before
    /// IsApplicable runs.
    /// </summary>
    protected override object SelectionKey => VarcharFunctionName;

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context) => IsQuotedVarcharConversion(node, context);

    protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // Missing-object entries are cleaned on the original node and all parents, so a converted
        // call is no longer reported as an unresolved VARCHAR object.
        DropTypeNameFromMissingObjects(ctx.OriginalNode as SqlFunctionExpr ?? node, ctx);
        // Safe to index because IsApplicable requires exactly one regular argument.
        return CastToVarchar(node.ArgumentList.Arguments[0].ToRegularArgument().Expr);
    }

    /// <summary>
    /// An operand that is already an unsized VARCHAR cast is returned as is, so no doubled cast
    /// appears; a sized VARCHAR cast is wrapped again.
    /// </summary>
    private static SqlExpr CastToVarchar(SqlExpr operand)
        => operand is SqlExplicitCast { DataType: SqlSimpleDataType { TypeAlias: { Kind: (Keyword)SqlTypeAlias.Varchar },
                DataTypeSize.HasValue: false } }
            ? operand
            : Sql.ExplicitCast(KeepPrecedence(operand),
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));

    /// <summary>
    /// Anything but an operand that already binds tighter than :: is
    /// wrapped in parentheses.
    /// </summary>
    private static SqlExpr KeepPrecedence(SqlExpr operand)
        => operand is SqlLiteralExpr or SqlSingleNameExpr or SqlQualifiedNameExpr
                or SqlFunctionExpr or SqlParenthesizedExpr or SqlExplicitCast
            ? operand
            : Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { operand });

    /// <summary>
    /// Matches the quoted "VARCHAR" spelling with exactly one regular
    /// argument, unless the call resolves to a user-defined function in
    /// the same or another schema.
    /// </summary>
    private static bool IsQuotedVarcharConversion(SqlFunctionExpr node, RSToSnowContext context)
        => node.Name is SqlSingleNameExpr { Name.Text: ['"', ..] } operand
            && RSQuotedVarcharType.IsVarchar(operand.Name.Text)
            && node.ArgumentList.Arguments.Count is 1
            && node.ArgumentList.Arguments[0].ToRegularArgument() is not null
            && !IsUserDefinedFunction(node, context);

    /// <summary>
    /// A user function named "VARCHAR", in this schema or another, must stay a call rather than
    /// become a cast.
    /// </summary>
    private static bool IsUserDefinedFunction(SqlFunctionExpr node, RSToSnowContext context)
        => context.TypeSolver.IsUserDefinedFunction(node,
               key => context.SymbolResolver.GetSymbol(key), out _)
           || (context.SymbolResolver as IRSSymbolResolver)?.HasCrossSchemaUserDefinedFunction(node) is true;

    private static void DropTypeNameFromMissingObjects(SqlFunctionExpr source, RSToSnowContext ctx)
    {
        // Entries compare without surrounding quotes and ignoring case, so both "VARCHAR" and
        // varchar are removed; a node with no list is skipped.
        void DropFrom(ICompound compound)
            => Decorations.GetMissingObjects(compound, ctx.ItemInstance)
                ?.RemoveWhere(missing => missing.Trim('"').Equals(VarcharFunctionName, StringComparison.OrdinalIgnoreCase));

        DropFrom(source);
        foreach (var parent in ctx.GetParents())
            DropFrom(parent);
    }
}
