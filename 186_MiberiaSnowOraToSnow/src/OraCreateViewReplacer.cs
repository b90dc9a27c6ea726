/*
 * Converts an Oracle CREATE VIEW into CREATE OR REPLACE VIEW. The new view carries the original
 * name and query, an optional column list taken from the view constraints, and an object tag
 * comment option. BeforeChildren records the view's schema for the children and AfterChildren
 * clears it. When the source view has a default collation, an issue is attached to the result. The
 * removal note is used for collations that are only stripped, and a not-applied issue naming the
 * collation for any other kind.
 */
namespace Miberia.Snow.OraToSnow
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Snow.Issues;

    #endregion

    /// <summary>
    /// Replaces the Oracle SqlCreateView node with a Snowflake view.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCreateViewReplacer : OraTopLevelObjectReplaceAstDelegate<SqlCreateView, SqlCreateView>
    {
        /// <inheritdoc/>
        protected override bool ReplaceTopLevel(SqlCreateView node, OraToSnowContext ctx, out SqlCreateView result)
        {
            // Views inside procedural blocks are counted under DynamicTotalViews in the source
            // metrics.
            if (ctx.IsEmbeddedInProceduralBlock)
            {
                this.SourceCalculator.Add("DynamicTotalViews", 1, false);
            }

            // The start clause is always built anew as OR REPLACE with no IF NOT EXISTS, whatever
            // the source had.
            var sfCreateViewStart = Sql.CreateViewStart(
                Sequence.Create<SqlStartOption>(Sql.OrReplace()),
                ifNotExists: null);

            // The column list, when present, comes before the tag comment option.
            var tableOptions = new List<ISqlViewSpecification>();
            var viewSpecification = ObtainViewSpecification(node);
            if (viewSpecification != null)
            {
                tableOptions.Add(viewSpecification);
            }

            this.ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(
                tableOptions,
                ctx);

            result = Sql.CreateView(
                sfCreateViewStart,
                node.ViewName,
                tableOptions.ToSeq(),
                aas: true,
                queryExpression: node.QueryExpression.Value);

            ReportRemovedCollation(node, result, ctx);
            return true;
        }

        private void ReportRemovedCollation(
            SqlCreateView node,
            SqlCreateView result,
            OraToSnowContext ctx)
        {
            // A view without a default collation gets no collation issue.
            if (!OraCollationClauses.TryGetDefaultCollationName(node, out var collation))
            {
                return;
            }

            // Collations that are only stripped get a removal note; any other class names the
            // collation in a not-applied issue.
            if (OraCollationMapper.Classify(collation, out _) == OraCollationKind.Strip)
            {
                this.EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.REMOVECOLLATION,
                    CommentPos.Leading);
            }
            else
            {
                this.EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.NECOLLATIONNOTAPPLIED,
                    CommentPos.Leading,
                    collation);
            }
        }

        /// <inheritdoc/>
        protected override void BeforeChildren(SqlCreateView node, OraToSnowContext ctx)
        {
            // For example, "HR".EMP_V gives a schema part of "HR", stored unquoted only if
            // MustChangeIdent requires it. One-part names keep the current ViewSchema.
            var parts = node.ViewName.GetName().Split('.');
            ctx.ViewSchema = parts.Length == 2
                ? RemoveQuotesIfRequired(parts[0])
                : ctx.ViewSchema;
            base.BeforeChildren(node, ctx);
        }

        /// <inheritdoc/>
        protected override void AfterChildren(SqlCreateView node, OraToSnowContext ctx)
        {
            // Reset after children so the schema does not carry over to the next view.
            ctx.ViewSchema = string.Empty;
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Obtains the view specification.
        /// </summary>
        /// <param name="node">The create view node.</param>
        /// <returns>The view specification for Snow.</returns>
        protected virtual SqlViewSpecification? ObtainViewSpecification(SqlCreateView node)
        {
            // Only an Oracle view specification with a constraint or view-type value yields a
            // column list. Every other case returns null.
            if (node.ViewSpecificationClause() is OraViewSpecification { ViewContraintOrViewType: { HasValue: true, Value: { } constraint } })
            {
                var sfColumnNameList = ObtainColumnNameList(constraint);
                return sfColumnNameList;
            }

            return null;
        }

        private string RemoveQuotesIfRequired(string text)
        {
            if (!OraToSnowTransformationUtils.MustChangeIdent(text))
            {
                return text;
            }

            return text.Trim('"');
        }

        /// <summary>
        /// Only the third alternative of the XML-object-or-constraint choice is read. Each
        /// constraint holding its second alternative adds its alias. A quoted alias that
        /// MustChangeIdent flags becomes a simple name with the quotes trimmed, so "Id" becomes Id.
        /// </summary>
        private SqlColumnNameList? ObtainColumnNameList(OraViewXmlObjectOrConstraints node)
        {
            if (!node.XmlObjectOrConstraint.HasValue3)
            {
                return null;
            }

            var sequence = node.XmlObjectOrConstraint.Value3;

            var sfNames = new List<SqlName>();

            foreach (var element in sequence.Constraints)
            {
                if (element.Constraint.HasValue2)
                {
                    var sqlName = element.Constraint.Value2.Alias;
                    var text = sqlName.GetName();
                    if (OraToSnowTransformationUtils.MustChangeIdent(text))
                    {
                        var newName = Sql.SimpleName(text.Trim('"'));
                        sfNames.Add(newName);
                    }
                    else
                    {
                        sfNames.Add(sqlName);
                    }
                }
            }

            // No aliases means null, so no empty column list is emitted.
            if (!sfNames.Any())
            {
                return null;
            }

            return Sql.ColumnNameList(sfNames);
        }
    }
}
