using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.DataTypes;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.SnowFlake.Sql.Ast;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Transforms Oracle user-defined functions into Snowflake functions.
/// </summary>
public partial class OraUdfTransformationService
{
    /// <summary>
    /// Wraps the projection of a SELECT INTO in a subquery and returns the
    /// substitute whenever the value is wider than the target domain allows.
    /// </summary>
    private static SqlSelect EmitWhenOthersCountFold(SqlSelect selectInto, string variable,
        OraPackageTypeDomain domain, SqlExpr substitute)
    {
        SqlSelect countFold = OraProceduralTransformationUtils.CreateSelectWithoutInto(selectInto);
        // An unconstrained number has no width to check.
        if (domain.Kind == OraPackageTypeDomainKind.UnconstrainedNumber) return countFold;

        SqlSelectBody countBody = countFold.SelectBody;
        // Only the first column is used, and any alias is stripped so it can be replaced by the
        // variable name.
        SqlExpr projection = countBody.Columns.First;
        if (projection is SqlExprAliasBase aliased)
        {
            projection = aliased.Expr;
        }

        // The projection is aliased with the variable name so the outer IFF can refer to it by
        // that name.
        SqlExprAlias aliasedBody = Sql.ExprAlias(projection, Sql.AsClause(Sql.SimpleName(variable)));
        SqlSelect subqueryQuery = Sql.Select(
            countBody.Copy(columns: new List<SqlExpr>([aliasedBody])));

        // For a width of 3, numbers are tested against 999 and text as LENGTH(variable) > 3.
        SqlExpr variableReference = Sql.SingleNameExpr(variable);
        // Numbers are compared with the largest value of the domain's width,
        // text is compared by its length.
        SqlSignedNumericLiteral widthBound = Sql.SignedNumericLiteral(Sql.Literal(new string('9', domain.Width), LiteralKind.UnsignedInteger));
        if (domain.IsTextual)
        {
            variableReference = Sql.FunctionExpr(Sql.SingleNameExpr("LENGTH"),
                Sql.ArgumentList(new List<SqlArgumentBase>([Sql.Argument(variableReference)])));
            widthBound = Sql.SignedNumericLiteral(domain.Width);
        }

        // Only a value strictly above the bound is replaced, so a value equal to it is kept. A
        // NULL variable makes the test NULL, and IFF then returns the variable, which is NULL.
        SqlFunctionExpr countComparison = Sql.FunctionExpr(Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(new List<SqlArgumentBase>([
                Sql.Argument(Sql.Gt(variableReference, widthBound)),
                Sql.Argument(substitute),
                Sql.Argument(Sql.SingleNameExpr(variable))
            ])));

        SqlDerivedTableFactor fromTable = Sql.DerivedTableFactor(Sql.SubQuery(subqueryQuery));
        // The outer query selects from the aliased subquery, so the variable is defined before IFF
        // reads it.
        SqlFromClause fromSubquery = Sql.FromClause(tables: Sequence.Create<SqlFromElement, SqlComma>(fromTable));

        return Sql.Select(selectBody: Sql.SelectBody(columns: Sequence.Create<SqlExpr, SqlComma>(countComparison), selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(fromSubquery)));
    }

    /// <summary>
    /// Casts the projection to DECFLOAT when the declared return type of the
    /// source function is a decfloat type.
    /// </summary>
    private static SqlSelect CastCountToDecfloatReturn(SqlSelect countFold, ICompound source)
    {
        SqlDataType returnType = GetDeclaredReturnType(source);
        if (!OraNumberTypeReplacer.IsDecfloatDeclaredType(returnType))
            return countFold;

        SqlSelectBody countBody = countFold.SelectBody;
        SqlExpr projection = countBody.Columns.First;
        if (projection is SqlExprAliasBase aliased)
        {
            projection = aliased.Expr;
        }

        // The result holds only the cast column, so any alias or further columns are dropped.
        SqlExplicitCast castExpr = Sql.ExplicitCast(WrapForCast(projection), OraNumberTypeReplacer.CreateDecfloatDataType());
        SqlSelectBody castBody = countBody.Copy(columns: new List<SqlExpr>([castExpr]));
        return Sql.Select(castBody);
    }

    /// <summary>
    /// Creates a one-argument aggregate call.
    /// </summary>
    private static SqlExpr BuildAggregateCall(string name, SqlExpr argument)
    {
        SqlArgumentList arguments = Sql.ArgumentList(new List<SqlArgumentBase>([Sql.Argument(argument)]));
        return Sql.FunctionExpr(Sql.SingleNameExpr(name), arguments);
    }

    /// <summary>
    /// Creates a two-argument COALESCE call.
    /// </summary>
    private static SqlExpr BuildCoalesceCall(SqlExpr value, SqlExpr substitute)
    {
        SqlArgumentList arguments = Sql.ArgumentList(new List<SqlArgumentBase>(
        [
            Sql.Argument(value),
            Sql.Argument(substitute)
        ]));
        return Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"), arguments);
    }

    /// <summary>
    /// Copies a negated or literal handler constant; any other expression is
    /// returned as it is.
    /// </summary>
    private static SqlExpr CopyHandlerConstant(SqlExpr handlerConstant, OraToSnowContext ctx)
    {
        // Any other expression is returned as the same instance rather than a copy.
        return handlerConstant switch
        {
            SqlNegate negate => negate.Copy(trackerTokenSource: ctx),
            SqlLiteralExpr literal => literal.Copy(trackerTokenSource: ctx),
            _ => handlerConstant
        };
    }

    /// <summary>
    /// Recognizes the empty-string literal through its trimmed, quoted text.
    /// </summary>
    private static bool IsEmptyStringLiteral(SqlLiteralExpr literal)
    {
        // Null text becomes empty and returns false.
        string text = literal.Literal.Text?.Trim() ?? string.Empty;
        int openingQuote = text.IndexOf('\'');
        if (openingQuote < 0 || !text.EndsWith('\'') || text.Length - openingQuote < 2)
        {
            return false;
        }

        // A prefix before the opening quote is allowed: '' gives 2 - 0 = 2 and N'' gives 3 - 1 =
        // 2, so both match, while 'a' gives 3 and does not.
        return text.Length - openingQuote == 2;
    }

    /// <summary>
    /// Reports whether the query calls a user-defined function.
    /// </summary>
    private static bool CallsUserDefinedFunction(SqlSelect query, OraPreprocessContext ctx)
    {
        return query.DescendentCompounds().OfType<SqlFunctionExpr>().Any(call =>
            OraTypeSolver.Instance.IsUserDefinedFunction(
                call, key => ctx.SymbolResolver.GetSymbol(key), out _));
    }

    /// <summary>
    /// Removes duplicate EWIs from the query and from each of its descendant
    /// compounds.
    /// </summary>
    private static void RemoveRepeatedMarkers(SqlSelect query, IDecorable instance)
    {
        // The query itself is prepended so its own EWIs are also deduplicated, and Distinct keeps
        // each compound from being handled twice.
        foreach (Compound compound in query.DescendentCompounds().Prepend(query).Distinct())
        {
            // The set is new for each compound, so the same EWI on two different compounds stays
            // on both.
            HashSet<(IssueName Issue, CommentPos Position, string Arguments)> seen = [];
            // The key is built per compound, so the first EWI with a given issue, position and
            // arguments is kept and later repeats are removed. Arguments are joined with the unit
            // separator, and null arguments give the same key as an empty list.
            AssessmentDecorations.GetDecorationEwis(compound, instance)
                .RemoveAll(ewi => !seen.Add((
                    ewi.IssueName,
                    ewi.Position,
                    string.Join('\u001F', ewi.EwiDescriptionArguments ?? []))));
        }
    }

    /// <summary>
    /// Finishes a Snowflake SQL UDF by attaching the function language,
    /// optional COMMENT clause and decorations.
    /// </summary>
    private static SqlCreateFunction FinishSqlFunction(
        ICompound node,
        SqlName functionName,
        SqlReturnsType returnsType,
        SqlParameterList parameterList,
        SfCommentClause? commentClause,
        SqlSelect selectNodeWithoutInto,
        OraToSnowContext ctx,
        LanguageName? language = null)
    {
        List<ISqlStatement> statements = [selectNodeWithoutInto];
        SfRoutineBody routineBody = Sf.RoutineBody(Sf.DoubleDollarSignBody(statements));

        var characteristics = new List<ISqlRoutineCharacteristic>();
        // Without a language, no LANGUAGE clause is emitted, and Snowflake then treats the
        // function as SQL.
        if (language is LanguageName languageName)
        {
            characteristics.Add(
                Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(languageName))));
        }

        if (commentClause is not null)
        {
            characteristics.Add(commentClause);
        }

        SqlCreateFunction createNode = Sql.CreateFunction(
            Sql.CreateFunctionStart(new[] { Sql.OrReplace() }),
            functionName,
            parameterList,
            Sql.ReturnsClause(returnsType),
            characteristics.ToSeq(),
            body: routineBody);

        // Decorations are copied from the source node so its EWIs stay on the generated function.
        ctx.CurrentItem.SourceBuilder.CopyDecorations(createNode, node);

        return createNode;
    }

    /// <summary>
    /// Reshapes a single count projection into a greater-than-zero test, or
    /// into an IFF that chooses between the given results.
    /// </summary>
    private static bool TryBuildCountExistenceSelect(SqlSelect selectInto,
        SqlLiteralExpr trueResult, SqlLiteralExpr falseResult,
        OraToSnowContext ctx, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)]
        out SqlSelect? result)
    {
        result = null;

        SqlSelect countSelect =
            OraProceduralTransformationUtils.CreateSelectWithoutInto(selectInto);
        Sequence<SqlExpr, SqlComma>? projections = countSelect.SelectBody.Columns;
        // The reshape needs exactly one projection that is a supported count call; otherwise the
        // method returns false with a null result.
        if (projections is null || projections.Count != 1
            || projections.First is not SqlFunctionExpr count
            || !IsSupportedCountProjection(count))
        {
            return false;
        }

        SqlGt comparison = Sql.Gt(
            count.Copy(trackerTokenSource: ctx),
            Sql.SignedNumericLiteral(0));

        SqlExpr booleanResult;
        // A boolean existence pair needs no IFF, because COUNT(...) > 0 already yields the
        // boolean.
        if (IsBooleanExistencePair(trueResult, falseResult))
        {
            booleanResult = comparison;
        }
        else
        {
            SqlFunctionExpr iff = Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(new List<SqlArgumentBase>([
                    Sql.Argument(comparison),
                    Sql.Argument(trueResult.Copy(trackerTokenSource: ctx)),
                    Sql.Argument(falseResult.Copy(trackerTokenSource: ctx))
                ])));
            booleanResult = iff;
        }

        SqlSelectBody body = countSelect.SelectBody.Copy(
            columns: Sequence.Create<SqlExpr, SqlComma>(booleanResult),
            trackerTokenSource: ctx);
        result = selectInto.Copy(selectBody: body, trackerTokenSource: ctx);
        return true;
    }

    /// <summary>
    /// Creates a Snowflake JavaScript function from the routine's procedural
    /// body and places the header comments above it.
    /// </summary>
    private static SqlCreateFunction TransformNodeToJsFunction(ICompound node, OraToSnowContext ctx,
        SqlName functionName, SqlName originalFunctionName, SqlReturnsType returnsType,
        SqlParameterList parameterList, SfCommentClause? commentClause)
    {
        SqlRoutineBody body = OraProceduralTransformationUtils.GetProceduralBody(
            node, functionName.GetName(NameFormat.WithQuotes),
            originalFunctionName.GetName(NameFormat.WithQuotes), ctx, out var header);

        SqlLanguageClause languageClause = Sql.LanguageClause(
            Sf.SpecificLanguague(Sf.LanguagueNameKeyword(LanguageName.Javascript)));

        var characteristics = new List<ISqlRoutineCharacteristic> { languageClause };
        if (commentClause is not null)
        {
            characteristics.Add(commentClause);
        }

        SqlCreateFunction createNode = Sql.CreateFunction(
            Sql.CreateFunctionStart(new[] { Sql.OrReplace() }),
            functionName,
            parameterList,
            Sql.ReturnsClause(returnsType),
            characteristics,
            body: body);

        // The header comments taken from the procedural body are placed above the CREATE
        // statement.
        return NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(header, createNode, "");
    }

    /// <summary>
    /// Returns the routine's parameter list, or an empty one when it has none.
    /// </summary>
    private static Option<SqlParameterList> GetParametersList(ICompound node)
    {
        Option<SqlParameterList> paramsOption = node switch
        {
            SqlCreateFunction createFunc => createFunc.ParameterList,
            OraPlFunctionDefinition funcDefinition => funcDefinition.Heading.ParametersList,
            _ => Option.Empty
        };

        // Callers always get a value: a routine without parameters, or any other node kind, gets
        // an empty list.
        if (!paramsOption.HasValue)
        {
            return Option.New(Sql.ParameterList(true, null, true));
        }

        return paramsOption;
    }

    /// <summary>
    /// Wraps the projected value in NULLIF so that an empty string yields NULL.
    /// </summary>
    private static SqlExpr NullIfEmptyCharacter(SqlExpr projected)
    {
        // Oracle treats an empty string as NULL, but Snowflake does not, so NULLIF keeps the
        // Oracle result.
        SqlArgumentBase[] nullif = [Sql.Argument(projected), Sql.Argument(Sql.LiteralExpr(string.Empty))];
        return Sql.FunctionExpr(Sql.SingleNameExpr("NULLIF"), Sql.ArgumentList(nullif));
    }
}
