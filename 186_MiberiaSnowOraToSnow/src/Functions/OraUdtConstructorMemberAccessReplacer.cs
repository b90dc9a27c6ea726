#nullable disable
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Handles <c>UDT_TYPE(...).field</c> when <c>UDT_TYPE</c> is a structured object type.
/// The owner is a <see cref="SqlFunctionExpr"/> constructor call; the member is a field
/// name. The result is rewritten as a semi-structured access over an
/// <c>OBJECT_CONSTRUCT_KEEP_NULL</c> cast to the type, whose keys are the type's field
/// names paired with the constructor arguments.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraUdtConstructorMemberAccessReplacer : OraSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    /// <summary>
    /// Selection key this replacer responds to.
    /// </summary>
    protected override object SelectionKey => "FunctionOwnerMemberAccess";

    /// <summary>
    /// Runs in procedural context only; the constructor replacer declines exactly these calls, so
    /// the two never both rewrite the same node.
    /// </summary>
    protected override bool IsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
    {
        // Only constructor calls owning a member access in procedural context go through
        // here; collection variables are left to other replacers.
        if (!context.ProceduralContext.To(TargetLanguages.SQL)
            || node.Owner is not SqlFunctionExpr functionExpr
            || functionExpr.Name is not ISqlName nameExpr
            || OraCollectionHelper.TryGetCollectionVariableCategory(functionExpr.Name, context, out _, out _))
            return false;

        string typeName = nameExpr.GetName(NameFormat.CaseInsensitive);
        return OraRecordsUtils.IsStructuredCustomType(typeName, context.SymbolResolver, out _);
    }

    protected override SqlExpr NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
    {
        // IsApplicable has already checked this shape; the guard keeps the method from throwing if
        // it is reached another way.
        SqlFunctionExpr functionExpr = node.Owner as SqlFunctionExpr;
        if (functionExpr?.Name is not ISqlName nameExpr)
            return node;

        string typeName = nameExpr.GetName(NameFormat.CaseInsensitive);

        // Pull the type's field names from the symbol so the OBJECT_CONSTRUCT_KEEP_NULL keys
        // match the struct definition.
        ISqlMemberNamesSymbol memberNames = (ctx.SymbolResolver.GetSymbol(
            SqlSymbolKeyFactory.Instance.CreateKey(typeName))
            as ISqlCustomTypeSymbol)?.Kind as ISqlMemberNamesSymbol;

        // Each argument pairs with the field at the same position, so a count mismatch cannot be
        // mapped and falls back to a warning below.
        Sequence<SqlArgumentBase, SqlComma> callArgs = functionExpr.ArgumentList.Arguments;
        ImmutableList<string> typeElementNames = memberNames?.TypeElementNameList;
        if (typeElementNames == null
            || !OraRecordsUtils.TryGetStructuredObjectFieldKeys(typeElementNames, out var fieldKeys)
            || callArgs.Count != fieldKeys.Count)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FunctionDefaultMapping,
                CommentPos.Right);
            return node;
        }

        SqlName memberRaw = node.Member;
        string member = OraRecordsUtils.GetStructuredObjectFieldKey(memberRaw.GetName(NameFormat.CaseInsensitive));
        // Case-insensitive lookup: Oracle identifiers are case-insensitive.
        int index = fieldKeys.FindIndex(field => string.Equals(field, member, System.StringComparison.OrdinalIgnoreCase));
        // A member name not among the type's fields leaves the access untouched with a warning
        // rather than guessing a key.
        if (index < 0)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FunctionDefaultMapping,
                CommentPos.Right);
            return node;
        }

        // Keys and values alternate, so N arguments yield 2N construct arguments; for a two-field
        // type, ('ID', 1, 'NAME', 'X').
        var wrappedArgs = new List<SqlArgumentBase>();
        for (int i = 0; i < callArgs.Count; i++)
        {
            wrappedArgs.Add(Sql.Argument(Sql.LiteralExpr(fieldKeys[i])));
            wrappedArgs.Add(Sql.Argument(callArgs[i]));
        }
        Sequence<SqlArgumentBase, SqlComma> wrappedSeq = Sequence.Create<SqlArgumentBase, SqlComma>(wrappedArgs);
        SqlArgumentList wrappedList = SqlEmit.Instance.ArgumentList(wrappedSeq);

        SqlFunctionExpr objectConstruct = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("OBJECT_CONSTRUCT_KEEP_NULL")),
            wrappedList);
        // The constructed object is cast to the user-defined type and the requested field
        // is pulled out with a semi-structured access.
        return Sf.SemiStructuredAccessExpression(
            Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(
                Sql.ExplicitCast(objectConstruct,
                    Sql.UserDefinedType(Sql.SimpleName(Sql.Ident(typeName)))))),
            Sql.SimpleName(Sql.Ident(typeElementNames[index])));
    }
}
