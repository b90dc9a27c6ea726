/*
 * Translates a parsed SSIS expression tree into a Snowflake SQL expression tree built through
 * SqlEmit. Translate is the recursive dispatcher: most node kinds go to a dedicated method, and
 * those methods call Translate again for their children, so the tree is converted bottom-up. Every
 * method reads shared state only from the SsisExpressionTranslationContext passed in, which
 * supplies string-type checks, column and variable lookups, function renamings, special function
 * translators, resolver callbacks and EWI attachment. Chained conditionals become CASE and single
 * ones become IFF. Variable expressions are parsed and expanded inline under a derived context
 * that tracks which variables are being expanded, so cycles are detected.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Decorations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;
using SqlLiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using SsisLiteralKind = Snowflake.SnowConvert.SsisExpr.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration
{
    /// <summary>
    /// Holds no instance state beyond constants; everything that varies between calls travels in
    /// the context argument.
    /// </summary>
    public class SsisExpressionTranslator
    {
        /// <summary>
        /// Placeholder texts for the EWI fallback in TranslateVariableWithExpression, used when the
        /// matched variable, its expression or its constant reference is null.
        /// </summary>
        private const string ExpressionNotAvailableText = "EXPRESSION_NOT_AVAILABLE";
        private const string NoVariableNameText = "NO_VARIABLE_NAME";

        /// <summary>
        /// SSIS and plain spellings of the types whose cast size is written as precision plus
        /// scale; IsNumericWithScale compares against them ignoring case.
        /// </summary>
        private const string DtNumericTypeName = "DT_NUMERIC";
        private const string NumericTypeName = "NUMERIC";
        private const string DtDecimalTypeName = "DT_DECIMAL";
        private const string DecimalTypeName = "DECIMAL";

        /// <summary>
        /// Both operands are translated, left before right, before the operator is matched, so
        /// every case receives finished SQL operands; an operator type with no case throws
        /// NotImplementedException naming that type.
        /// </summary>
        private SqlExpr TranslateBinaryOperation(SsisExprBinaryOperation binaryOp,
            SsisExpressionTranslationContext ctx)
        {
            var left = Translate(binaryOp.Left, ctx);
            var right = Translate(binaryOp.Right, ctx);
            switch (binaryOp)
            {
                case SsisExprPlus plus:
                    // Plus gets the original SSIS node as well as the translated operands, because
                    // choosing between concatenation and addition depends on the source operand
                    // types.
                    return TranslatePlusExpr(plus, left, right, ctx);
                case SsisExprAnd:
                    return SqlEmit.Instance.And(left, right);
                case SsisExprOr:
                    return SqlEmit.Instance.Or(left, right);
                case SsisExprGreaterThan:
                    return SqlEmit.Instance.Gt(left, right);
                case SsisExprGreaterEqualThan:
                    return SqlEmit.Instance.GtEq(left, right);
                case SsisExprLessThan:
                    return SqlEmit.Instance.Lt(left, right);
                case SsisExprLessEqualThan:
                    return SqlEmit.Instance.LtEq(left, right);
                case SsisExprEqualsThan:
                    return SqlEmit.Instance.Eql(left, right);
                case SsisExprNotEqualToThan:
                    return SqlEmit.Instance.NotEq(left, right);
                case SsisExprMultiply:
                    return SqlEmit.Instance.Mult(left, right);
                case SsisExprDiv:
                    return SqlEmit.Instance.Div(left, right);
                case SsisExprMinus:
                    return SqlEmit.Instance.Minus(left, right);
                case SsisExprModulus:
                    // SSIS modulus is emitted as a MOD(left, right) function call rather than as
                    // an infix operator.
                    return SqlEmit.Instance.FunctionExpr(SqlEmit.Instance.SingleNameExpr("MOD"), SqlEmit.Instance.ArgumentList([
                        SqlEmit.Instance.Argument(left),
                        SqlEmit.Instance.Argument(right)
                    ]));
            }

            throw new NotImplementedException(binaryOp.GetType().Name);
        }

        private SqlExpr TranslatePlusExpr(SsisExprBinaryOperation binaryOp, SqlExpr left, SqlExpr right,
            SsisExpressionTranslationContext ctx)
        {
            // If the context reports either SSIS operand as a string, the result is concatenation;
            // for example "A" + 1 concatenates, while 1 + 2 stays arithmetic addition.
            if (ctx.IsString(binaryOp.Left) || ctx.IsString(binaryOp.Right))
            {
                return SqlEmit.Instance.Concatenation(left, right);
            }
            else
            {
                return SqlEmit.Instance.Plus(left, right);
            }
        }

        /// <summary>
        /// Pattern matching takes the first case that fits, so each node goes to exactly one
        /// handler; a null expression or an unlisted node type reaches the default branch and
        /// throws NotImplementedException.
        /// </summary>
        public SqlExpr Translate(SsisExprExpression expr, SsisExpressionTranslationContext ctx)
        {
            switch (expr)
            {
                case SsisExprBinaryOperation binaryOp:
                    return TranslateBinaryOperation(binaryOp, ctx);
                case SsisExprConditionalExpr conditionalExpr:
                    return TranslateConditional(ctx, conditionalExpr);
                case SsisExprCall e:
                    return TranslateFunctionExpr(ctx, e);
                case SsisExprIdAccess id:
                    return TranslateId(ctx, id);
                case SsisExprLiteralExpr literal:
                    return TranslateLiteral(literal, ctx);
                case SsisExprNestedExpr nestedExpr:
                    // SSIS parentheses are kept as SQL parentheses so the grouping written in the
                    // source survives translation.
                    return SqlEmit.Instance.ParenthesizedExpr(new[] { Translate(nestedExpr.Expr, ctx) });
                case SsisExprNot notExpr:
                    return SqlEmit.Instance.Not(Translate(notExpr.Expr, ctx));
                case SsisExprQualifiedAccess qualifiedAccess:
                    return TranslateQualifiedAccess(ctx, qualifiedAccess);
                case SsisExprVariableAccess variableAccess:
                    return TranslateVariableAccess(variableAccess, ctx);
                case SsisExprCast cast:
                    return TranslateCastExpression(cast, ctx);
                case SsisExprNegative negativeExpr:
                    return SqlEmit.Instance.Negate(Translate(negativeExpr.Expr, ctx));
                case SsisExprDottedAccess dottedAccess:
                    return TranslateDottedAccess(dottedAccess, ctx);
                default:
                    throw new NotImplementedException(expr?.GetType().Name);
            }
        }

        /// <summary>
        /// Dotted member access keeps only the member name in the output; the qualifier is used
        /// solely to build the full column name for the collision lookup.
        /// </summary>
        private SqlExpr TranslateDottedAccess(SsisExprDottedAccess dottedAccess, SsisExpressionTranslationContext ctx)
        {
            var columnName = ctx.GetDottedAccessColumnName(dottedAccess);
            // When the full dotted column name was renamed to avoid a column collision, the
            // renamed alias replaces the member name entirely.
            if (ctx.ReverseCollisionCausingColumns.TryGetValue(columnName, out var renamedAlias))
                return SqlEmit.Instance.SingleNameExpr((SqlIdent)renamedAlias);

            // Otherwise brackets are stripped and the name sanitized, so a member written as
            // [Amount] becomes Amount before sanitizing.
            var memberName = dottedAccess.Member.Id.Text;
            CommonUtils.RemoveBrackets(ref memberName);
            return SqlEmit.Instance.SingleNameExpr((SqlIdent)memberName.SanitizeIdentifier());
        }

        /// <summary>
        /// The SSIS type name is mapped to a Snowflake type; size information is added only when
        /// the mapped type is a simple data type, and any other mapped type is used unchanged.
        /// </summary>
        private SqlExpr TranslateCastExpression(SsisExprCast castExpression, SsisExpressionTranslationContext ctx)
        {
            var targetType = SsisToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSsisType(
                castExpression.TypeSection.TypeName.Text);

            if (targetType is SqlSimpleDataType simpleType)
            {
                // With a single dimension, numeric-with-scale types use fixed precision 38 and
                // take the dimension as scale, so (DT_DECIMAL, 2) yields size (38, 2); other types
                // take the dimension as their length, so (DT_WSTR, 50) yields size 50.
                if (castExpression.TypeSection is SsisExprTypeCastLengthSection lengthSection)
                {
                    var precisionLiteral = SqlEmit.Instance.Literal(CastDimensionText(lengthSection.Length), SqlLiteralKind.Integer);
                    var typeSize = IsNumericWithScale(castExpression.TypeSection.TypeName.Text)
                        ? SqlEmit.Instance.DataTypeSize(
                            SqlEmit.Instance.LiteralPrecision(SqlEmit.Instance.Literal("38", SqlLiteralKind.Integer)),
                            true,
                            SqlEmit.Instance.LiteralPrecision(precisionLiteral))
                        : SqlEmit.Instance.DataTypeSize(SqlEmit.Instance.LiteralPrecision(precisionLiteral));
                    targetType = simpleType.Copy(dataTypeSize: typeSize);
                }
                else if (castExpression.TypeSection is SsisExprTypeCastLengthCodePrecSection lengthCodePrecSection)
                {
                    // With a three-part section, numeric types take Length as precision and
                    // Precision as scale, so (DT_NUMERIC, 10, 2) yields (10, 2); other types keep
                    // only Length and drop the remaining dimension.
                    var precisionLiteral = SqlEmit.Instance.Literal(CastDimensionText(lengthCodePrecSection.Length), SqlLiteralKind.Integer);
                    var typeSize = IsNumericWithScale(castExpression.TypeSection.TypeName.Text)
                        ? SqlEmit.Instance.DataTypeSize(
                            SqlEmit.Instance.LiteralPrecision(precisionLiteral),
                            true,
                            SqlEmit.Instance.LiteralPrecision(SqlEmit.Instance.Literal(CastDimensionText(lengthCodePrecSection.Precision), SqlLiteralKind.Integer)))
                        : SqlEmit.Instance.DataTypeSize(SqlEmit.Instance.LiteralPrecision(precisionLiteral));
                    targetType = simpleType.Copy(dataTypeSize: typeSize);
                }
            }

            // Any operand that is not already parenthesized, a single name or a literal is wrapped
            // in parentheses, so the cast applies to the whole translated operand, such as all of
            // a + b, rather than only to its last term.
            var exp = Translate(castExpression.Expr, ctx);
            if (exp is not (SqlParenthesizedExpr or SqlSingleNameExpr or SqlLiteralExpr))
                exp = SqlEmit.Instance.ParenthesizedExpr(new[] { exp });
            return SqlEmit.Instance.ExplicitCast(exp, targetType);
        }

        /// <summary>
        /// Uses the parsed dimension when ParseCastDimension returns non-null, otherwise the
        /// literal text exactly as written.
        /// </summary>
        private static string CastDimensionText(SsisExprLiteralValue literal) =>
            SsisLiteralParsingUtils.ParseCastDimension(literal.Text) ?? literal.Text;

        /// <summary>
        /// The comparison ignores case, so dt_decimal and Decimal both count as numeric with scale.
        /// </summary>
        private static bool IsNumericWithScale(string ssisTypeName) =>
            ssisTypeName.Equals(DtNumericTypeName, StringComparison.OrdinalIgnoreCase)
            || ssisTypeName.Equals(NumericTypeName, StringComparison.OrdinalIgnoreCase)
            || ssisTypeName.Equals(DtDecimalTypeName, StringComparison.OrdinalIgnoreCase)
            || ssisTypeName.Equals(DecimalTypeName, StringComparison.OrdinalIgnoreCase);

        private SqlExpr TranslateConditional(SsisExpressionTranslationContext ctx,
            SsisExprConditionalExpr conditionalExpr)
        {
            // Try the deep nested conditional optimization first
            if (TrySpecialConditionalPattern(ctx, conditionalExpr, out var sqlExpr))
            {
                return sqlExpr;
            }

            // Standard translation for simple conditional expressions
            var condition = Translate(conditionalExpr.Condition, ctx);
            var thenResult = Translate(conditionalExpr.ThenExpr, ctx);
            var elseResult = Translate(conditionalExpr.ElseExpr, ctx);

            // Reached only when the else branch is not itself a conditional, so a ? b : c becomes
            // IFF(a, b, c), with condition, then and else translated in that order.
            return SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr("IFF"),
                SqlEmit.Instance.ArgumentList(
                    SqlEmit.Instance.Argument(condition),
                    SqlEmit.Instance.Argument(thenResult),
                    SqlEmit.Instance.Argument(elseResult)));
        }


        private SqlExpr TranslateFunctionExpr(SsisExpressionTranslationContext ctx, SsisExprCall e)
        {
            // Try special function patterns first
            if (TrySpecialPattern(ctx, e, out var sqlExpr))
            {
                return sqlExpr;
            }

            // Standard function translation for non-special functions
            string? functionName = e.FunctionName.Text;
            // The renamed name is emitted, but the reviewed-function check below uses the original
            // SSIS name.
            string renamedFunction = ctx.CheckForRenamings(functionName);

            var translatedFuncExpr = SqlEmit.Instance.SingleNameExpr(renamedFunction);
            var convertedArgs = e.Args.Select(arg => SqlEmit.Instance.Argument(Translate(arg, ctx))).ToArray();

            // Arguments are translated in source order before the EWI decision, so an unreviewed
            // function still gets its call and arguments fully converted and only gains an
            // attached issue.
            var funcExpr = SqlEmit.Instance.FunctionExpr(
                translatedFuncExpr,
                SqlEmit.Instance.ArgumentList(convertedArgs));

            // Check if this is a known reviewed function
            if (!SsisReviewedFunctions.IsReviewed(functionName))
            {
                // Not a known function - add EWI
                return ctx.AddEwiToExpression(funcExpr, IssuesList.AutomationsFunctionMissing, functionName);
            }

            // Known function - return as-is
            return funcExpr;
        }

        /// <summary>
        /// Attempts to translate special SSIS expression patterns that have custom optimizations.
        /// </summary>
        private bool TrySpecialPattern(SsisExpressionTranslationContext ctx, SsisExprCall call, out SqlExpr resultExpr)
        {
            // Try each translator in sequence until one handles the pattern
            resultExpr = ctx.SpecialFunctionTranslators
                .Select(translator => translator.ConvertFunctionCall(call, ctx))
                .FirstOrDefault(result => result != null);

            // Select is lazy, so FirstOrDefault stops at the first translator returning non-null
            // and later translators are never asked; an empty list, or a list where every
            // translator returns null, leaves resultExpr null and returns false.
            return resultExpr != null;
        }
        /// <summary>
        /// Currently delegates only to nested-conditional detection; o is null whenever the method
        /// returns false.
        /// </summary>
        private bool TrySpecialConditionalPattern(SsisExpressionTranslationContext ctx, SsisExprConditionalExpr conditional, out SqlExpr o)
        {
            o = null;
            if (TryDetectNestedConditionalPattern(conditional, ctx, out o))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Flattens a conditional chain along its else branches into ordered (condition, value)
        /// pairs and unwraps parentheses at every step; conditionals inside a condition or a then
        /// branch are left for ordinary recursive translation.
        /// </summary>
        private void DetectConditionalPattern(SsisExprExpression expr,
            List<(SsisExprExpression? condition, SsisExprExpression value)> pairs)
        {
            // Unwrap nested expressions
            if (expr is SsisExprNestedExpr nested)
            {
                DetectConditionalPattern(nested.Expr, pairs);
                return;
            }

            // For a ? x : (b ? y : z) the pairs are (a, x), (b, y) and finally (null, z); the
            // final pair always has a null condition.
            if (expr is SsisExprConditionalExpr condExpr)
            {
                // This is a conditional: condition ? thenValue : elseContinue
                pairs.Add((condExpr.Condition, condExpr.ThenExpr));

                // Continue checking the else branch
                DetectConditionalPattern(condExpr.ElseExpr, pairs);
            }
            else
            {
                // This is the final else value
                pairs.Add((null!, expr));
            }
        }

        /// <summary>
        /// Detects a nested conditional pattern by traversing down the else branches.
        /// </summary>
        private bool TryDetectNestedConditionalPattern(SsisExprExpression conditionalExpr,
            SsisExpressionTranslationContext ctx, out SqlExpr sqlExpr)
        {
            // A single conditional flattens to two pairs and is rejected here, which sends it to
            // IFF; three or more pairs mean at least two chained conditions.
            sqlExpr = null;
            var conditionPairs = new List<(SsisExprExpression? condition, SsisExprExpression value)>();

            // Collect all conditions and values in order
            DetectConditionalPattern(conditionalExpr, conditionPairs);

            // Convert to a CASE expression if we have multiple conditions
            if (conditionPairs.Count > 2) // At least 2 conditions + 1 else
            {
                // Pairs keep their collected order, so WHEN branches are tested in the same order
                // as the original chain and the null-condition pair becomes the ELSE branch; for
                // the example above this gives CASE WHEN a THEN x WHEN b THEN y ELSE z END.
                var result = conditionPairs.Select<(SsisExprExpression? condition, SsisExprExpression value), SqlCaseOption>(p =>
                    {
                        if (p.condition != null)
                        {
                            return SqlEmit.Instance.CaseWhen(Translate(p.condition, ctx),
                                Translate(p.value, ctx));
                        }
                        else
                        {
                            return SqlEmit.Instance.CaseElse(Translate(p.value, ctx));
                        }
                    }
                ).ToArray();
                // Passing null as the first argument means no CASE operand, so each WHEN carries
                // its own full condition.
                sqlExpr = SqlEmit.Instance.CaseExpr(null, result);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Integer and real numbers both pass their text through unchanged as numeric literals;
        /// strings are rewritten by SsisStringLiteralConverter; any other literal kind throws
        /// NotImplementedException.
        /// </summary>
        private SqlExpr TranslateLiteral(SsisExprLiteralExpr literal, SsisExpressionTranslationContext ctx)
        {
            switch (literal.Value.Kind)
            {
                case SsisLiteralKind.Number:
                case SsisLiteralKind.RealNumber:
                    return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(literal.Value.Text, SqlLiteralKind.Numeric));
                case SsisLiteralKind.String:
                    return SqlEmit.Instance.LiteralExpr(
                        SqlEmit.Instance.Literal(SsisStringLiteralConverter.ConvertToSnowflake(literal.Value.Text), SqlLiteralKind.String));
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// The node is cast to SsisExprIdentifierAccess, which fails for any SsisExprIdAccess of
        /// another subtype; when the context has no column mapping, the raw identifier text is
        /// emitted without bracket removal or sanitizing.
        /// </summary>
        private static SqlExpr TranslateId(SsisExpressionTranslationContext ctx, SsisExprIdAccess id)
        {
            if (ctx.TryGetQualifiedAccessForColumnReference(((SsisExprIdentifierAccess)id).Id.Text, out var expr))
            {
                return expr;
            }

            return SqlEmit.Instance.SingleNameExpr(((SsisExprIdentifierAccess)id).Id.Text);
        }

        /// <summary>
        /// The context lookup uses the raw text with brackets still in place; only when it fails
        /// are brackets removed and the name sanitized.
        /// </summary>
        private static SqlExpr TranslateQualifiedAccess(SsisExpressionTranslationContext ctx,
            SsisExprQualifiedAccess qualifiedAccess)
        {
            var refersTo = ((SsisExprIdentifierAccess)qualifiedAccess).Id.Text;
            if (ctx.TryGetQualifiedAccessForColumnReference(refersTo, out var memberAccess)) return memberAccess;
            CommonUtils.RemoveBrackets(ref refersTo);
            refersTo = refersTo.SanitizeIdentifier();

           return SqlEmit.Instance.SingleNameExpr(
                SqlEmit.Instance.IdentMultipleLines(refersTo));
        }

        /// <summary>
        /// Resolution order matters: context-free system variables first, then the package variable
        /// lookup, then the VariableResolver override, inline expression expansion, control-flow
        /// host parameters, typed system variables and finally a dbt variable reference, so a
        /// variable with an expression is expanded even inside a control flow task.
        /// </summary>
        private SqlExpr TranslateVariableAccess(SsisExprVariableAccess variableAccess, SsisExpressionTranslationContext ctx)
        {
            var variableName = variableAccess.Id.Text;

            var systemVariableExpression = SsisSystemVariableMapper.TryMapContextFreeReference(variableName);
            if (systemVariableExpression is not null) return systemVariableExpression;

            var matchedVariable = ctx.FindVariableReference(variableName);

            // Matched variables use their ConstantReference; otherwise the name is converted into
            // a dbt constant reference; either way it is sanitized.
            var referenceName = matchedVariable is not null 
                    ? SsisNameUtilities.SanitizeName(matchedVariable.ReferencedVariable.ConstantReference)
                    : SsisNameUtilities.SanitizeName(SsisVariableReferenceUtils.ConvertToDbtConstantReference(variableName));

            if (matchedVariable is null)
            {
                var fallbackExpression = ctx.SystemVariableResolver?.Invoke(variableName);
                if (fallbackExpression is not null) return fallbackExpression;

                // Thrown when the variable is absent from the package and SystemVariableResolver
                // is null or returns null.
                throw new InvalidOperationException(
                    $"Variable '{variableName}' not found in package variables.");
            }

            // A non-null result from VariableResolver overrides every later rule, including
            // expression expansion; a null resolver or a null result continues to the checks
            // below.
            var expression = ctx.VariableResolver?.Invoke(matchedVariable.ReferencedVariable);
            if (expression is not null)
                return expression;

            if (matchedVariable.ReferencedVariable.HasExpression)
            {
                return TranslateVariableWithExpression(variableAccess, matchedVariable, ctx);
            }

            // A variable used from a control flow task becomes a host parameter named after its
            // sanitized reference rather than a dbt variable reference.
            if (SsisExprDecorations.IsVariableInControlFlowTask(variableAccess, ctx.DecorableInstance))
            {
                return SqlEmit.Instance.HostParameterName(
                    SqlEmit.Instance.SingleNameExpr(
                        SqlEmit.Instance.Ident(referenceName)));
            }

            if (SsisSystemVariableMapper.IsSystemVariable(matchedVariable.ReferencedVariable))
            {
                return TranslateSystemVariableAccess(matchedVariable, ctx);
            }

            return DbtUtils.CreateDbtVariableReference(matchedVariable);
        }

        /// <summary>
        /// A system variable whose run-value type is unknown keeps its dbt reference with an EWI
        /// attached; VARCHAR is returned uncast; every other type is wrapped in a cast to the
        /// mapped Snowflake type.
        /// </summary>
        private static SqlExpr TranslateSystemVariableAccess(EtlVariableReference systemVariable,
            SsisExpressionTranslationContext ctx)
        {
            var variableReference = DbtUtils.CreateDbtVariableReference(systemVariable);
            var dataType = SsisSystemVariableMapper.GetRunValueDataType(systemVariable.ReferencedVariable);

            if (dataType is null)
                return ctx.AddEwiToExpression(variableReference, IssuesList.AutomationsMissingSystemVariable,
                    systemVariable.ReferencedVariable.Name);

            // Exact, case-sensitive string comparison, so only the spelling VARCHAR skips the
            // cast.
            if (dataType == "VARCHAR")
                return variableReference;

            return SqlEmit.Instance.ExplicitCast(
                variableReference,
                SsisToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(dataType));
        }

        /// <summary>
        /// Inlines a variable's own SSIS expression by parsing and translating it; for A
        /// referencing B and B referencing A, expanding A marks A, translating B marks B, and
        /// reaching A again returns A's type default with a circular-reference EWI.
        /// </summary>
        private SqlExpr TranslateVariableWithExpression(SsisExprVariableAccess variableAccess,
            EtlVariableReference matchedVariable, SsisExpressionTranslationContext ctx)
        {
            try
            {
                var variableName = matchedVariable.ReferencedVariable.ConstantReference;
                var ssisType = matchedVariable.ReferencedVariable.DataType;

                // Check for circular reference
                if (ctx.IsVariableBeingExpanded(variableName))
                {
                    // Circular reference detected - return default value with EWI
                    var defaultValue = SsisTypeHelper.GetDefaultSnowflakeValueForSsisType(ssisType);
                    return ctx.AddEwiToExpression(defaultValue,
                        IssuesList.CircularReferenceInVariableExpression,
                        variableAccess.Id.Text,
                        ssisType);
                }

                // Get the variable's expression and parse it
                var expressionStr = matchedVariable.ReferencedVariable.Expression;

                // A fresh parser is created for each expansion, and the variable's expression text
                // is parsed here, so invalid text fails at this point.
                var parser = new SsisExprParser();
                var parsedExpression = parser.ParseExpr(expressionStr, default);

                // The control-flow marker is copied onto each variable access inside the parsed
                // expression, so inner variables without expressions also become host parameters.
                if (SsisExprDecorations.IsVariableInControlFlowTask(variableAccess, ctx.DecorableInstance))
                {
                    // Mark that we reached this point indirectly from a control flow task
                    foreach (var item in parsedExpression.DescendentCompounds(false).OfType<SsisExprVariableAccess>())
                    {
                        SsisExprDecorations.MarkAsVariableInControlFlowTask(item, ctx.DecorableInstance);
                    }
                }

                // Create a new context with this variable added to expansion set
                var newCtx = ctx.WithVariableBeingExpanded(variableName);

                // Translate the expression with the new context
                var translatedExpr = Translate(parsedExpression, newCtx);

                // Parentheses keep the inlined expression grouped inside any surrounding operator,
                // and the attached block comment names the variable that was expanded.
                return SqlEmit.Instance.ParenthesizedExpr(new[] { translatedExpr })
                    .ApplyToComments(null, null, b =>
                    {
                        b.Add(SqlEmit.Instance.BlockComment($"Expanded Variable: {variableAccess.Id.Text}"));
                    }, null);
            }
            catch (Exception) // If parsing fails, fall back to simple variable reference
            {
                // Any exception from parsing or from translating the inlined expression ends here;
                // the result is a plain name carrying an EWI that includes the expression text or
                // the placeholder.
                var expressionText = matchedVariable?.ReferencedVariable?.Expression ?? ExpressionNotAvailableText;
                var fallbackName = matchedVariable?.ReferencedVariable?.ConstantReference ?? NoVariableNameText;
                return (SqlExpr)ctx.AddEwiHandler?.Invoke(SqlEmit.Instance.SingleNameExpr(fallbackName),
                    IssuesList.AutomationsContainMicrosoftVariableCustomExpression,
                    new[] { expressionText });
            }
        }
    }
}
