using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Json;

[Export]
class JsonDotNotationHelper
{
    private readonly IEwiProcessor ewiProcessor;
    private const string JsonExtractDotNotationUdf = "JSON_EXTRACT_DOT_NOTATION_UDF";

    [ImportingConstructor]
    public JsonDotNotationHelper(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    /// <summary>
    /// The path always starts with "$", and each access segment appends to it; an empty list gives
    /// the path "$".
    /// </summary>
    public SqlExpr CreateJsonExtractDotNotation(
        List<TdJsonAccess> jsonAccessList,
        ref TdJsonEntityReferenceLocalContext localContext,
        T12ToSnowReplacerContext context)
    {
        var jsonExpr = new StringBuilder("$");

        foreach (var r in jsonAccessList)
        {
            ConvertJsonAccessToJsonPath(jsonExpr, r);
        }

        return EmitJsonExtractDotNotationUdf(
            localContext.OutputExpression,
            jsonExpr.ToString(),
            context);
    }

    /// <summary>
    /// Converts a Teradata JSON access node into JSON path syntax.
    /// </summary>
    /// <param name="jsonPath">
    /// Builder receiving the generated path; the leading <c>$</c> is
    /// emitted by the caller.
    /// </param>
    /// <param name="jsonAccess">
    /// Single segment of the Teradata JSON dot-notation chain: an array
    /// access (<c>j[0]</c>, <c>j[*]</c>, <c>j[10:30:2]</c>), an object
    /// member name (<c>j.store.book</c>), or a wildcard (<c>j.*</c>,
    /// <c>j..*</c>). <c>DoubleDot</c> marks the <c>..</c> form.
    /// Unrecognised access shapes are skipped.
    /// </param>
    private static void ConvertJsonAccessToJsonPath(StringBuilder jsonPath, TdJsonAccess jsonAccess)
    {
        switch (jsonAccess)
        {
            // A double-dot array access is written as "..[n]", for example j..[0] becomes
            // "$..[0]".
            case TdJsonArrayAccess arr when arr.DoubleDot.HasValue:
                jsonPath.Append("..");
                jsonPath.Append('[');
                ConvertStepElementToJsonPath(jsonPath, arr);
                jsonPath.Append(']');
                break;
            case TdJsonArrayAccess arr:
                jsonPath.Append('[');
                ConvertStepElementToJsonPath(jsonPath, arr);
                jsonPath.Append(']');
                break;

            case TdJsonObjectMemberAccess member:
                AppendDot(jsonPath, member.DoubleDot.HasValue);
                // The member name is taken from the base jsonAccess rather than from the member
                // variable; both refer to the same object.
                jsonPath.Append(jsonAccess.GetNonTopLevelObjectName());
                break;

            case TdJsonWildcardAccess wildcard:
                AppendDot(jsonPath, wildcard.DoubleDot.HasValue);
                jsonPath.Append('*');
                break;
        }
    }

    private static void AppendDot(StringBuilder literalExpression, bool hasDoubleDot)
        => literalExpression.Append(hasDoubleDot ? ".." : '.');

    private static void ConvertStepElementToJsonPath(StringBuilder jsonPath, TdJsonArrayAccess arrayAccess)
    {
        switch (arrayAccess.Array.StepElement)
        {
            case TdJsonArrayStepInteger int64:
                jsonPath.Append(int64.Integer.Literal.Text);
                break;

            case TdJsonArrayStepPointer:
                jsonPath.Append('*');
                break;

            // Each index is followed by ',', and the last one is then removed, so [1,2] becomes
            // "1,2". An empty IndexList would remove the character written before it.
            case TdJsonArrayStepIndexList jsonArrayStepAccess:
                ConvertJsonArrayStepIndexListToJsonPath(jsonPath, jsonArrayStepAccess);
                break;

            // For example a slice with start 10, stop 30 and step 2 becomes "10:30:2"; without a
            // step it is "10:30".
            case TdJsonArrayStepSlice sliceRange:
                jsonPath.Append(sliceRange.IntegerStart.Literal.Text);
                jsonPath.Append(':');
                jsonPath.Append(sliceRange.StopPart.Integer.Literal.Text);

                if (sliceRange.StepPart.HasValue)
                {
                    jsonPath.Append(':');
                    jsonPath.Append(sliceRange.StepPart.Value.Integer.Literal.Text);
                }
                break;
        }
    }

    private static void ConvertJsonArrayStepIndexListToJsonPath(StringBuilder jsonPath, TdJsonArrayStepIndexList jsonArrayAccess)
    {
        foreach (var expression in jsonArrayAccess.IndexList)
        {
            // Indexes that are neither literals nor single names add only the ',' separator.
            switch (expression)
            {
                case SqlLiteralExpr literalExpression:
                    jsonPath.Append(literalExpression.Literal.Text);
                    break;

                case SqlSingleNameExpr sqlSingleName:
                    jsonPath.Append(sqlSingleName.Name.Text);
                    break;
            }

            jsonPath.Append(',');
        }

        // Drop the trailing ',' separator.
        jsonPath.Remove(jsonPath.Length - 1, 1);
    }

    /// <summary>
    /// The call is emitted as JSON_EXTRACT_DOT_NOTATION_UDF(outputExpr, 'path'). When there is no
    /// UdfManager, the call is still returned but the UDF is not registered.
    /// </summary>
    private SqlExpr EmitJsonExtractDotNotationUdf(SqlExpr outputExpr, string jsonPath, T12ToSnowReplacerContext ctx)
    {
        var sqlEmit = SqlEmit.Instance;

        var sqlArgExpression1 = outputExpr;
        var sqlArgExpression2 = (SqlExpr)sqlEmit.LiteralExpr(jsonPath);

        var sqlArguments = new List<SqlArgumentBase>
        {
            sqlEmit.Argument(sqlArgExpression1),
            sqlEmit.Argument(sqlArgExpression2)
        };

        var functionCall = sqlEmit.FunctionExpr(
            sqlEmit.SingleNameExpr(JsonExtractDotNotationUdf),
            sqlEmit.ArgumentList(sqlArguments));

        var udfManager = ctx.UdfManager;
        if (udfManager is null)
        {
            return functionCall;
        }

        // Track the UDF that will need to be created for this dot-notation
        // expression.
        udfManager.AddUDF(JsonExtractDotNotationUdf, ctx);
        return functionCall;
    }
}
