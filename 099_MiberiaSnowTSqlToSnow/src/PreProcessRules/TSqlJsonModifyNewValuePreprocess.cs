using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Marks the enclosing DML statements when the new value of a JSON_MODIFY call reads a column
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlJsonModifyNewValuePreprocess
        : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
    {
        protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
        {
            if (!NewValueReadsColumn(node))
            {
                return;
            }

            // Every enclosing DML is marked, not only the nearest, so an outer statement also
            // learns its nested JSON_MODIFY reads a column.
            foreach (var parent in ctx.GetParents())
            {
                if (parent is ISqlDml dml)
                {
                    TSqlJsonModifyNewValueDecorations.MarkJsonModifyNewValueReadsColumn(dml, ctx.ItemInstance);
                }
            }
        }

        /// <summary>
        /// Marks, in a tree parsed from a string, every DML statement that holds a JSON_MODIFY whose new value reads a column
        /// </summary>
        public static void RecordSourceFacts(IAst root, IDecorable instance)
        {
            if (root is not ICompound compoundRoot)
            {
                return;
            }
            foreach (var dml in compoundRoot.Descendants(false).Prepend(compoundRoot).OfType<ISqlDml>())
            {
                if (dml.Descendants(false).OfType<SqlFunctionExpr>().Any(NewValueReadsColumn))
                {
                    TSqlJsonModifyNewValueDecorations.MarkJsonModifyNewValueReadsColumn(dml, instance);
                }
            }
        }

        private static bool NewValueReadsColumn(SqlFunctionExpr call)
        {
            // With no new value argument, or one without an expression, the call counts as not
            // reading a column.
            if (TSqlJsonArrayArgumentGate.JsonModifyNewValue(call) is SqlArgument { Expr: { } expr })
            {
                return ReadsColumn(expr);
            }
            return false;
        }

        /// <summary>
        /// A name in the expression reads a column unless it is a variable or the name of a function call
        /// </summary>
        private static bool ReadsColumn(SqlExpr expr)
        {
            // The root is prepended because a bare column name as the whole new value has no
            // descendants to test.
            var nodes = expr.Descendants(false).Prepend(expr).ToList();
            // Holds the function name nodes themselves, so a call like UPPER(x) does not count
            // UPPER as a column.
            var functionNames = nodes.OfType<SqlFunctionExpr>().Select(call => call.Name).ToHashSet();

            return nodes.Any(node => node is ISqlName
                && node is not TSqlAtNameExpr
                && !functionNames.Contains(node));
        }
    }
}
