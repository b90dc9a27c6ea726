/*
 * Reports a sequence cache option, using the Cache token text as the only issue argument.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence {
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSqlCacheReplacer : PgBaseCommentSequenceOutEwiReplacer<SqlCache>
    {
        protected override string[] EwiArguments(SqlCache node, PgToSnowContext ctx)
        {
            // Only the token text is passed. No value that follows it is read here.
            return new[] { $"{node.Cache.Text}" };
        }
    }
}
