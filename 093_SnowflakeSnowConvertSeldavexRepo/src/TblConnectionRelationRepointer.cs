/*
 * Repoints "relation" elements: a text-type relation's single text or CDATA child is passed
 * through the SQL transformer, then the connection attribute is rewritten and the table name
 * reformatted. Replace runs the content step first and feeds its result into the attribute step,
 * so both changes land on one copy. The attribute step records the connector and table names in
 * instance fields. Replace resets those fields per node and then passes them, with the change
 * flags and a stored-procedure check, to RepointingReportService for a report row.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Xml.AST;
using System;
using System.Linq;

namespace Snowflake.SnowConvert.SeldavexRepointing
{
    [Export("SeldavexRepointing", typeof(IExtensibleAstDelegate))]
    public class TblConnectionRelationRepointer : TblSqlTransformationBase
    {
        /// <summary>
        /// These fields are set while attributes are processed and are reset for each node.
        /// A relation without table or connection attributes reports empty values.
        /// </summary>
        private string currentConnectionName = string.Empty;
        private string currentConnectorName = string.Empty;
        private RepointingReportService reportService = new();

        public override int Priority { get; } = 100;

        [ImportingConstructor()]
        public TblConnectionRelationRepointer(SourceLanguage sourceLanguage, ISnowConvertLight snowConvertLightForCurrentDialect) : base(snowConvertLightForCurrentDialect)
        {
        }

        protected override bool IsApplicable(XmElement node, SeldavexRepointContext context)
        {
            // More than one attribute is required, and relations that TblFormatUtils reports as
            // bound to an extract named connection are skipped.
            return node.Name.Text == "relation"
                && node.Attributes.Count > 1
                && !TblFormatUtils.BindsToExtractNamedConnection(node, context);
        }

        protected override bool Replace(XmElement node, SeldavexRepointContext ctx, out XmElement result)
        {
            // The name fields are instance state shared across calls, so they are cleared here;
            // otherwise a relation without table or connection attributes would report the
            // previous node's names.
            currentConnectionName = string.Empty;
            currentConnectorName = string.Empty;
            XmElement currentNode = node;
            bool modified = false;
            bool repointed = false;
            bool containsSql = false;

            // Content is processed before attributes, and the attribute step works on the content
            // result so neither rewrite is lost.
            XmElement contentResult = ProcessXmlElementContent(currentNode, out bool contentStatus, out bool hasContent);
            if (contentStatus)
            {
                currentNode = contentResult;
                modified = true;
                // containsSql is set only when the content step rewrote the SQL, not for a
                // relation whose attributes alone changed.
                containsSql = true;
            }

            XmElement attributesResult = ProcessXmlElementAttributes(currentNode, out bool attributesStatus);
            if (attributesStatus)
            {
                currentNode = attributesResult;
                repointed = true;
            }

            result = currentNode;

            // The stored-procedure check reads the original node; neither step touches the type
            // attribute, so the result node would give the same answer.
            reportService.BuildReportEntry(ctx, hasContent, contentStatus, attributesStatus, containsSql, currentConnectionName, currentConnectorName, IsStoredProcRelation(node));

            return modified || repointed;
        }

        /// <summary>
        /// Returns the unquoted value of the first attribute with exactly this name, or an empty
        /// string when none matches.
        /// </summary>
        private static string GetUnquotedAttribute(XmElement node, string attributeName)
        {
            foreach (XmAttribute attr in node.Attributes)
            {
                if (attr.Name.Text == attributeName)
                {
                    return TblFormatUtils.GetUnquotedAttributeValue(attr);
                }
            }
            return string.Empty;
        }

        private static bool IsTextCustomSqlRelation(XmElement node)
        {
            return string.Equals(
                GetUnquotedAttribute(node, "type"),
                "text",
                System.StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsStoredProcRelation(XmElement node)
        {
            return string.Equals(
                GetUnquotedAttribute(node, "type"),
                "stored-proc",
                System.StringComparison.OrdinalIgnoreCase);
        }

        private XmElement ProcessXmlElementContent(XmElement node, out bool changed, out bool hasContent)
        {
            changed = false;
            bool isTextCustomSqlRelation = IsTextCustomSqlRelation(node);
            // Content qualifies only for a type="text" relation with exactly one child that is
            // text or CDATA; empty or mixed content is left alone and reported as no content.
            bool hasUniqueContent = node.Contents.Count == 1 && (node.Contents[0] is XmText || node.Contents[0] is XmCdata);
            hasContent = isTextCustomSqlRelation && hasUniqueContent;

            if (!hasContent)
            {
                return node;
            }

            var contentsBuilder = node.Contents.ToBuilder();

            // Both branches replace the single child with a literal of the transformed SQL and set
            // changed, so qualifying content always yields a new node.
            switch (node.Contents[0])
            {
                case XmText xmText:
                    {
                        var unquotedValue = xmText.Value.Value.AsString();
                        var transformResult = TransformSqlQuery(unquotedValue, "dummy.sql");
                        contentsBuilder[0] = xmText.Copy(
                            XmEmit.Instance.LiteralValue(transformResult.Sql, 0));
                        changed = true;
                    }
                    break;

                case XmCdata xmCData:
                    {
                        var unquotedValue = xmCData.Value.Value.AsString();
                        var transformResult = TransformSqlQuery(unquotedValue, "dummy.sql");
                        contentsBuilder[0] = xmCData.Copy(
                            XmEmit.Instance.LiteralValue(transformResult.Sql, 0));
                        changed = true;
                    }
                    break;
            }

            return changed ? node.Copy(contents: contentsBuilder.ToSeq()) : node;
        }

        private XmElement ProcessXmlElementAttributes(XmElement node, out bool changed)
        {
            var attributesBuilder = node.Attributes.ToSeq().ToBuilder();
            changed = false;

            for (int i = 0; i < attributesBuilder.Count; i++)
            {
                XmAttribute currentAttribute = attributesBuilder[i];

                // The connection and table checks are separate ifs on the original attribute, each
                // overwriting slot i when its name matches.
                if (currentAttribute.Name.Text == TblNameConstants.ConnectionStringName)
                {
                    string connectionValue = TblFormatUtils.GetUnquotedAttributeValue(currentAttribute);
                    // The connector name is the text before the first dot of the unquoted value,
                    // so "sqlserver.1abc" gives "sqlserver"; a value without a dot is used whole.
                    currentConnectorName = connectionValue.Split('.').FirstOrDefault() ?? string.Empty;

                    attributesBuilder[i] = attributesBuilder[i].Copy(
                            value: XmEmit.Instance.LiteralFromString(
                                TblFormatUtils.RewriteLiveSourceNamePrefix(connectionValue)));
                    changed = true;
                }

                if (currentAttribute.Name.Text == "table")
                {
                    // The connection name takes the attribute's raw value text, not the unquoted
                    // value that GetUnquotedAttribute would give.
                    currentConnectionName = currentAttribute.Value.Value.Text;
                    string snowflakeTblName = GetSnowflakeFormatTableName(currentAttribute);
                    attributesBuilder[i] = attributesBuilder[i].Copy(
                            value: XmEmit.Instance.LiteralFromString(snowflakeTblName));
                    changed = true;
                }
            }

            return changed ? node.Copy(attributes: attributesBuilder.ToSeq()) : node;
        }

        private string GetSnowflakeFormatTableName(XmAttribute currentAttribute)
        {
            string attributeValue = currentAttribute.Value.Value.Text;
            // The formatter receives the full length of the raw value along with the value itself.
            return TblFormatUtils.GetFormatedAttributeValue(attributeValue.Length, attributeValue);
        }
    }
}
