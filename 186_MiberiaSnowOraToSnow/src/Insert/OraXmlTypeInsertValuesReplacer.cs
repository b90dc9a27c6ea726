using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;
using static Zenletia.Common.Tools.PrettyPrinter.PrintOp;
using static Miberia.Snow.OraToSnow.OraDecorations;

namespace Miberia.Snow.OraToSnow.Insert
{
    /// <summary>
    /// Replaces Insert statements with the following conversions:
    /// <c>Insert Into Tab Values (Expr) ...</c>
    /// to
    /// <c>Insert Into Tab Select Expr ...</c>
    /// This is because Oracle still uses this syntax to assign the correct value format to the XMLTYPE constructor, would it be required.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraXmlTypeInsertValuesReplacer : OraSingleReplaceAstDelegate<SqlInsertValuesConstructor, SqlInsertValuesSubQuery, OraToSnowContext>
    {
        /// <summary>
        /// Low priority lets other replacers on the same insert node run first.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <summary>
        /// The middle slot prints without line breaks and turns them back on afterwards, so the
        /// generated SELECT list stays on one line.
        /// </summary>
        private static readonly CompoundTemplate InsertSelectBodyTemplate = Template.New(
            onBefore: null,
            onAfter: null,
            Template.NewSlot(),
            Template.NewSlot(before: [DisableNewLines], after: [EnableNewLines], ifEmpty: [EnableNewLines,NewLine]),
            Template.NewSlot()
        );


        protected override bool IsApplicable(SqlInsertValuesConstructor node, OraToSnowContext context)
        {
            // The check uses the node as it was before earlier rewrites when one is available,
            // because the XMLTYPE conversion may already have changed the current node.
            return ((context.OriginalNode as SqlInsertValuesConstructor) ?? node).ContainsConvertedXmlType(context.ItemInstance);
        }

        protected override SqlInsertValuesSubQuery NewNode(SqlInsertValuesConstructor node, OraToSnowContext ctx)
        {
            // The VALUES row constructor becomes the body of a SELECT, so INSERT ... VALUES (expr)
            // turns into INSERT ... SELECT expr.
            var body = Sql.SelectBody(null, node.TableValueConstructor, null);
            PrettyPrinter.SetTemplate(ctx.ItemInstance, body, InsertSelectBodyTemplate);

            var select = Sql.Select(body);
            // Column list, override and using clauses carry over so that only the source of the
            // rows changes.
            return Sql.InsertValuesSubQuery(select, node.ColumnList.GetValueOrDefault(), node.OverrideClause.GetValueOrDefault(), node.UsingClause.GetValueOrDefault())
                      .Copy(null, null, null, null, ctx);
        }
    }
}
