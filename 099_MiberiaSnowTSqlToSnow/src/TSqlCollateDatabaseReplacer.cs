/*
 * Turns a COLLATE option that sits on a CREATE DATABASE into a default DDL collation configuration
 * element. NewNode asks TSqlCollationMapper for the mapped collation plus any metadata properties
 * the mapping could not carry over. On a miss, the original node is kept, commented out and
 * flagged. On a hit, the new element is flagged as a converted collation, and also as an
 * unsupported property when leftovers exist.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlCollate, Miberia.AnsiSql.AST.ISqlDdlOption, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Registered for both the TSql-&gt;Snow and Sy-&gt;Snow pipelines, so the same mapping serves
    /// either source dialect.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCollateDatabaseReplacer
    : TSqlSingleReplaceAstDelegate<SqlCollate, ISqlDdlOption, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.TopLevelStatement;

        /// <summary>
        /// Only a COLLATE whose direct parent is a SqlCreateDatabase is handled; collations
        /// anywhere else are not touched by this delegate.
        /// </summary>
        protected override bool IsApplicable(SqlCollate node, TSqlToSnowContext context)
            => context.Parent is SqlCreateDatabase;

        protected override ISqlDdlOption? NewNode(SqlCollate node, TSqlToSnowContext ctx)
        {
            var sqlCollation = node.CollationName.GetName(NameFormat.NameFormatNestedOptions);

            // The collation name formatted with nested options is what the mapper sees and what
            // the failure issue reports.
            if (!TSqlCollationMapper.TryMap(sqlCollation, out var snowCollation, out var leftoverMetadataProperties))
            {
                // Unmapped collation: the node is decorated with the source collation name,
                // commented out and returned as is, so it stays visible in the output instead of
                // being dropped.
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnrecognizedCharacterSignature, CommentPos.Right, sqlCollation);
                PrettyPrinter.CommentOut(ctx.ItemInstance, node);
                return node;
            }

            var snowDefaultCollation =
                Sf.SimpleDdlConfigurationElement(
                    Sf.DdlConfigurationKeyword(DdlConfigurationOption.DefaultDdlCollation),
                    Sf.DdlLiteralConfigurationValue(snowCollation));

            EwiProcessor.AddEwiDecoration(snowDefaultCollation, ctx, IssueName.ConvertedDatabaseCollation,
                CommentPos.Above);

            // Leftover properties are parts of the source collation that the mapped value cannot
            // express; all of them are reported in one formatted message on the new element.
            if (leftoverMetadataProperties.Count > 0)
            {
                EwiProcessor.AddEwiDecoration(snowDefaultCollation, ctx, IssueName.UnsupportedProperty,
                    CommentPos.Above, TSqlCollationMapper.FormatLeftoverMessage(leftoverMetadataProperties));
            }

            return snowDefaultCollation;
        }
    }
}
