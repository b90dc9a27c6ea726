/*
 * Rewrites a one-argument DBMS_LOB.GETLENGTH call into LENGTH over the same operand when the
 * operand's type is CHAR, VARCHAR or CLOB. The Oracle type solver supplies that type first. If the
 * solver gives none and the operand is a plain name, the type comes from integer hints read from
 * decorations on the item's source builder. A call whose type stays unknown or falls outside the
 * set keeps its form and gets an issue decoration.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Oracle <c>DBMS_LOB.GETLENGTH(data)</c> → Snowflake <c>LENGTH(data)</c>.
/// Character-only; <c>BLOB</c>/<c>BFILE</c> are not valid operands in the Snowflake side.
/// </summary>
[Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraDbmsLobGetLengthFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    /// <summary>
    /// Used both by the check in NewNode and by the hint filter, so a type admitted here is
    /// admitted on both paths.
    /// </summary>
    private static readonly HashSet<SqlType> CharacterAndLobTypes = new()
    {
        SqlType.Char,
        SqlType.Varchar,
        SqlType.Clob,
    };

    public override PriorityLevel SCPriority => Common.PriorityLevel.OverrideAll;

    protected override object SelectionKey => GetLength;

    /// <summary>
    /// Evaluates to "GETLENGTH", the part after the dot; IsApplicable checks the DBMS_LOB qualifier
    /// separately.
    /// </summary>
    private static string GetLength => "DBMS_LOB.GETLENGTH".Split('.')[1];

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // Requires exactly one argument and a first name part equal to DBMS_LOB in any letter
        // case, so an unqualified GETLENGTH is not matched.
        return node.ArgumentList.Arguments.Count == 1
            && node.Name is SqlMemberAccessExpr accessExpr
            && accessExpr.Names.FirstOrDefault()?.Equals("DBMS_LOB", System.StringComparison.OrdinalIgnoreCase) == true;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        SqlArgumentBase operand = node.ArgumentList.Arguments[0];
        SqlType? operandType = ResolveOperandSqlType(operand, ctx);

        // A null type means neither the solver nor the hints produced one.
        if (operandType is null || !CharacterAndLobTypes.Contains(operandType.Value))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PositionalArgsInFunction, default,
                (node.Name as SqlExprName)?.GetName(NameFormat.WithoutSchema) ?? string.Empty);
            return node;
        }

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("LENGTH"),
            Sql.ArgumentList(
                new List<SqlArgumentBase> { operand }, default)).Copy(null, null, ctx);
    }

    /// <summary>
    /// Resolves the operand's type with the type solver; when that fails and the operand is a name,
    /// falls back to the LOB column types recorded on the item's source.
    /// </summary>
    private static SqlType? ResolveOperandSqlType(SqlArgumentBase operand, OraToSnowContext ctx)
    {
        SqlSymbolType? resolved = OraTypeSolver.Instance.GetType(
            operand,
            key => ctx.SymbolResolver.GetSymbol(key));
        // A solved type is returned as it is, even when it is outside the set; NewNode does the
        // filtering.
        if (resolved is { Value: var v })
            return v;

        // Hints are keyed by name, so only a plain name operand can use them.
        if (FunctionArgumentUtils.ToRegularArgument(operand)?.Expr is not SqlExprName simpleName)
            return null;

        var embeddedTypes = ReadEmbeddedLobColumnTypes(ctx.ItemInstance);
        if (embeddedTypes is null)
            return null;

        return TryGetHintedLobType(embeddedTypes, simpleName, out SqlType hintedType)
            ? hintedType
            : null;
    }

    /// <summary>
    /// Looks the hint up by the name without its schema first; otherwise by the raw name
    /// when that differs from it.
    /// </summary>
    private static bool TryGetHintedLobType(
        Dictionary<string, int> hints,
        SqlExprName name,
        out SqlType hintedType)
    {
        hintedType = default;
        string canonical = name.GetName(NameFormat.WithoutSchema);
        // A hit on the name without its schema decides the result, even when the hint is rejected;
        // the raw name is not tried after such a hit.
        if (hints.TryGetValue(canonical, out int hintValue))
            return TryAcceptLobHint(hintValue, out hintedType);

        string rawName = name.GetName(NameFormat.Raw);
        // Skips a second lookup that would only repeat the first.
        if (string.IsNullOrEmpty(rawName) || string.Equals(rawName, canonical, StringComparison.OrdinalIgnoreCase))
            return false;

        return hints.TryGetValue(rawName, out hintValue)
            && TryAcceptLobHint(hintValue, out hintedType);
    }

    private static bool TryAcceptLobHint(int hinted, out SqlType hintedType)
    {
        // The hint holds the enum's integer value, and any value outside the set, such as BLOB,
        // gives false with the default type.
        var candidate = (SqlType)hinted;
        if (!CharacterAndLobTypes.Contains(candidate))
        {
            hintedType = default;
            return false;
        }

        hintedType = candidate;
        return true;
    }

    private static Dictionary<string, int>? ReadEmbeddedLobColumnTypes(Zenletia.Common.AST.IDecorable instance)
    {
        // Hints exist only when the item is a source builder; any other item gives no hints.
        if (instance is not Zenletia.Common.AST.AstSourceBuilder sourceBuilder)
            return null;

        return Assessment.Decorations.AssessmentDecorations.GetEmbeddedLobColumnTypes(
            sourceBuilder.Root,
            sourceBuilder);
    }
}
