/*
 * Rewrites a method call on a hierarchyid value, such as @h.GetAncestor(n), @h.GetLevel() or
 * @h.ToString(), into a Snowflake function call or into the receiver itself. IsApplicable accepts
 * a call only when its name is qualified and the type solver infers its left side as hierarchyid.
 * NewNode then looks the bare method name up in TranslateHierarchyFunctions, moves the receiver
 * into the first argument, and tags the new call with the mapped return type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Methods of an hierarchyid instance will be replaced with the equivalent methods.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlHierarchyFunctionsReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// The keys are upper case, but the dictionary below compares ignoring case, so GetAncestor and
    /// getancestor resolve to the same entry.
    /// </summary>
    private const string GetAncestor = "GETANCESTOR";
    private const string GetLevel = "GETLEVEL";
    private const string ToString = "TOSTRING";

    /// <summary>
    /// Gives each method its Snowflake function and the result type recorded on the rewritten call;
    /// a name ending in _UDF is resolved through the UDF manager in NewNode.
    /// </summary>
    private static readonly Dictionary<
        string,
        (string SnowFlakeFunctionName, SqlTypeAlias ReturnTypeAlias)
    > TranslateHierarchyFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        // <expr>.GetAncestor(<n>)  ->  HIERARCHY_GET_ANCESTOR_UDF(<expr>, <n>)
        { GetAncestor, ("HIERARCHY_GET_ANCESTOR_UDF", SqlTypeAlias.Varchar) },
        // <expr>.GetLevel()        ->  HIERARCHY_GET_LEVEL_UDF(<expr>)
        { GetLevel, ("HIERARCHY_GET_LEVEL_UDF", SqlTypeAlias.Int) },
        // <expr>.ToString()        ->  <expr>
        // An empty function name drops the method call.
        { ToString, (string.Empty, SqlTypeAlias.Varchar) },
    };

    public override PriorityLevel SCPriority => PriorityLevel.Default;

    /// <summary>
    /// Both the bare and the bracketed spelling of each of the three methods are listed, so
    /// [GetLevel]() is selected as well as GetLevel().
    /// </summary>
    protected override object[] GetSelectionKeys() =>
        [GetAncestor, $"[{GetAncestor}]", GetLevel, $"[{GetLevel}]", ToString, $"[{ToString}]"];

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Only a dotted call like @h.GetLevel() has a receiver on the left; an unqualified call is
        // rejected.
        if (node.Name is not TSqlQualifiedNameExpr { Left: var receiver })
        {
            return false;
        }

        var typeSolver = (AnsiTypeSolver)TSqlTypeSolver.Instance;
        var type = typeSolver.GetType(receiver, key => context.SymbolResolver.GetSymbol(key));
        // An unresolved type (null) or any type other than hierarchyid rejects the call.
        return type is { Value: SqlType.HierarchyId };
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var qualifiedName = (TSqlQualifiedNameExpr)node.GetName();
        var methodName = qualifiedName.Right.GetName().Trim('[', ']');
        List<SqlArgumentBase> arguments = [];

        // The method name has its brackets removed above, because the dictionary keys
        // have none.
        var snowFlakeFunctionName = TranslateHierarchyFunctions[methodName].SnowFlakeFunctionName;
        if (string.IsNullOrEmpty(snowFlakeFunctionName))
        {
            return qualifiedName.Left;
        }

        // The receiver becomes the first argument, followed by the original ones:
        // @h.GetAncestor(2) gives HIERARCHY_GET_ANCESTOR_UDF(@h, 2), while @h.GetLevel() gives a
        // single argument.
        arguments.Add(Sql.Argument(qualifiedName.Left));
        if (node.ArgumentList.Arguments.Any())
        {
            arguments.AddRange(node.ArgumentList.Arguments);
        }

        var argumentSequence = Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(arguments);
        var argumentList = SqlEmit.Instance.ArgumentList(argumentSequence);

        var methodInvocation = snowFlakeFunctionName.EndsWith("_UDF")
            ? ctx.UdfManager?.GetUdfInvocation(
                snowFlakeFunctionName,
                argumentList,
                ctx,
                false
            )
            : Sql.FunctionExpr(Sql.SingleNameExpr(snowFlakeFunctionName), argumentList);

        // When no invocation was produced, because UdfManager is null or returned nothing, that
        // null is returned without a type decoration.
        if (methodInvocation is not { } invocation)
        {
            return methodInvocation;
        }

        // Record the return type of the call so later stages know the type of its result.
        TSqlDecorations.SetComputedColumnType(invocation, GetReturnTypeDataType(methodName), ctx.ItemInstance);

        return methodInvocation;
    }

    private static SqlSimpleDataType GetReturnTypeDataType(string functionName)
    {
        // This is an indexer lookup, so functionName must already be bracket-free, as it is in
        // NewNode; GetAncestor yields a Varchar type and GetLevel an Int.
        var returnTypeAlias = TranslateHierarchyFunctions[functionName].ReturnTypeAlias;
        return Sql.SimpleDataType(Sql.TypeAliasKeyword(returnTypeAlias));
    }
}
