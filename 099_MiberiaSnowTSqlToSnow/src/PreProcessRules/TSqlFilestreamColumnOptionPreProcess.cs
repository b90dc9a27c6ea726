/*
 * Flags the FILESTREAM keyword on column definitions for removal, and flags the column itself so
 * the removal can be reported. This only happens when the context permits it and the column is
 * varbinary(max) with no options other than FILESTREAM, NULL/NOT NULL, DEFAULT or UNIQUE. Any
 * other type or option leaves the column untouched.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlFilestreamColumnOptionPreProcess
        : BaseSearchAstDelegate<SqlColumnDefinition, TSqlPreProcessContext>
    {
        protected override void Visit(SqlColumnDefinition node, TSqlPreProcessContext ctx)
        {
            // Context-wide switch; when off, no column is examined.
            if (!ctx.CanRemoveFilestreamColumnOption)
            {
                return;
            }

            var sibling = node.ColumnOptions;
            if (sibling == null)
            {
                return;
            }

            // FILESTREAM keywords are gathered before the shape check; if more than one appears,
            // each is flagged.
            var options = sibling
                .OfType<TSqlColumnOptionKeyword>()
                .Where(option => option.Keyword.Kind == Miberia.Transact.Sql.Ast.Keyword.Filestream)
                .ToList();
            // A column without FILESTREAM, or with any disallowed type or option, gets no
            // decoration at all.
            if (!options.Any() || !IsPlainBinaryColumn(node))
            {
                return;
            }
            foreach (TSqlColumnOptionKeyword option in options)
            {
                TSqlDecorations.SetRemovableFilestreamColumnOption(option, ctx.ItemInstance);
            }

            // The column-level report flag is set once per column, however many keywords were
            // flagged.
            TSqlDecorations.SetReportsRemovedFilestreamColumnOption(node, ctx.ItemInstance);
        }

        private static bool IsPlainBinaryColumn(SqlColumnDefinition node)
        {
            // Every option must be on the allowed list; one CHECK or other constraint disqualifies
            // the column.
            return node.ColumnType.HasValue && IsVarbinaryMax(node.ColumnType.Value)
                && node.ColumnOptions.All(IsAllowedSiblingOption);
        }

        /// <summary>
        /// The size argument must be MAX, so varbinary(100) or varbinary with no size does not
        /// match.
        /// </summary>
        private static bool IsVarbinaryMax(SqlDataType type)
        {
            return type.Value == SqlType.Varbinary
                && type.GetSize() is SqlDataTypeSize size
                && size.Precision is { HasValue: true } precision
                && precision.Value is SqlMaxArgument;
        }

        // Clauses that compose with an explicit FILESTREAM; any other option leaves the column alone.
        private static bool IsAllowedSiblingOption(ISqlColumnDefinitionOption option)
        {
            return option switch
            {
                TSqlColumnOptionKeyword { Keyword.Kind: Miberia.Transact.Sql.Ast.Keyword.Filestream } => true,
                SqlNullColumnConstraint => true,
                SqlDefaultColumnConstraint => true,
                SqlUniqueColumnConstraint => true,
                _ => false
            };
        }
    }
}
