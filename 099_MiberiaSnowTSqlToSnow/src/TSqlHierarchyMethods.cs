using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Contains the list of methods that belongs to TSql Hierarchy data type.
/// </summary>
public static class TSqlHierarchyMethods
{
    /// <summary>
    /// Keys are compared case-insensitively, so any spelling of a method name matches.
    /// </summary>
    public static FrozenDictionary<string, string> TranslatedMethods { get; } =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {
                "GetAncestor",
                "HIERARCHY_GET_ANCESTOR_UDF"
            },
            {
                nameof(GetLevel),
                "HIERARCHY_GET_LEVEL_UDF"
            },
            {
                nameof(ToString),
                string.Empty
            },
        }.ToFrozenDictionary(
            StringComparer.OrdinalIgnoreCase
        );

    /// <summary>
    /// Callers compare this name case-insensitively.
    /// </summary>
    public const string GetRoot = "GETROOT";
    public const string GetLevel = "GetLevel";
    private const string HierarchyId = "HIERARCHYID";
    private const string Parse = "PARSE";

    /// <summary>
    /// A hierarchyid path literal: <c>/</c> root or <c>/&lt;integer&gt;(.&lt;integer&gt;)*/</c>
    /// repeated, with optionally negative components. Comparison is case-sensitive.
    /// </summary>
    private static readonly Regex HierarchyPath = new(
        @"^/(-?\d+(\.-?\d+)*/)*$",
        RegexOptions.Compiled
    );

    /// <summary>
    /// The name must already have its brackets removed; a bracketed name is not found.
    /// </summary>
    public static bool IsTranslated(string methodName) => TranslatedMethods.ContainsKey(methodName);

    public static bool IsTranslated(SqlDirectInvocation invocation)
    {
        var methodName = invocation.MethodName.GetName();
        // Removing brackets lets [GetLevel] match the same entry as GetLevel.
        CommonUtils.RemoveBrackets(ref methodName);
        return IsTranslated(methodName);
    }

    /// <summary>
    /// Matches the bare <c>hierarchyid</c> type name and the qualified <c>SYS.HIERARCHYID</c> name.
    /// </summary>
    public static bool IsHierarchyIdScopeName(ISqlName scopeName)
    {
        var name = scopeName.GetName();
        CommonUtils.RemoveBrackets(ref name);
        var hierarchyId = HierarchyId;
        // Any dotted name is compared against SYS.HIERARCHYID only. A name qualified with another
        // schema therefore never matches.
        if (name.Contains('.'))
        {
            hierarchyId = $"SYS.{HierarchyId}";
        }

        return name.Equals(hierarchyId, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Whether the receiver evaluates to a hierarchyid path: a <c>Parse</c> or <c>GetRoot</c>
    /// call, a quoted path literal in the hierarchyid grammar, or a receiver whose inferred type is
    /// <see cref="SqlType.HierarchyId"/>.
    /// </summary>
    public static bool ReceiverIsHierarchyValue(SqlExpr receiver, TSqlToSnowContext context) =>
        IsHierarchyConstructor(receiver)
        || TryGetPathLiteral(receiver, out _)
        || TSqlTypeSolver.Instance.GetType(
                receiver,
                key => context.SymbolResolver.GetSymbol(key)
            )
            is { Value: SqlType.HierarchyId };

    /// <summary>
    /// Gets the unquoted value when <paramref name="receiver"/> is a quoted path literal in the
    /// hierarchyid grammar (e.g. "'/1/'"). Other literals and other expressions return false.
    /// </summary>
    public static bool TryGetPathLiteral(SqlExpr receiver, out string path)
    {
        path = string.Empty;
        var valueToEvaluate = receiver switch
        {
            SqlLiteralExpr { Literal: { } sqlLiteral } => sqlLiteral.Text,
            _ => null,
        };

        if (valueToEvaluate is null)
        {
            return false;
        }

        // Trim removes every leading and trailing quote, so '/1/' becomes /1/ before the grammar
        // check.
        var value = valueToEvaluate.Trim('\'');
        // Examples: /, /1/ and /1.2/-3/ match; 1/ and /a/ do not.
        if (!HierarchyPath.IsMatch(value))
        {
            return false;
        }

        path = value;
        return true;
    }

    private static bool IsHierarchyConstructor(SqlExpr receiver)
    {
        if (receiver is not SqlFunctionExpr function)
        {
            return false;
        }

        // The scope is not checked here, so any function named PARSE or GETROOT counts as a
        // constructor.
        var functionName = function.GetName().GetName();
        CommonUtils.RemoveBrackets(ref functionName);
        return functionName.Equals(Parse, StringComparison.OrdinalIgnoreCase)
            || functionName.Equals(GetRoot, StringComparison.OrdinalIgnoreCase);
    }
}
