/*
 * Rewrites a JSONEXTRACTVALUE member call made on a CAST of a plain or two-part column name into a
 * CASE expression. IsApplicable checks the call's shape and stores the extracted member path in
 * the local context, and NewNode reads that path back to build the replacement. The document is
 * rebuilt as PARSE_JSON over the cast operand, and GET_PATH reads the member from it. The CASE
 * yields a fixed error text when the value is an object or array, and an explicit VARIANT cast of
 * it otherwise. That cast is tagged with a conversion issue that names the JSON NUMBER format.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCastJsonExtractValueMemberPathReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr,
        SqlExpr, T12ToSnowReplacerContext, TdCastJsonExtractValueMemberPathLocalContext>
    {
        /// <summary>
        /// Literal text the CASE returns in place of the value when GET_PATH yields an object or an
        /// array.
        /// </summary>
        private const string MultiResultText = "*** ERROR MULTI RESULT ***";
        /// <summary>
        /// Passed to the conversion issue decoration as its format argument.
        /// </summary>
        private const string JsonNumberFormatName = "JSON NUMBER";

        /// <summary>
        /// Returns AnyKey rather than a function name, so the rewrite is chosen by the shape checks
        /// in IsApplicable rather than by the call's name.
        /// </summary>
        protected override object SelectionKey { get { return AnyKey; } }

        /// <summary>
        /// Every check must pass, in order, and the pattern matches bind callee and callCast for
        /// the later checks. For CAST(t.c AS JSON(100)).JSONEXTRACTVALUE(...), the operand t.c is a
        /// qualified name of two single names and the type has a length, so the call applies if a
        /// member path is found. An operand that is a function call or a three-part name does not
        /// apply.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context, out TdCastJsonExtractValueMemberPathLocalContext localCtx)
        {
            if (base.IsApplicable(node, context, out localCtx)
                && node.Name is TdJsonEntityReference callee
                && callee.JsonExpr is SqlCastSpecification callCast
                && IsJsonExtractValueMethod(callee)
                && !IsTextJsonCast(callCast)
                && CastSpecificationUtils.ObtainCastOperandExpr(callCast) is SqlSingleNameExpr or SqlQualifiedNameExpr { Left: SqlSingleNameExpr, Right: SqlSingleNameExpr }
                && TdJsonMemberPathUtils.TryGetMemberPath(node, out var memberPath))
            {
                localCtx = new TdCastJsonExtractValueMemberPathLocalContext(memberPath);
                return true;
            }

            // When a later check fails, localCtx keeps whatever base.IsApplicable assigned to it.
            return false;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx, ref TdCastJsonExtractValueMemberPathLocalContext localCtx)
        {
            // When the node as it stood before replacement is a function call, it is marked as
            // transformed for this item.
            if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
                originalFunction.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);

            var memberPath = localCtx.MemberPath;
            // GET_PATH is a local function rather than a single value, so each of the three uses
            // below gets its own newly built GET_PATH(document, path) tree.
            SqlExpr GetPath() => Sql.FunctionExpr(
                Sql.SingleNameExpr("GET_PATH"),
                Sql.ArgumentList(new SqlArgumentBase[]
                {
                    Sql.Argument(ReadDocument(node)),
                    Sql.Argument(Sql.LiteralExpr(memberPath))
                }));

            SqlArgumentBase[] args = { Sql.Argument(GetPath()) };
            // typeCheckArgs is the same array as args, which holds the first GET_PATH tree and is
            // used only by the IS_OBJECT check.
            SqlArgumentBase[] typeCheckArgs = args;
            var isObjectCheck = Sql.FunctionExpr(
                Sql.SingleNameExpr("IS_OBJECT"),
                Sql.ArgumentList(typeCheckArgs));
            var isArrayCheck = Sql.FunctionExpr(
                Sql.SingleNameExpr("IS_ARRAY"),
                Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(GetPath()) }));
            // Scalar values fail both checks and fall through to the ELSE branch.
            var hasMultipleResults = Sql.Or(isObjectCheck, isArrayCheck);
            var convert = Sql.ExplicitCast(GetPath(), Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant)));

            EwiProcessor.AddEwiDecoration(
                convert,
                ctx,
                IssueName.CONVERSION_FA_JSON_TO_VARIANT_U,
                CommentPos.Before,
                JsonNumberFormatName);

            // Gives CASE WHEN IS_OBJECT(p) OR IS_ARRAY(p) THEN the error text ELSE the VARIANT
            // cast of p END, where p is a GET_PATH tree. Passing a null expr makes this a searched
            // CASE.
            return Sql.CaseExpr(
                expr: null,
                caseOption: Sequence.Create<SqlCaseOption>(
                    Sql.CaseWhen(
                        hasMultipleResults,
                        Sql.LiteralExpr(MultiResultText)),
                    Sql.CaseElse(convert)));
        }

        /// <summary>
        /// Checks whether the definition a JSON_EXTRACT_VALUE method has a correct JSON_EXTRACT_VALUE shape.
        /// </summary>
        /// <param name="callee">
        /// Call expression to check.
        /// </param>
        /// <returns>
        /// A <see cref="bool"/> indicating whether the <paramref name="callee"/> expression complies with a shape of a JSON_EXTRACT method definition.
        /// </returns>
        private static bool IsJsonExtractValueMethod(TdJsonEntityReference callee)
        {
            // Requires exactly one entry in the access sequence: a single-dot member access named
            // JSONEXTRACTVALUE in any letter case. A double-dot access, or a chain of several
            // accesses, fails the match.
            return callee is
            {
                JsonAccessSequence:
                [
                    TdJsonObjectMemberAccess
                    {
                        Dot: { HasValue: true },
                        DoubleDot: { HasValue: false },
                        Name.Text: { } name
                    }
                ]
            } && name.Equals("JSONEXTRACTVALUE", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsTextJsonCast(SqlCastSpecification cast)
        {
            // True only for a JSON target type with neither an inline length nor a character set
            // or storage clause, e.g. CAST(x AS JSON). IsApplicable rejects such casts, while
            // JSON(100) gives false here and is accepted.
            return CastSpecificationUtils.GetTargetDataType(cast) is TdJsonType
            {
                InLineLength: { HasValue: false },
                CharacterSetOrStorage: { HasValue: false }
            };
        }

        /// <summary>
        /// Returns the document to read from. A one-argument PARSE_JSON call is returned as it
        /// stands, and a cast yields PARSE_JSON of its operand with the cast dropped. Any other
        /// JSON expression is wrapped whole in PARSE_JSON.
        /// </summary>
        private static SqlExpr ReadDocument(SqlFunctionExpr node)
        {
            switch (node.Name)
            {
                case TdJsonEntityReference jsonEntity:
                    switch (jsonEntity.JsonExpr)
                    {
                        case SqlFunctionExpr
                        {
                            Name: SqlSingleNameExpr name,
                            ArgumentList:
                                { Arguments: { Count: 1 } }
                        }
                        when name.GetName().Equals("PARSE_JSON", StringComparison.OrdinalIgnoreCase):
                            return (SqlFunctionExpr)jsonEntity.JsonExpr;

                        case SqlCastSpecification cast:
                        {
                            var operand = CastSpecificationUtils.ObtainCastOperandExpr(cast);
                            // When the operand is null, control falls through, and the whole cast
                            // expression is wrapped in PARSE_JSON below.
                            if (operand is not null)
                            {
                                return ParseJson(operand);
                            }

                            break;
                        }
                    }

                    if (jsonEntity.JsonExpr is not null)
                    {
                        return ParseJson(jsonEntity.JsonExpr);
                    }

                    break;
            }

            // Reached when the name is not a JSON entity reference or when its JSON expression is
            // null.
            return ParseJson(node.Name);
        }

        private static SqlExpr ParseJson(SqlExpr document)
        {
            SqlArgumentBase[] parseJsonArgs = { Sql.Argument(document) };
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("PARSE_JSON"),
                Sql.ArgumentList(parseJsonArgs));
        }
    }
}
