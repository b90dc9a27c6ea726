/*
 * Holds three facts about an ON CONFLICT DO UPDATE statement and registers a serializer that
 * writes them as a list followed by two booleans and reads them back in that same order.
 * Separately, a replacer registered for four source dialects rewrites an explicit cast to an
 * interval type when the migration setting turns off the interval datatype and the operand is a
 * literal. It tries three literal transforms in turn and keeps the first result; otherwise the
 * cast stays as written, marked with an INTERVAL FORMAT diagnostic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
    // Facts about an ON CONFLICT (...) DO UPDATE statement, kept for the
    // node replacer:
    //
    //  * ExcludedColumns -- target columns referenced through the EXCLUDED pseudo
    //    relation.
    //
    //  * HasDelimitedName -- the statement uses a case-sensitive (double-quoted)
    //    identifier.
    //
    //  * ReadsSubquery -- the inserting query reads a nested subquery.
    public sealed class PgInsertOnConflictUpdateFacts
    {
        public PgInsertOnConflictUpdateFacts(IReadOnlyList<string> excludedColumns,
                                             bool hasDelimitedName,
                                             bool readsSubquery)
        {
            ExcludedColumns = excludedColumns;
            HasDelimitedName = hasDelimitedName;
            ReadsSubquery = readsSubquery;
        }

        public IReadOnlyList<string> ExcludedColumns { get; }

        public bool HasDelimitedName { get; }

        public bool ReadsSubquery { get; }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        sealed class PgInsertOnConflictUpdateFactsSerializer : SerializerDelegate<PgInsertOnConflictUpdateFacts>
        {
            public override long Key => 63928828800000_1002L;

            protected override PgInsertOnConflictUpdateFacts CreateObject(SerializerContext ctx)
            {
                // The reads must match the order Serialize writes: the column list, then the
                // delimited-name flag, then the subquery flag. Swapping any two would cast the
                // wrong value.
                var excludedColumns = (List<string>)ctx.Read();
                var hasDelimitedName = (bool)ctx.Read();
                var readsSubquery = (bool)ctx.Read();
                return new PgInsertOnConflictUpdateFacts(excludedColumns, hasDelimitedName, readsSubquery);
            }

            protected override void Serialize(PgInsertOnConflictUpdateFacts node, SerializerContext ctx)
            {
                // ToList turns any IReadOnlyList into a List, so the List<string> cast in
                // CreateObject succeeds on read-back.
                ctx.Write(node.ExcludedColumns.ToList());
                ctx.Write(node.HasDelimitedName);
                ctx.Write(node.ReadsSubquery);
            }

            /// <summary>
            /// Nothing to fill in here, because CreateObject already builds the whole object
            /// through the constructor and the properties are get-only.
            /// </summary>
            protected override void Deserialize(PgInsertOnConflictUpdateFacts node, SerializerContext ctx) { }
        }
    }

    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgIntervalExplicitCast : BaseReplaceAstDelegate<SqlExplicitCast, SqlExpr, PgToSnowContext>
    {
        private readonly IMigrationDataService MigrationDataService;

        [ImportingConstructor]
        public PgIntervalExplicitCast([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            this.MigrationDataService = migrationDataService;
        }

        protected override bool IsApplicable(SqlExplicitCast node, PgToSnowContext context)
        {
            // The operand must be a bare literal, or a parenthesized expression holding exactly
            // one element that is a literal. For example, '5 hours'::interval and ('5
            // hours')::interval qualify, while a column reference does not, so that cast is left
            // untouched.
            if (!MigrationDataService.UseIntervalDatatype
                && node.DataType is SqlIntervalType)
            {
                return node.Expr is SqlLiteralExpr || (node.Expr is SqlParenthesizedExpr noParenExpr && noParenExpr.Expr.Count == 1 && noParenExpr.Expr.First is SqlLiteralExpr);
            }

            return false;
        }

        protected override bool Replace(SqlExplicitCast node, PgToSnowContext ctx, out SqlExpr result)
        {
            // The result starts as the original node, so every path that cannot convert still
            // returns true with the unchanged cast plus a diagnostic.
            result = node;
            var literalExprStr = GetLiteral(node.Expr);
            // Any hyphen flags the literal at once without trying a transform. For example, '-5
            // minutes' contains '-' and is returned flagged and unchanged.
            if (literalExprStr.Contains("-"))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NotSupportedSyntax, CommentPos.Left, "INTERVAL FORMAT");
                return true;
            }

            // The transforms are tried in order and the first non-null result wins. Only the third
            // one is given the diagnostic processor and context.
            var intervalLiteral =
                     PgIntervalTransformer.TryTransformSimpleSeconds(literalExprStr)
                     ?? PgIntervalTransformer.TryTransformDateWithOutCommas(literalExprStr)
                     ?? PgIntervalTransformer.TryTransformHour(literalExprStr, EwiProcessor, ctx);

            if (intervalLiteral != null)
            {
                // When the target type carries an interval qualifier, the converted literal is
                // copied with that qualifier and still gets the INTERVAL FORMAT diagnostic.
                if (node.DataType is SqlIntervalType intervalType && intervalType.IntervalQualifier.Value is { } value)
                {
                    EwiProcessor.AddEwiDecoration(intervalLiteral, ctx, IssueName.NotSupportedSyntax, CommentPos.Left, "INTERVAL FORMAT");
                    intervalLiteral = intervalLiteral.Copy(intervalQualifier: value);
                }
                result = intervalLiteral;
                return true;
            }
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NotSupportedSyntax, CommentPos.Left, "INTERVAL FORMAT");
            return true;
        }

        /// <summary>
        /// Unwraps a single layer of parentheses around a literal. Any other shape yields an empty
        /// string, which IsApplicable's checks exclude.
        /// </summary>
        private static string GetLiteral(SqlExpr expr)
        {
            return expr switch
            {
                SqlLiteralExpr literalExpr => literalExpr.Literal.Text,
                SqlParenthesizedExpr parenthesizedExpr
                    when parenthesizedExpr.Expr.First is SqlLiteralExpr innerExpr =>
                        GetLiteral(innerExpr),
                _ => string.Empty
            };
        }
    }
}
