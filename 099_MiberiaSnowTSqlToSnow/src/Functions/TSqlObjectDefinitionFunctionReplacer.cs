/*
 * Replaces Transact OBJECT_DEFINITION calls by reading the arguments of the original TSql call in
 * ctx.OriginalNode. A literal NULL argument, or OBJECT_ID with the table type code, becomes a NULL
 * literal. OBJECT_ID with the view type code and a qualified name becomes GET_DDL('VIEW', name).
 * Every other shape keeps the call and adds a FunctionPreserved EWI. The NULL check runs before
 * any OBJECT_ID inspection.
 */
#nullable enable
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlObjectDefinitionFunctionReplacer :
    TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string ObjectDefinition = "OBJECT_DEFINITION";

    private const string TableType = "U";

    private const string ViewType = "V";

    protected override object SelectionKey => ObjectDefinition;

    /// <summary>
    /// The replacer acts only when the context's source language is "Transact", compared
    /// case-insensitively.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => string.Equals(context.SourceLanguage, "Transact", System.StringComparison.OrdinalIgnoreCase);

    protected override SqlExpr? NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // If the original node is not a function call, there are no arguments to inspect, so the
        // call is kept with the EWI.
        if (ctx.OriginalNode is not SqlFunctionExpr original)
        {
            return KeepWithPendingEquivalenceEwi(node, ctx);
        }

        var objectIdArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(original, 0);

        if (objectIdArgument?.Expr is SqlLiteralExpr { Literal: { Kind: LiteralKind.Null } })
        {
            return CreateNullLiteral();
        }

        // For example, OBJECT_DEFINITION(OBJECT_ID('dbo.T', 'u')) yields NULL.
        // OBJECT_DEFINITION(OBJECT_ID(N'dbo.v', 'V')) yields GET_DDL('VIEW', 'DBO.V'). Any other
        // type code falls through to the preserved call.
        if (TryGetStaticObjectIdType(original, out var objectType))
        {
            if (objectType.Equals(TableType, System.StringComparison.OrdinalIgnoreCase))
            {
                return CreateNullLiteral();
            }

            // A view name with only one part, such as 'v1', fails the qualified-name check and
            // falls through to the preserved call.
            if (objectType.Equals(ViewType, System.StringComparison.OrdinalIgnoreCase) &&
                TryGetStaticObjectName(original, out var objectName))
            {
                return Sql.FunctionExpr(
                    Sql.SingleNameExpr("GET_DDL"),
                    Sql.ArgumentList(new List<SqlArgumentBase>
                    {
                        Sql.Argument(Sql.LiteralExpr("VIEW")),
                        Sql.Argument(objectName)
                    }));
            }
        }

        return KeepWithPendingEquivalenceEwi(node, ctx);
    }

    /// <summary>
    /// Succeeds only for an inner OBJECT_ID call whose first argument is a plain or N-prefixed
    /// literal and which has a second argument. That second argument must unquote to a non-empty
    /// literal type code.
    /// </summary>
    private static bool TryGetStaticObjectIdType(SqlFunctionExpr node, out string objectType)
    {
        objectType = System.String.Empty;
        var objectIdArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0);

        if (objectIdArgument?.Expr is not SqlFunctionExpr innerFunction ||
            !FunctionArgumentUtils.CompareFunctionName(innerFunction, "OBJECT_ID", System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var objectNameArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(innerFunction, 0);

        if (objectNameArgument?.Expr is not (SqlLiteralExpr or SqlNLiteralExpr))
        {
            return false;
        }

        if (FunctionArgumentUtils.GetArgumentAt<SqlArgument>(innerFunction, 1)?.Expr is not { } typeArgumentExpr)
        {
            return false;
        }

        // A type argument that is not a literal, such as a variable, maps to an empty string,
        // which makes the method return false.
        objectType = typeArgumentExpr switch
        {
            SqlLiteralExpr literal => literal.GetLiteral(LiteralFormat.Unquoted),
            SqlNLiteralExpr nLiteral => nLiteral.GetLiteral(LiteralFormat.Unquoted),
            _ => System.String.Empty
        };

        return !System.String.IsNullOrEmpty(objectType);
    }

    private static bool TryGetStaticObjectName(SqlFunctionExpr original, out SqlExpr objectName)
    {
        objectName = null!;

        if (FunctionArgumentUtils.GetArgumentAt<SqlArgument>(original, 0)?.Expr is not SqlFunctionExpr innerFunction)
        {
            return false;
        }

        string name = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(innerFunction, 0)?.Expr switch
        {
            SqlLiteralExpr literal => literal.GetLiteral(LiteralFormat.Unquoted),
            SqlNLiteralExpr nLiteral => nLiteral.GetLiteral(LiteralFormat.Unquoted),
            _ => System.String.Empty
        };

        if (System.String.IsNullOrWhiteSpace(name))
        {
            return false;
        }

        if (!IsDeployableQualifiedName(name))
        {
            return false;
        }

        // The name is upper-cased with the invariant culture, so 'dbo.v' becomes the literal
        // 'DBO.V'.
        objectName = Sql.LiteralExpr(name.ToUpperInvariant());

        return true;
    }

    /// <summary>
    /// The name is qualified when TSqlObjectIdNameParts.Split gives more than one part; 'dbo.v'
    /// gives two parts.
    /// </summary>
    private static bool IsDeployableQualifiedName(string name)
        => Utilities.TSqlObjectIdNameParts.Split(name).Count > 1;

    private static SqlExpr CreateNullLiteral()
        => Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));

    /// <summary>
    /// Returns the node unchanged after attaching a FunctionPreserved EWI as a suffix comment
    /// carrying the upper-cased function name.
    /// </summary>
    private SqlExpr KeepWithPendingEquivalenceEwi(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        base.EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.FunctionPreserved,
            Zenletia.Common.AST.CommentPos.Suffix,
            FunctionArgumentUtils.GetFunctionName(node, NameFormat.ToUpper));

        return node;
    }
}
