/*
 * Replaces the start of a CREATE EXTERNAL TABLE with a plain CREATE TABLE start and puts a
 * deprecated-external-table warning before it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;
using System.Reflection.Metadata;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPCreateExternalTableStartReplacer : SingleReplaceAstDelegate<SqlCreateExternalTableStart, SqlCreateTableStart, GPToSnowContext, ShouldItSkipContext>
    {
        protected override SqlCreateTableStart NewNode(SqlCreateExternalTableStart node, GPToSnowContext ctx, ref ShouldItSkipContext localCtx)
        {
            // All three parts are null and comments are default; nothing from the source node is
            // copied into the new start.
            var result = Sql.CreateTableStart(null, null, null, default(Comments));
            EwiProcessor.AddEwiDecoration(result, ctx, Issues.IssueName.DeprecatedExternalTable, CommentPos.Before);
            return result;
        }
    }
}
