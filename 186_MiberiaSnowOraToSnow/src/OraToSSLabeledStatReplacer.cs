/*
 * Replaces a labeled Oracle statement with the bare statements it labels, dropping the label tags,
 * and applies only when the target is Snowflake Scripting. Each inner statement is either
 * unwrapped from its Oracle wrapper, passed through, or wrapped. Warnings about dropped labels, or
 * about a label on a cursor FOR loop, are attached to the first resulting statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSLabeledStatReplacer : MultiReplaceAstDelegate<OraLabeledStat, SqlStat, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Renders labels back in their source form, one after another with no separator. Labels a
        /// and b give &lt;&lt;a&gt;&gt;&lt;&lt;b&gt;&gt;, and an empty sequence gives an empty
        /// string.
        /// </summary>
        public static string FormatLabels(Sequence<SqlLabelTagged> labels)
        {
            var formatted = new StringBuilder();
            foreach (var labelTagged in labels)
            {
                formatted.Append($"<<{labelTagged.LabelName.GetName()}>>");
            }
            return formatted.ToString();
        }

        protected override bool IsApplicable(OraLabeledStat node, OraToSnowContext context)
        {
            return context.IsSnowScriptTarget();
        }

        protected override SqlStat[] NewNodes(OraLabeledStat node, OraToSnowContext ctx)
        {
            var statements = new List<SqlStat>();
            foreach (var statement in node.Statement)
            {
                // An OraStat is replaced by its inner statement wrapped again through Sf.Stat, a
                // SqlStat is kept as is, and anything else is wrapped with Sf.Stat.
                statements.Add(statement switch
                {
                    OraStat oraStat => Sf.Stat(oraStat.Stat, true),
                    SqlStat sqlStat => sqlStat,
                    _ => Sf.Stat(statement, true),
                });
            }

            // Only the first statement is inspected, with one OraStat wrapper peeled off, to tell
            // whether the label sat on a cursor FOR loop.
            var innerStatement = node.Statement.First is OraStat wrappedStat ? wrappedStat.Stat : node.Statement.First;

            if (OraDecorations.GetDecorationLabelReferencedAsQualifier(node, ctx.ItemInstance))
            {
                // Indexing statements[0] requires at least one inner statement. Both warnings are
                // placed below that first statement.
                EwiProcessor.AddEwiDecoration(statements[0], ctx, IssueName.AdditionalLabelsDropped,
                    CommentPos.Below, [FormatLabels(node.Labels)]);
            }

            if (innerStatement is OraPlCursorForLoop)
            {
                EwiProcessor.AddEwiDecoration(statements[0], ctx, IssueName.CursorForLoopLabelIgnored,
                    CommentPos.Below, []);
            }

            return statements.ToArray();
        }
    }
}
