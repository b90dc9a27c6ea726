/*
 * Carries rewritten SELECT columns from where they are produced to the enclosing SELECT body by
 * means of decorations. Remember stores each original-to-rewritten pair as a decoration on the
 * original expression, keyed by an item instance. Apply later looks up each column of a body under
 * ctx.ItemInstance and builds a new body with the replacements. Remember must run first, with the
 * same instance that Apply will read, or Apply finds nothing to replace.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Records rewritten column expressions and applies them to the columns of an enclosing SELECT.
    /// </summary>
    public static class TdRegexpEnclosingSelectRewrites
    {
        internal static void Remember(
            Dictionary<SqlExpr, SqlExpr> rewrites,
            IDecorable? instance
        )
        {
            if (rewrites.Count == 0)
            {
                return;
            }

            foreach (var kv in rewrites)
            {
                // Null entries and identity pairs are skipped, so a column mapped to itself leaves
                // no decoration.
                if (
                    kv.Key != null
                    && kv.Value != null
                    && !ReferenceEquals(kv.Key, kv.Value)
                )
                {
                    TdDecorations.SetRegexpSiblingRewrite(kv.Key, instance, kv.Value);
                }
            }
        }

        internal static SqlSelectBody Apply(SqlSelectBody body, T12ToSnowReplacerContext ctx)
        {
            if (body.Columns is null || ctx.ItemInstance is null)
            {
                return body;
            }

            var newCols = new List<SqlExpr>();
            bool anyChanged = false;

            foreach (var col in body.Columns)
            {
                // A single null column stops the whole rewrite and returns the body unchanged.
                if (col is null)
                {
                    return body;
                }

                var rewritten = TdDecorations.GetRegexpSiblingRewrite(col, ctx.ItemInstance);

                if (rewritten is not null && !ReferenceEquals(rewritten, col))
                {
                    newCols.Add(rewritten);
                    anyChanged = true;
                }
                else
                {
                    newCols.Add(col);
                }
            }

            // When no column had a rewrite, the original body is returned and no copy is made.
            if (!anyChanged)
            {
                return body;
            }

            // A TdSelectBody is copied through its own Copy overload, and other bodies through the
            // base one; in both cases the new column list replaces the old.
            SqlSelectBody result =
                body is TdSelectBody td
                    ?
                        td.Copy(
                            null,
                            (Sequence<SqlExpr, SqlComma>)newCols,
                            null,
                            ctx
                        )
                    : body.Copy(
                        null,
                        (Sequence<SqlExpr, SqlComma>)newCols,
                        null,
                        ctx
                    );

            // Copying decorations from the old body keeps whatever was attached to it available on
            // the replacement.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(result, body);
            return result;
        }
    }
}
