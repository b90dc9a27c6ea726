/*
 * Generates Snowflake SQL expression trees that stand in for Oracle in-routine collections held as
 * semi-structured arrays and objects. Each builder returns a new SqlExpr, and most of them go
 * through BuildFunction to produce a plain named function call. Element reads are composed in
 * layers: ToZeroBasedIndex shifts the Oracle subscript, GET reads the element, and CASE guards
 * wrap the read in bounds and null checks. Writes rebuild the whole array with ARRAY_SLICE and
 * ARRAY_CAT instead of updating it in place. SQL NULL is encoded as JSON null on the way in and
 * decoded with NULLIF on the way out, and FormatNestedRebuild only sets printer templates on nodes
 * the builders have already created.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Utilities
{
    /// <summary>
    /// Builds Snowflake SEMI_STRUCTURED collection expressions for flattened
    /// in-routine Oracle collections.
    /// </summary>
    internal static class OraCollectionExpressionBuilder
    {
        /// <summary>
        /// Each message is sent through BuildRaise into PARSE_JSON, so the text appears in the
        /// runtime error that the guard raises.
        /// </summary>
        private const string SubscriptBeyondCountMessage = "SSC_ORA_06533_SUBSCRIPT_BEYOND_COUNT";
        private const string NullSubscriptMessage = "SSC_ORA_06502_NULL_COLLECTION_SUBSCRIPT";
        private const string UninitializedCollectionMessage = "SSC_ORA_06531_UNINITIALIZED_COLLECTION";
        private const string UninitializedCompositeMessage = "SSC_ORA_06530_UNINITIALIZED_COMPOSITE";
        private const string LastMethodName = "LAST";
        private const string CountMethodName = "COUNT";

        /// <summary>
        /// Sql builds the ANSI SQL nodes used throughout the class; Sf is used only to get the
        /// OBJECT type in CastToObject.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;
        /// <summary>
        /// Printer template of three slots that FormatNestedRebuild attaches to argument lists. The
        /// first slot raises the indent and starts a new line, and the second lowers the indent and
        /// adds new lines.
        /// </summary>
        private static readonly CompoundTemplate MultilineArgumentListTemplate = Template.New(
            null,
            null,
            new AstTemplate[]
            {
                Template.NewSlot(null, null, new PrintOp[] { PrintOp.IncIndent, PrintOp.NewLine }, null, null, null, null),
                Template.NewSlot(null, null, new PrintOp[] { PrintOp.DecIndent, PrintOp.NewLine }, null, null, null, new PrintOp[] { PrintOp.NewLine }),
                Template.NewSlot(null, null, null, null, null, null, null)
            });

        internal static SqlExpr BuildArrayAppend(SqlExpr collectionRef, SqlExpr newValue)
        {
            return BuildFunction("ARRAY_APPEND", collectionRef, newValue);
        }

        internal static SqlExpr BuildArrayCat(SqlExpr left, SqlExpr right)
        {
            return BuildFunction("ARRAY_CAT", left, right);
        }

        internal static SqlExpr BuildArrayDistinct(SqlExpr collectionRef)
        {
            return BuildFunction("ARRAY_DISTINCT", collectionRef);
        }

        internal static SqlExpr BuildArrayExcept(SqlExpr left, SqlExpr right)
        {
            return BuildFunction("ARRAY_EXCEPT", left, right);
        }

        internal static SqlExpr BuildArrayIntersection(SqlExpr left, SqlExpr right)
        {
            return BuildFunction("ARRAY_INTERSECTION", left, right);
        }

        internal static SqlExpr BuildArraySize(SqlExpr collectionRef)
        {
            return BuildFunction("ARRAY_SIZE", collectionRef);
        }

        internal static SqlExpr BuildArraySlice(SqlExpr collectionRef, SqlExpr fromIndex, SqlExpr toIndex)
        {
            return BuildFunction("ARRAY_SLICE", collectionRef, fromIndex, toIndex);
        }

        internal static SqlExpr BuildGet(SqlExpr collectionRef, SqlExpr key)
        {
            return BuildFunction("GET", collectionRef, key);
        }

        /// <summary>
        /// Builds a Snowflake GET against an associative collection whose
        /// name is bound as the host parameter :name.
        /// </summary>
        internal static SqlExpr BuildAssociativeGet(string collectionName, SqlExpr key)
        {
            var collectionRef = Sql.SingleNameExpr((SqlIdent)collectionName);
            return BuildGet(Sql.HostParameterName(collectionRef), key);
        }

        internal static SqlExpr BuildObjectConstruct(IReadOnlyList<SqlExpr> keyValueArguments)
        {
            return BuildFunction("OBJECT_CONSTRUCT", keyValueArguments.ToArray());
        }

        internal static SqlExpr BuildObjectInsert(SqlExpr baseExpr, SqlExpr key, SqlExpr value)
        {
            // The trailing TRUE literal is OBJECT_INSERT's update flag, so inserting a key that
            // already exists overwrites it.
            return BuildFunction(
                "OBJECT_INSERT",
                baseExpr,
                key,
                value,
                Sql.LiteralExpr(Sql.Literal(true)));
        }

        internal static SqlExpr BuildCoalescedObjectInsert(SqlExpr baseExpr, SqlExpr key, SqlExpr value)
        {
            // The default fallback is OBJECT_CONSTRUCT() with no arguments, an empty object, so a
            // NULL base becomes {} before the insert.
            return BuildCoalescedObjectInsert(
                baseExpr,
                key,
                value,
                fallbackExpr: Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"OBJECT_CONSTRUCT"),
                    null));
        }

        internal static SqlExpr BuildCoalescedObjectInsert(SqlExpr baseExpr, SqlExpr key, SqlExpr value, SqlExpr fallbackExpr)
        {
            // OBJECT_INSERT fails when the target object is NULL.
            return BuildObjectInsert(BuildFunction("COALESCE", baseExpr, fallbackExpr), key, value);
        }

        internal static SqlExpr BuildTypedSemiStructuredValue(SqlExpr value, SqlDataType slotType)
        {
            // For a plain column x with a slot type, the result is CAST(COALESCE(TO_VARIANT(x),
            // PARSE_JSON('null')) AS type).
            SqlExpr protectedValue = BuildProtectedSemiStructuredValue(value);

            // JSON null is returned without a cast, so the null marker keeps its semi-structured
            // form whatever the slot type is.
            if (slotType == null || IsJsonNull(protectedValue))
            {
                return protectedValue;
            }

            return Sql.ExplicitCast(protectedValue, slotType);
        }

        internal static SqlExpr BuildProtectedSemiStructuredValue(SqlExpr value)
        {
            // Parentheses are looked through only for the checks below. The value that is returned
            // or wrapped keeps its original parentheses.
            SqlExpr unwrappedValue = UnwrapParentheses(value);

            // A bare identifier spelled NULL, in any case, is treated as a null literal and not as
            // a column reference.
            if (unwrappedValue is SqlSingleNameExpr nameExpr &&
                nameExpr.GetName(NameFormat.Alias).Equals("NULL", StringComparison.OrdinalIgnoreCase))
            {
                return BuildJsonNull();
            }

            if (unwrappedValue is ISqlLiteral literal)
            {
                // A literal of null kind, or one whose unquoted text is empty, becomes JSON null.
                // Any other literal is passed through unwrapped.
                return IsOracleNullLiteral(literal)
                    ? BuildJsonNull()
                    : value;
            }

            // Values that already carry the protection shape are returned as they are, so calling
            // this twice does not nest COALESCE(TO_VARIANT(COALESCE(...))).
            if (IsAlreadyProtectedSemiStructuredValue(unwrappedValue))
            {
                return value;
            }

            // TO_VARIANT of a SQL NULL is NULL, so COALESCE replaces it with JSON null and the
            // stored slot holds an explicit null value.
            return BuildFunction(
                "COALESCE",
                BuildFunction("TO_VARIANT", value),
                BuildJsonNull());
        }

        internal static SqlExpr DecodeJsonNullToSqlNull(SqlExpr value)
        {
            // Inverse of BuildProtectedSemiStructuredValue: NULLIF turns a stored JSON null back
            // into SQL NULL and leaves every other value alone.
            return BuildFunction("NULLIF", value, BuildJsonNull());
        }

        internal static SqlExpr CastToObject(SqlExpr value)
        {
            return Sql.ExplicitCast(value, Sf.ObjectType());
        }

        internal static SqlExpr BuildArrayReplaceAtIndex(
            SqlExpr collectionRef,
            SqlExpr zeroBasedIndex,
            SqlExpr newValue)
        {
            return BuildArrayReplaceAtIndex(collectionRef, zeroBasedIndex, newValue, out _);
        }

        /// <summary>
        /// Like BuildArrayReplaceAtIndex, but also formats the outer rebuild
        /// and the inner ARRAY_CAT(slice, ARRAY_CONSTRUCT(value)) multiline.
        /// </summary>
        internal static SqlExpr BuildMultilineArrayReplaceAtIndex(
            SqlExpr collectionRef,
            SqlExpr zeroBasedIndex,
            SqlExpr newValue,
            IDecorable decorable)
        {
            var rebuildExpr = BuildArrayReplaceAtIndex(
                collectionRef,
                zeroBasedIndex,
                newValue,
                out var innerRebuild);

            FormatNestedRebuild(decorable, rebuildExpr, innerRebuild);

            return rebuildExpr;
        }

        /// <summary>
        /// Builds the internal ARRAY_CAT chain for replacing a value at the
        /// given index and exposes the inner one (slice + new-element
        /// array) so multiline formatting can target it independently.
        /// </summary>
        private static SqlExpr BuildArrayReplaceAtIndex(
            SqlExpr collectionRef,
            SqlExpr zeroBasedIndex,
            SqlExpr newValue,
            out SqlExpr innerRebuild)
        {
            // Snowflake ARRAY_SLICE excludes its upper bound. For index 2, this keeps elements 0
            // and 1.
            var leadingArray = BuildArraySlice(
                collectionRef,
                Sql.LiteralExpr((SqlLiteral)0),
                zeroBasedIndex);

            SqlExpr oneBasedIndex;

            // A literal index is folded at build time, so index 2 gives the literal 3 instead of
            // the expression 2 + 1.
            if (TryGetIntegerLiteral(zeroBasedIndex, out var zeroBasedIntValue))
            {
                oneBasedIndex = Sql.LiteralExpr((SqlLiteral)(zeroBasedIntValue + 1));
            }
            else
            {
                oneBasedIndex = Sql.Plus(
                    zeroBasedIndex,
                    Sql.LiteralExpr((SqlLiteral)1));
            }

            // Worked example with index 2 on a 5-element array: the trailing slice is
            // ARRAY_SLICE(c, 3, 5), the elements 3 and 4. The result is then 0, 1, new, 3, 4.
            var trailingArray = BuildArraySlice(
                collectionRef,
                oneBasedIndex,
                BuildArraySize(collectionRef));

            // The new value is wrapped in a one-element array because ARRAY_CAT joins arrays, not
            // single values.
            var replacementArray = BuildFunction("ARRAY_CONSTRUCT", newValue);

            // ARRAY_CAT accepts only two array arguments, so the replacement
            // rebuild must preserve the source prefix and suffix separately.
            innerRebuild = BuildFunction("ARRAY_CAT", leadingArray, replacementArray);

            return BuildFunction("ARRAY_CAT", innerRebuild, trailingArray);
        }

        /// <summary>
        /// Wraps an already-decoded element reference in Oracle subscript
        /// admission semantics: uninitialized collection, NULL subscript and
        /// subscript beyond count raise at runtime.
        /// </summary>
        internal static SqlExpr BuildSubscriptAdmissionGuard(SqlExpr elementRef, SqlExpr collectionRef, SqlExpr zeroBasedIndex)
        {
            // A literal index that is zero or more skips the lower-bound test because it can never
            // be negative. A non-literal or negative index also gets the >= 0 check, so an index
            // of -1 fails the bounds branch.
            var isLiteralIndex = TryGetIntegerLiteral(zeroBasedIndex, out var literalIndex);
            // ARRAY_SIZE of a NULL collection is NULL, so this comparison is not true and
            // evaluation moves on to the later branches.
            SqlExpr upperBoundTest = Sql.LtEq(zeroBasedIndex, ZeroBasedLastIndex(collectionRef));
            if (!isLiteralIndex || literalIndex < 0)
            {
                upperBoundTest = Sql.And(
                    Sql.GtEq(
                        zeroBasedIndex,
                        Sql.LiteralExpr((SqlLiteral)0)),
                    upperBoundTest);
            }

            // CASE branches are tested in order. A position inside the bounds returns the element
            // before any raise branch is considered.
            var options = new List<SqlCaseOption>
            {
                Sql.CaseWhen(upperBoundTest, elementRef),
                Sql.CaseWhen(IsNullTest(collectionRef), BuildRaise(UninitializedCollectionMessage))
            };

            // A literal index cannot be NULL, so the NULL-subscript branch is added only for an
            // expression index.
            if (!isLiteralIndex)
            {
                options.Add(Sql.CaseWhen(IsNullTest(zeroBasedIndex), BuildRaise(NullSubscriptMessage)));
            }

            // Any case the earlier branches do not catch ends in the beyond-count raise, which
            // includes negative indices on an initialized collection.
            options.Add(Sql.CaseElse(BuildRaise(SubscriptBeyondCountMessage)));

            return Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(options));
        }

        /// <summary>
        /// Guards an element reference by the collection bounds and returns
        /// the supplied fallback when the position is out of range.
        /// </summary>
        internal static SqlExpr BuildAggregateSubscriptGuard(
            SqlExpr elementRef,
            SqlExpr collectionRef,
            SqlExpr zeroBasedIndex,
            SqlExpr missingPositionFallback)
        {
            // Both bounds are always tested here, even for literal indices. An out-of-range
            // position returns the fallback and never raises.
            var bounds = Sql.And(
                Sql.GtEq(
                    zeroBasedIndex,
                    Sql.LiteralExpr((SqlLiteral)0)),
                Sql.LtEq(zeroBasedIndex, ZeroBasedLastIndex(collectionRef)));

            return Sql.CaseExpr(
                null,
                Sequence.Create<SqlCaseOption>(
                    Sql.CaseWhen(bounds, elementRef),
                    Sql.CaseElse(missingPositionFallback)));
        }

        internal static SqlExpr BuildUninitializedCompositeGuard(SqlExpr nestedObjectRef, SqlExpr nestedObjectTest)
        {
            // IS_NULL_VALUE catches a JSON null stored in the slot, while the null predicate
            // catches a missing or SQL NULL value. Either one raises the uninitialized-composite
            // message.
            var isNullJsonExpr = BuildFunction("IS_NULL_VALUE", nestedObjectTest);
            return BuildRaisingCase(
                raiseWhen: Sql.Or(IsNullTest(nestedObjectTest), isNullJsonExpr),
                message: UninitializedCompositeMessage,
                value: nestedObjectRef);
        }

        internal static SqlExpr BuildGuardedWriteElementReference(SqlExpr collectionRef, SqlExpr zeroBasedIndex)
        {
            // An expression index is parenthesized so it stays grouped when it is printed inside
            // GET and inside the >= and <= comparisons of the guard.
            SqlExpr guardedIndex = zeroBasedIndex;
            if (!TryGetIntegerLiteral(zeroBasedIndex, out _))
            {
                guardedIndex = Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(zeroBasedIndex));
            }

            // Layers the composite guard inside the subscript guard. The subscript branches are
            // checked first, and only then is the element read and tested for null. Two separate
            // GET nodes are built, one as the returned value and one as the tested expression.
            return BuildSubscriptAdmissionGuard(
                BuildUninitializedCompositeGuard(
                    BuildGet(collectionRef, guardedIndex),
                    BuildGet(collectionRef, guardedIndex)),
                collectionRef,
                guardedIndex);
        }

        private static SqlExpr BuildRaisingCase(SqlExpr raiseWhen, string message, SqlExpr value)
        {
            return Sql.CaseExpr(
                null,
                Sequence.Create<SqlCaseOption>(
                    Sql.CaseWhen(raiseWhen, BuildRaise(message)),
                    Sql.CaseElse(value)));
        }

        /// <summary>
        /// The raise relies on PARSE_JSON failing at runtime on text that is not valid JSON. The
        /// message is written into the failing literal.
        /// </summary>
        private static SqlExpr BuildRaise(string message)
        {
            return BuildFunction(
                "PARSE_JSON",
                Sql.LiteralExpr(
                    Sql.Literal(message)));
        }

        private static SqlExpr IsNullTest(SqlExpr value)
        {
            return Sql.NullPredicate(
                value,
                Sql.NullPredicateIsNotNull(null));
        }

        internal static SqlExpr ZeroBasedLastIndex(SqlExpr collectionRef)
        {
            // For an array of size 4 this gives 3. For an empty array it gives -1, so no index of
            // zero or more passes an upper-bound test built from it.
            return Sql.Minus(
                BuildArraySize(collectionRef),
                Sql.LiteralExpr((SqlLiteral)1));
        }

        internal static SqlExpr ToZeroBasedIndex(
            SqlExpr oracleIndex,
            bool bindBareIdentifier = false)
        {
            // Without rounding, a non-literal subscript is shifted as it is, for example i becomes
            // i - 1.
            return ToZeroBasedIndex(oracleIndex, bindBareIdentifier, roundSubscript: false);
        }

        /// <summary>
        /// Builds a zero-based position after applying Oracle's NUMBER-to-
        /// PLS_INTEGER subscript conversion.
        /// </summary>
        internal static SqlExpr ToRoundedZeroBasedIndex(
            SqlExpr oracleIndex,
            bool bindBareIdentifier = false)
        {
            return ToZeroBasedIndex(oracleIndex, bindBareIdentifier, roundSubscript: true);
        }

        private static SqlExpr ToZeroBasedIndex(
            SqlExpr oracleIndex,
            bool bindBareIdentifier,
            bool roundSubscript)
        {
            // An integer literal is shifted at build time: 3 becomes the literal 2, with no bind
            // or rounding applied.
            if (TryGetIntegerLiteral(oracleIndex, out var oneBasedLiteral))
            {
                return Sql.LiteralExpr((SqlLiteral)(oneBasedLiteral - 1));
            }

            SqlExpr indexExpr = oracleIndex;
            // When asked, only a bare identifier is turned into a host parameter, so i becomes :i.
            // Member accesses and other expressions are left alone.
            if (bindBareIdentifier && oracleIndex is SqlSingleNameExpr)
            {
                indexExpr = Sql.HostParameterName(oracleIndex);
            }

            if (roundSubscript)
            {
                // With rounding, i becomes CAST(ROUND(i) AS the Int type alias) - 1, so 2.6 maps
                // to position 2.
                indexExpr = Sql.ExplicitCast(
                    BuildFunction("ROUND", indexExpr),
                    Sql.SimpleDataType(
                        Sql.TypeAliasKeyword(SqlTypeAlias.Int),
                        null));
            }

            return Sql.Minus(
                indexExpr,
                Sql.LiteralExpr((SqlLiteral)1));
        }

        /// <summary>
        /// Returns true when the index expression is Oracle's <c>NAME.LAST</c>
        /// sequential method call for the named collection.
        /// </summary>
        internal static bool IsLastCollectionIndex(SqlExpr indexExpr, string collectionName)
        {
            return IsOwnCollectionMethodIndex(indexExpr, collectionName, LastMethodName);
        }

        /// <summary>
        /// Returns true when the expression is Oracle's <c>NAME.COUNT</c>
        /// method for the named flattened collection.
        /// </summary>
        internal static bool IsCountCollectionIndex(SqlExpr indexExpr, string collectionName)
        {
            return IsOwnCollectionMethodIndex(indexExpr, collectionName, CountMethodName);
        }

        private static bool IsOwnCollectionMethodIndex(
            SqlExpr indexExpr,
            string collectionName,
            string methodName)
        {
            // Only member-access expressions qualify, so a call form such as arr.LAST() is
            // rejected here if the parser yields a function node.
            if (!(indexExpr is SqlMemberAccessExpr memberAccess))
            {
                return false;
            }

            // Both names are compared ignoring case, so arr.last matches the collection ARR with
            // method LAST. The member is read in Assessment format and the owner in Alias format.
            return memberAccess.Member.GetName(NameFormat.Assessment)
                .Equals(methodName, StringComparison.OrdinalIgnoreCase) &&
                memberAccess.GetOwnerName(NameFormat.Alias)
                .Equals(collectionName, StringComparison.OrdinalIgnoreCase);
        }

        internal static SqlExpr CollectionVariableReference(string collectionVariableName)
        {
            return Sql.SingleNameExpr((SqlIdent)collectionVariableName);
        }

        internal static SqlExpr NullLiteral()
        {
            return Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }

        /// <summary>
        /// Forces multiline formatting on the argument lists of the supplied
        /// Oracle collection rebuild expressions.
        /// </summary>
        internal static void FormatNestedRebuild(IDecorable decorable, params SqlExpr[] rebuildExpressions)
        {
            // Expressions that are not function calls are skipped without error.
            // BuildMultilineArrayReplaceAtIndex passes both the outer and the inner ARRAY_CAT.
            foreach (var expr in rebuildExpressions)
            {
                if (expr is SqlFunctionExpr funcExpr)
                {
                    PrettyPrinter.SetTemplate(
                        decorable,
                        funcExpr.ArgumentList,
                        MultilineArgumentListTemplate);
                }
            }
        }

        /// <summary>
        /// Adds EWI 0580 only for literal collection subscripts
        /// (e.g. arr(1) -> arr[0]). Non-literal indices such as arr(i)
        /// are skipped.
        /// </summary>
        internal static void AddIndexAdjustedNorvevexIfLiteral(
            SqlExpr oracleIndex,
            SqlStat assignmentStat,
            OraToSnowContext ctx,
            IEwiProcessor ewiProcessor)
        {
            // Only a direct literal node counts. A parenthesized literal or a negated number is
            // not matched, and the literal's text is passed as the issue argument.
            if (oracleIndex is SqlLiteralExpr literalIndex)
            {
                ewiProcessor.AddEwiDecoration(
                    assignmentStat,
                    ctx,
                    IssueName.ArrayIndexAdjustedNORVEVEX,
                    CommentPos.Above,
                    new string[] { literalIndex.Literal.Text });
            }
        }

        private static bool TryGetIntegerLiteral(SqlExpr expr, out int value)
        {
            value = 0;

            if (!(expr is SqlLiteralExpr literalExpr))
            {
                return false;
            }

            // Accepts an optional sign and surrounding whitespace in invariant culture. Text like
            // 3.5, 1e2 or a value outside the int range fails, and the caller then treats the
            // index as an expression.
            return int.TryParse(literalExpr.Literal.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        private static SqlExpr BuildJsonNull()
        {
            // The JSON null marker is PARSE_JSON('null'). IsJsonNull and
            // IsAlreadyProtectedSemiStructuredValue recognise exactly this shape.
            return BuildFunction(
                "PARSE_JSON",
                Sql.LiteralExpr(
                    Sql.Literal("null")));
        }

        private static bool IsOracleNullLiteral(ISqlLiteral literal)
        {
            // The literal's kind is checked first. The text check below also treats an empty
            // string literal as null, so '' becomes JSON null.
            if (literal is SqlLiteralExpr literalExpr &&
                literalExpr.Literal is SqlLiteral sqlLiteral &&
                sqlLiteral.Kind == LiteralKind.NullLiteral)
            {
                return true;
            }

            return string.IsNullOrEmpty(literal.GetLiteral(LiteralFormat.Unquoted));
        }

        private static SqlExpr UnwrapParentheses(SqlExpr value)
        {
            var current = value;
            // Strips nested single-element parentheses, so ((x)) becomes x. Unwrapping stops at a
            // parenthesized list with more than one element, or with a null first item.
            while (current is SqlParenthesizedExpr parenExpr &&
                parenExpr.Expr != null &&
                parenExpr.Expr.Count == 1)
            {
                var inner = parenExpr.Expr.First;
                if (inner == null)
                {
                    break;
                }
                current = inner;
            }

            return current;
        }

        private static bool IsAlreadyProtectedSemiStructuredValue(SqlExpr value)
        {
            if (IsJsonNull(value))
            {
                return true;
            }

            // Matches any two-argument COALESCE whose last argument is JSON null, which is the
            // shape BuildProtectedSemiStructuredValue produces. The first argument is not
            // inspected.
            return value is SqlFunctionExpr functionExpr &&
                FunctionArgumentUtils.GetFunctionName(functionExpr, NameFormat.Assessment).Equals("COALESCE", StringComparison.OrdinalIgnoreCase) &&
                functionExpr.ArgumentList.Arguments != null &&
                functionExpr.ArgumentList.Arguments.Count == 2 &&
                IsJsonNull(FunctionArgumentUtils.GetExpression(functionExpr.ArgumentList.Arguments.Last));
        }

        private static bool IsJsonNull(SqlExpr value)
        {
            value = UnwrapParentheses(value);

            // Parentheses are removed first, so (PARSE_JSON('null')) also counts. The argument
            // must be a single literal whose unquoted text is null in any case.
            return value is SqlFunctionExpr functionExpr &&
                FunctionArgumentUtils.GetFunctionName(functionExpr, NameFormat.Assessment).Equals("PARSE_JSON", StringComparison.OrdinalIgnoreCase) &&
                functionExpr.ArgumentList.Arguments != null &&
                functionExpr.ArgumentList.Arguments.Count == 1 &&
                FunctionArgumentUtils.GetExpression(functionExpr.ArgumentList.Arguments.First) is SqlLiteralExpr literalExpr &&
                literalExpr.GetLiteral(LiteralFormat.Unquoted).Equals("null", StringComparison.OrdinalIgnoreCase);
        }

        private static SqlExpr BuildFunction(string name, params SqlExpr[] arguments)
        {
            // Each expression is wrapped as a positional argument. With no expressions, this
            // produces an empty argument list.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)name),
                Sql.ArgumentList(
                    arguments
                        .Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument))
                        .ToList()));
        }
    }
}
