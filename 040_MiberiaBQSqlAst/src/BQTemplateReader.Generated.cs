/*
 * Builds a table from group names such as Keyword or Compound to the BQConstants ids that belong
 * to each group, for use by the ANSI SQL template reader it derives from.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.BQ.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class BQTemplateReader : global::Miberia.AnsiSql.AST.SqlTemplateReader
    {
        /// <summary>
        /// Returns a new dictionary on each call. Each key is added only once, so Dictionary.Add
        /// does not throw, but one id may sit in several groups.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            var d = new Dictionary<string, int[]>();

            d.Add(@"Keyword", new int[] {
                BQConstants.AddOrDropKeyword,
                BQConstants.ExceptReplaceKeyword,
                BQConstants.MaxMinKeyword,
                BQConstants.PredicateKeyword,
                BQConstants.StructValueKeyword,
                BQConstants.TimeKeyword,
                BQConstants.TruncOptionKeyword,
            });
            d.Add(@"Compound", new int[] {
                BQConstants.AddOrDropReplica,
                BQConstants.SetAlterSchema,
                BQConstants.SetOptions,
                BQConstants.Collate,
                BQConstants.ColumnDefinitionList,
                BQConstants.DefaultCollate,
                BQConstants.Options,
                BQConstants.TableCloneClause,
                BQConstants.TableCopyClause,
                BQConstants.PartitionColumn,
                BQConstants.PartitionTime,
                BQConstants.WithOffset,
                BQConstants.PivotingFor,
                BQConstants.PivotingIn,
                BQConstants.PivotUnpivotClause,
                BQConstants.AsStructValue,
                BQConstants.WithDifferentialPrivacyClause,
                BQConstants.AlterViewSetOption,
            });
            // PartitionColumn and PartitionTime appear both here and in Compound above, so a
            // lookup by either group name finds them.
            d.Add(@"PartitionBody", new int[] {
                BQConstants.PartitionColumn,
                BQConstants.PartitionTime,
            });
            // LogicalXor is the only id in this group.
            d.Add(@"BinaryOperatorBase", new int[] {
                BQConstants.LogicalXor,
            });
            return d;
        }
    }
}
