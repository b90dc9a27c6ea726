/*
 * Rewrites a function call selected under the key ARRAY into ARRAY_CONSTRUCT, converting every
 * argument through ToJsonElement. Literals and nested ARRAY_CONSTRUCT or
 * OBJECT_CONSTRUCT_KEEP_NULL calls pass through unchanged. A null expression becomes PARSE_JSON
 * over the literal text null, and anything else is wrapped as COALESCE(TO_VARIANT(x),
 * PARSE_JSON(...)).
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.RSToSnow;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Maps Redshift ARRAY constructors to Snowflake ARRAY_CONSTRUCT and preserves typed
/// input as VARIANT values before packing them.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSArrayFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    private const string JsonNull = "null";

    /// <summary>
    /// Calls whose result is already semi-structured, so ToJsonElement leaves them without a
    /// TO_VARIANT wrapper; lookups ignore case.
    /// </summary>
    private static readonly HashSet<string> Constructors = new(StringComparer.OrdinalIgnoreCase)
    {
        "ARRAY_CONSTRUCT",
        "OBJECT_CONSTRUCT_KEEP_NULL",
    };

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override object SelectionKey => "ARRAY";

    /// <summary>
    /// Applies only when every entry in the argument list is a plain SqlArgument, so the OfType
    /// filter in NewNode drops nothing; an empty list also passes.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        => node.ArgumentList.Arguments.All(argument => argument is SqlArgument);

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments
            .OfType<SqlArgument>()
            .Select(argument => Sql.Argument(ToJsonElement(argument.Expr)))
            .ToList<SqlArgumentBase>();

        return node.Copy(
            Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
            Sql.ArgumentList(arguments),
            ctx);
    }

    private static SqlExpr ToJsonElement(SqlExpr element)
    {
        // A literal null is checked first, because it would otherwise match the literal branch of
        // KeepsJsonValue and be kept as a SQL NULL.
        if (ExpressionUtils.IsNullExpression(element))
            return CreateJsonNull();

        if (KeepsJsonValue(element))
            return element;

        // For example, a column c becomes COALESCE(TO_VARIANT(c), PARSE_JSON(...)), so a value
        // that is NULL at run time is stored as a JSON null element.
        List<SqlArgumentBase> typedArguments = [Sql.Argument(element)];
        var typed = Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARIANT"), Sql.ArgumentList(typedArguments));
        List<SqlArgumentBase> coalesceArguments = [Sql.Argument(typed), Sql.Argument(CreateJsonNull())];
        return Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"), Sql.ArgumentList(coalesceArguments));
    }

    private static bool KeepsJsonValue(SqlExpr element) => element switch
    {
        SqlSignedNumericLiteral or SqlLiteralExpr => true,
        SqlFunctionExpr function => Constructors.Contains(FunctionArgumentUtils.GetFunctionName(function)),
        _ => false,
    };

    private static SqlFunctionExpr CreateJsonNull()
    {
        List<SqlArgumentBase> arguments = [Sql.Argument(Sql.LiteralExpr(JsonNull))];
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("PARSE_JSON"),
            Sql.ArgumentList(arguments));
    }
}
