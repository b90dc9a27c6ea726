/*
 * Turns a sample clause on a select body into a Snowflake LIMIT. GetSfLimit finds the first sample
 * clause, stores whether one was found in HasSample, and adds up the integer literals of its
 * sample sequence into one row count. TryLimitBesideQualify handles a different case: a body that
 * also has a QUALIFY clause and a sample sequence with exactly one expression. There, that
 * expression becomes the limit as it stands.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ISampleClause))]
    public class SampleClause : ISampleClause
    {
        /// <summary>
        /// Every GetSfLimit call overwrites this, so it only reflects the most recent node checked.
        /// </summary>
        private bool HasSample { get; set; }

        public SfLimit GetSfLimit(SqlSelectBody node)
        {
            SfLimit sfLimit = null;

            HasSample = this.HasSampleClause(node);

            if (this.HasSample)
            {
                // The cast holds because HasSampleClause returns true only when node is a
                // TdSelectBody.
                sfLimit = this.TransformWithSampleClause((TdSelectBody)node);
            }
            return sfLimit;
        }

        private bool HasSampleClause(SqlSelectBody node)
        {
            var tdSelectBody = node as TdSelectBody;
            return tdSelectBody != null && GetSampleClause(tdSelectBody) != null;
        }

        /// <summary>
        /// The SAMPLE clause stands among the body's clauses.
        /// </summary>
        private static TdSampleClause GetSampleClause(SqlSelectBody node)
            => node.SelectBodyClauses.OfType<TdSampleClause>().FirstOrDefault();

        private SfLimit TransformWithSampleClause(TdSelectBody node)
        {

            var i = 0;
            // The sample value is taken to be a sequence, and expressions that are not signed
            // numeric literals are skipped. A sequence with no literals gives LIMIT 0.
            foreach (var expr in ((TdSampleSequence)GetSampleClause(node).SampleValue.Value).Expr)
            {

                if (expr is SqlSignedNumericLiteral sqlLiteralExpr)
                {
                    // A fraction (SAMPLE .25, .5) is a share of the rows, not a count: no row limit is made.
                    if (!int.TryParse(sqlLiteralExpr.Literal.Text, out var count)) return null;
                    // Counts add up, so a sequence holding 10 and 20 gives i = 30, emitted as
                    // LIMIT 30.
                    i += count;
                }
            }

            var sqlExpr = SqlEmit.Instance.LiteralExpr((SqlLiteral)i);

            return SfEmit.Instance.Limit(sqlExpr);
        }

        /// <summary>
        /// The out value is null whenever this returns false. If several sample clauses have a
        /// single expression, the last one in clause order is used.
        /// </summary>
        public bool TryLimitBesideQualify(SqlSelectBody node, out SfLimit limit)
        {
            limit = null;
            var hasQualifyClause = false;
            SqlExpr sampleExpr = null;
            foreach (var clause in node.SelectBodyClauses)
            {
                if (clause is SqlQualify) hasQualifyClause = true;
                if (clause is TdSampleClause sampleClause &&
                    sampleClause.SampleValue.Value is TdSampleSequence sampleSequence &&
                    sampleSequence.Expr.Count == 1)
                {
                    // Here the expression is kept as a node rather than parsed, so a non-literal
                    // expression also passes through to the limit.
                    sampleExpr = sampleSequence.Expr.First;
                }
            }

            if (!hasQualifyClause || sampleExpr == null) return false;
            // A literal such as 0.25 is not all digits, so no limit is made and the method returns
            // false.
            if (sampleExpr is SqlSignedNumericLiteral signed && !IsWholeNumber(signed.Literal.Text))
                return false;

            limit = SfEmit.Instance.Limit(sampleExpr);
            return true;
        }

        /// <summary>
        /// This accepts only ASCII digits: "007" passes, while "" and "1.5" fail.
        /// </summary>
        private static bool IsWholeNumber(string text)
        {
            if (text.Length == 0) return false;
            foreach (var c in text)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }
    }
}
