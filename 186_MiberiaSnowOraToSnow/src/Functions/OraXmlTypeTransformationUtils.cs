/*
 * Decides whether an Oracle expression can produce an XMLTYPE value, so that member calls on it
 * are treated as XMLTYPE member calls, and copies the receivers of such calls. In preprocessing,
 * CanYieldXmlType recurses through XMLTYPE constructors, single parenthesized expressions, CASE
 * results, single-column subqueries, EXTRACT member calls, and COALESCE/NVL/NVL2/DECODE result
 * arguments. It falls back to the type solver when none of these apply. EXTRACT calls it confirms
 * get a decoration, which the OraToSnowContext overload of HasXmlTypeReceiver later reads.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System;
using AnsiSymbols = Miberia.AnsiSql.SymbolTable;
using System.Linq;
using OracleSymbols = Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow.Functions
{
    internal static class OraXmlTypeTransformationUtils
    {
        /// <summary>
        /// Member name that IsXmlTypeReturningMethod compares against ordinally.
        /// </summary>
        internal const string ExtractMethodName = "EXTRACT";
        /// <summary>
        /// Member name accepted by IsXmlTypeValueFactory as a factory on the built-in XML type.
        /// </summary>
        private const string CreateXml = "CREATEXML";

        internal static bool HasXmlTypeReceiver(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Conversion-time check that only reads the member-call decoration and resolves no
            // types.
            return OraDecorations.IsXmlTypeMemberCall(node, ctx.ItemInstance);
        }

        internal static bool HasXmlTypeReceiver(SqlFunctionExpr node, OraPreprocessContext ctx)
        {
            // Preprocess-time check: true when the callee is a member access whose owner passes
            // CanYieldXmlType, e.g. XMLTYPE(c).EXTRACT('/a').
            return node.Name is SqlMemberAccessExpr memberAccess
                && CanYieldXmlType(memberAccess.Owner, ctx);
        }

        internal static bool CanYieldXmlType(SqlExpr expression, OraPreprocessContext ctx)
        {
            // Checks run in order and the first match returns; the type lookup at the end covers
            // expressions no syntactic check recognizes, such as a variable typed as XMLTYPE.
            if (IsXmlTypeValueFactory(expression))
            {
                return true;
            }

            // Only a parenthesized expression holding exactly one expression is unwrapped; a list
            // such as (a, b) falls through to the type lookup.
            if (expression is SqlParenthesizedExpr parenthesized
                && parenthesized.Expr?.Count == 1)
            {
                return CanYieldXmlType(parenthesized.Expr.First, ctx);
            }

            // A CASE qualifies when any one of its result expressions can yield XMLTYPE; not all
            // branches need to.
            if (expression is SqlCaseExpr caseExpression
                && CanCaseYieldXmlType(caseExpression, ctx))
            {
                return true;
            }

            // A scalar subquery qualifies when its single select column can yield XMLTYPE.
            if (expression is SqlSubQuery subQuery
                && subQuery.QueryExpression is SqlSelect selectQuery
                && selectQuery.IsSingleColumnQuery()
                && CanYieldXmlType(selectQuery.SelectBody.Columns.First, ctx))
            {
                return true;
            }

            if (expression is SqlFunctionExpr function)
            {
                // An EXTRACT call returns its receiver's result directly, and it is marked only
                // when its own receiver passes this same check. A false receiver result skips the
                // type lookup below.
                if (IsXmlTypeReturningMethod(function))
                {
                    bool hasReceiver = HasXmlTypeReceiver(function, ctx);
                    if (hasReceiver)
                    {
                        OraDecorations.MarkXmlTypeMemberCall(function, ctx.ItemInstance);
                    }

                    return hasReceiver;
                }

                // Value selectors return one of their arguments, so the call can yield XMLTYPE
                // when a returned argument can.
                if (CanValueSelectorYieldXmlType(function, ctx))
                {
                    return true;
                }
            }

            // The null-conditional gives null when the solver finds no type, and that null goes to
            // the name check.
            string semanticTypeName = OracleSymbols.OraTypeSolver.Instance
                .GetType(
                    expression,
                    key => ctx.SymbolResolver.GetSymbol(key),
                    recursionContext: default)?.Name;

            return OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeName(semanticTypeName);
        }

        private static bool CanCaseYieldXmlType(SqlCaseExpr caseExpression, OraPreprocessContext ctx)
        {
            foreach (var branch in caseExpression.CaseOption)
            {
                // Both WHEN results and the ELSE result are examined; WHEN conditions are not, and
                // any other option kind is skipped.
                var branchExpression = branch is SqlCaseWhen whenBranch
                    ? whenBranch.Expr
                    : branch is SqlCaseElse elseBranch
                    ? elseBranch.Expr
                    : null;
                if (branchExpression != null
                    && CanYieldXmlType(branchExpression, ctx))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool CanValueSelectorYieldXmlType(SqlFunctionExpr function, OraPreprocessContext ctx)
        {
            // Only unqualified names are matched, so a qualified call never counts as a value
            // selector here.
            if (!(function.Name is SqlSingleNameExpr name))
            {
                return false;
            }

            // COALESCE checks every argument, NVL both, and NVL2 arguments 1 and 2, skipping the
            // condition at 0. DECODE needs at least three arguments. A name or argument count
            // outside these cases gives false.
            return NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(name) switch
            {
                "COALESCE"
                    => CanAnyArgumentYieldXmlType(function, 0, function.ArgumentList.Arguments.Count, 1, ctx),
                "NVL"
                    when function.ArgumentList.Arguments.Count == 2
                    => CanAnyArgumentYieldXmlType(function, 0, 2, 1, ctx),
                "NVL2"
                    when function.ArgumentList.Arguments.Count == 3
                    => CanAnyArgumentYieldXmlType(function, 1, 3, 1, ctx),
                "DECODE"
                    when function.ArgumentList.Arguments.Count >= 3
                    => CanDecodeYieldXmlType(function, ctx),
                _ => false
            };
        }

        private static bool CanDecodeYieldXmlType(SqlFunctionExpr function, OraPreprocessContext ctx)
        {
            // DECODE(expr, s1, r1, s2, r2, default) keeps results at indices 2, 4, … and, with an
            // even count, a default last. E.g. six arguments: indices 2 and 4 are checked, then 6
            // % 2 == 0 adds index 5. Five arguments: only 2 and 4.
            var argumentCount = function.ArgumentList.Arguments.Count;
            if (CanAnyArgumentYieldXmlType(function, 2, argumentCount, 2, ctx))
            {
                return true;
            }

            return argumentCount % 2 == 0
                && CanAnyArgumentYieldXmlType(function, argumentCount - 1, argumentCount, 1, ctx);
        }

        private static bool CanAnyArgumentYieldXmlType(
            SqlFunctionExpr function,
            int startIndex,
            int endIndex,
            int step,
            OraPreprocessContext ctx)
        {
            // Visits startIndex, startIndex + step, … while below endIndex; arguments that are not
            // regular or have no expression are skipped.
            for (int i = startIndex; i < endIndex; i += step)
            {
                if (function.ArgumentList.Arguments[i].ToRegularArgument()?.Expr is { } argument
                    && CanYieldXmlType(argument, ctx))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsXmlTypeValueFactory(SqlExpr owner)
        {
            // Requires exactly one argument and a callee accepted by IsBuiltInXmlTypeName or
            // IsBuiltInXmlTypeMember with CREATEXML, e.g. XMLTYPE(c) or XMLTYPE.CREATEXML(c).
            return owner is SqlFunctionExpr function
                && function.ArgumentList is { Arguments.Count: 1 }
                && function.Name is ISqlName typeName
                && (
                    OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeName(typeName)
                    || OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeMember(typeName, CreateXml)
                );
        }

        private static bool IsXmlTypeReturningMethod(SqlFunctionExpr function)
        {
            // Only EXTRACT counts, compared ordinally after the name passes through
            // RemoveDoubleQuotesWithCaseSensitivity, so casing after that step matters.
            return function.Name is SqlMemberAccessExpr access
                && string.Equals(
                    NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(access.Member.GetName()),
                    ExtractMethodName,
                    StringComparison.Ordinal);
        }

        internal static SqlExpr CopyReceiver(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The owner is taken from a copy of the call rather than from node itself; a callee
            // without member-access syntax throws.
            SqlExpr receiver = node.Copy(null, null, ctx)
                .Name is SqlMemberAccessExpr access
                ? access.Owner
                : throw new InvalidOperationException(
                    "An XMLTYPE member-call replacer requires member-access syntax.");

            // A named receiver is re-emitted as a new name expression built from its text; any
            // other receiver is returned as the copied owner.
            return receiver is ISqlName name
                ? CommonUtils.EmitSqlExprName(name.GetName())
                : receiver;
        }

        internal static SqlExpr CopyReceiverNullTestOperand(
            SqlFunctionExpr node,
            OraToSnowContext ctx)
        {
            // For a receiver that is a one-argument PARSE_XML call, e.g. PARSE_XML(c).m(), the
            // operand is a copy of c instead of the whole PARSE_XML call.
            if (node.Name is SqlMemberAccessExpr memberAccess
                && memberAccess.Owner is SqlFunctionExpr constructorCall
                && constructorCall.ArgumentList is { Arguments.Count: 1 }
                && constructorCall.GetFunctionName(NameFormat.Name)
                    .Equals("PARSE_XML", StringComparison.OrdinalIgnoreCase))
            {
                return constructorCall.ArgumentList
                    .Copy(null, ctx)
                    .Arguments[0]
                    .GetExpression();
            }

            // Any other receiver falls back to the full copy from CopyReceiver, which throws
            // without member-access syntax.
            return CopyReceiver(node, ctx);
        }
    }
}
