/*
 * Rewrites T12 SUBSTR and SUBSTRING calls written with FROM/FOR post-arguments into Snowflake
 * form. IsApplicable admits only calls whose first argument carries one or two FROM/FOR
 * post-arguments. ReplaceNode then reads the first post-argument as the start position and picks a
 * path. A negated or literal 0 start becomes a call to the registered PUBLIC.SUBSTR_UDF, and any
 * other start builds a character substring expression from the source, start and optional length.
 * Post-arguments are read by position, so the first is the start and the second the length,
 * whatever keyword each used.
 */
namespace Miberia.Snow.T12ToSnow
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.SnowFlake.Sql.Ast;
    using Miberia.T12Data.Sql.Ast;
    using System.ComponentModel.Composition;

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCharacterSubstringFunctionExprReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string Substr = "SUBSTR";
        private const string Substring = "SUBSTRING";
        private const string SubstrUdf = "SUBSTR_UDF";

        /// <summary>
        /// Both spellings map to this replacer, so SUBSTR and SUBSTRING get identical handling.
        /// </summary>
        protected override object[] GetSelectionKeys()
        {
            return new object[] { Substr, Substring };
        }

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // Calls whose first argument is not composite, or has no post-arguments, are left
            // untouched.
            return node.ArgumentList.Arguments.First is SqlCompositeArgument argument &&
                   argument.PostArguments is not null &&
                   AreValidPostArguments(argument.PostArguments);
        }

        protected override bool ReplaceNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx, out SqlExpr result)
        {
            var arg = FunctionArgumentUtils.GetArgumentAt<SqlCompositeArgument>(node.ArgumentList.Arguments, 0);
            var startingPosition = FunctionArgumentUtils.GetPostArgumentAt(arg?.PostArguments, 0) is { } postArg0 ? FunctionArgumentUtils.GetExpression(postArg0) : null;

            // Example: SUBSTRING(s FROM 0 FOR 3) becomes PUBLIC.SUBSTR_UDF(s, 0, 3), while
            // SUBSTRING(s FROM 2 FOR 3) builds a native substring with start 2 and length 3.
            result = IsStartingIndexNegativeOrZero(startingPosition) ?
                        GetSubstrUdf(arg, ctx) : GetSubstring(arg, node);

            return result != null;
        }

        private static Option<SfCommaLengthExpr> ReplaceLengthSubstringParameter(SqlCompositeArgument arg, SqlExpr lastArgument)
        {
            var length = FunctionArgumentUtils.GetPostArgumentAt(arg?.PostArguments, 1) is { } postArg1 ? FunctionArgumentUtils.GetExpression(postArg1) : null;
            // The length comes from the second post-argument; only when there is none does a
            // signed numeric literal in the call's last argument slot serve as the length.
            var finalExpression = length is null && lastArgument is SqlSignedNumericLiteral ? lastArgument : length;

            if (finalExpression is null)
            {
                return Option.Empty;
            }

            return Option.New(Sf.CommaLengthExpr(finalExpression));
        }

        private static bool AreValidPostArguments(Sequence<ISqlPostArgument> postArguments)
        {
            var first = FunctionArgumentUtils.GetPostArgumentAt(postArguments, 0);
            var second = FunctionArgumentUtils.GetPostArgumentAt(postArguments, 1);

            // Either keyword is accepted in either slot; a missing first post-argument fails the
            // check, while a missing second is allowed.
            var firstIsValid = first is SqlForExprPostArgument || first is SqlFromExprPostArgument;
            var secondIsValid = second is null || second is SqlForExprPostArgument || second is SqlFromExprPostArgument;

            return firstIsValid && secondIsValid;
        }

        private bool IsStartingIndexNegativeOrZero(SqlExpr startingPosition)
        {
            if (startingPosition is not null)
            {
                // Only the exact text 0 counts as zero, and any SqlNegate counts as negative
                // whatever it wraps, so -1 and -x both take the UDF path while a literal written
                // 00 does not.
                var isZero = startingPosition is SqlLiteralExpr literal && literal.Literal.Text.Equals("0");

                return startingPosition is SqlNegate || isZero;
            }

            return false;
        }

        private SqlExpr GetSubstrUdf(SqlCompositeArgument arg, T12ToSnowReplacerContext ctx)
        {
            var beginningExpression = arg?.Argument.Value;
            var fromExpression = FunctionArgumentUtils.GetPostArgumentAt(arg?.PostArguments, 0) is { } postArg0 ? FunctionArgumentUtils.GetExpression(postArg0) : null;
            var forExpression = FunctionArgumentUtils.GetPostArgumentAt(arg?.PostArguments, 1) is { } postArg1 ? FunctionArgumentUtils.GetExpression(postArg1) : null;
            var emit = SqlEmit.Instance;
            // The UDF always receives the source and the start, plus the length only when a second
            // post-argument exists, so it gets two or three arguments.
            var arguments = new List<SqlArgumentBase>()
            {
                emit.Argument(beginningExpression),
                emit.Argument(fromExpression)
            };

            if (forExpression is not null)
            {
                arguments.Add(emit.Argument(forExpression));
            }

            // Registration is skipped when no UdfManager is present, but the UDF call is emitted
            // regardless; it is registered under the unqualified name and called under the
            // PUBLIC-qualified one.
            ctx.UdfManager?.AddUDF(SubstrUdf, ctx);
            var identifier = CommonUtils.EmitSqlExprName("PUBLIC.SUBSTR_UDF");

            return emit.FunctionExpr(identifier, SqlEmit.Instance.ArgumentList(arguments));
        }

        private SqlExpr GetSubstring(SqlCompositeArgument arg, SqlFunctionExpr node)
        {
            var lastArgument = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.Last);
            var firstArgument = GetSubstringFirstArgument(arg);
            var secondArgument = FunctionArgumentUtils.GetPostArgumentAt(arg?.PostArguments, 0) is { } postArg0 ? FunctionArgumentUtils.GetExpression(postArg0) : null;
            var thirdArgument = ReplaceLengthSubstringParameter(arg, lastArgument);

            return Sf.CharacterSubstringFunctionExpr(firstArgument, secondArgument, thirdArgument.Value);
        }

        private SqlExpr GetSubstringFirstArgument(SqlCompositeArgument arg)
        {
            if (arg.Argument.HasValue)
            {
                return arg.Argument.Value;
            }

            //Try to match fromname inside the arguments and replace it with the name alone
            if (arg?.PreArguments.First is not TdNamePreArgument preArgument)
            {
                return null;
            }

            // The optional name, rendered in Snow format, takes precedence over the plain name
            // text.
            var optionalName = preArgument.OptionalName.Value?.GetName(NameFormat.Snow);
            var name = optionalName ?? preArgument.Name.Text;

            return Sql.SingleNameExpr(name);
        }
    }
}
