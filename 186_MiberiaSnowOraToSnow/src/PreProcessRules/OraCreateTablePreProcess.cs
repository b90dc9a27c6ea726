/*
 * For each CREATE TABLE with an element list, marks columns under disabled PRIMARY KEY constraints
 * so their NOT NULL constraint is disabled. When a dependency graph is present, it also decorates
 * the table with its topological level. ExitNode resets the context's set of check-constraint
 * column names after each table.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCreateTablePreProcess : BaseSearchAstDelegate<SqlCreateTable, OraPreprocessContext>
    {
        /// <summary>
        /// AllowDefault lets composition supply null when no helper is exported.
        /// </summary>
        internal readonly ITopologicalLevelHelper TopologicalLevelHelper;

        [ImportingConstructor]
        public OraCreateTablePreProcess([Import(AllowDefault = true)] ITopologicalLevelHelper topologicalLevelHelper)
        {
            TopologicalLevelHelper = topologicalLevelHelper;
        }

        protected override void ExitNode(SqlCreateTable node, OraPreprocessContext ctx)
        {
            // Each table leaves a fresh empty set for the next one.
            ctx.CheckConstraintColumnNames = new HashSet<string>();
        }

        protected override void Visit(SqlCreateTable node, OraPreprocessContext ctx)
        {
            // Tables that failed to parse get no decorations.
            if (node.IsError)
            {
                return;
            }

            // Tables whose contents are not an element list, such as those created from a query,
            // are skipped.
            if (node.TableContentsSource.Value is not SqlTableElementList tableElementList)
            {
                return;
            }

            foreach (ISqlTableElement element in tableElementList.TableElements)
            {
                HashSet<SqlName> disabledUniqueColumns = GetDisabledUniqueConstraintColumns(element, ctx);
                if (disabledUniqueColumns != null)
                {
                    // This runs once per qualifying element, so a table with both inline and
                    // out-of-line disabled keys gets several calls.
                    node.SetShouldDisableNotNullConstraint(ctx.ItemInstance, disabledUniqueColumns);
                }
            }

            // Without a dependency graph, no topological level decoration is set.
            if (ctx.DependencyGraph == null)
                return;

            int topologicalLevel = TopologicalLevelHelper.GetNodeTopologicalLevel(node.TableName, ctx);
            node.SetDecorationTopologicalLevel(ctx.ItemInstance, topologicalLevel);
        }

        private static HashSet<SqlName> GetDisabledUniqueConstraintColumns(ISqlTableElement element, OraPreprocessContext ctx)
        {
            switch (element)
            {
                // For an out-of-line constraint, it must be a disabled PRIMARY KEY, and then every
                // listed column is returned; for example, PRIMARY KEY (a, b) DISABLE gives {a, b}.
                case OraOutOfLineConstraintProperty outOfLineConstraint
                    when outOfLineConstraint.Item.Constraint.TableConstraint is SqlUniqueConstraintDefinition uniqueConstraint
                    && uniqueConstraint.Unique is SqlPrimaryKey
                    && uniqueConstraint.GetIsConstraintDisabled(ctx.ItemInstance):
                    return [.. uniqueConstraint.ColumnList.Select(name => name.ColumnName)];
                // For an inline constraint, any disabled PRIMARY KEY constraint on a valid column
                // returns just that column.
                case SqlColumnDefinition columnDefinition
                    when !columnDefinition.IsError
                    && columnDefinition.ColumnOptions.OfType<OraColumnConstraintSequence>().Any(sequence =>
                        sequence.ColumnConstraint.Any(columnConstraint =>
                            columnConstraint.GetIsConstraintDisabled(ctx.ItemInstance)
                            && columnConstraint?.ColumnConstraint is SqlUniqueColumnConstraint { Unique: SqlPrimaryKey })):
                    return [columnDefinition.ColumnName];
                // Null tells Visit there is nothing to mark for this element.
                default:
                    return null;
            }
        }
    }
}
