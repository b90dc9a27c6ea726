/*
 * Validates Druid code units by extending CodeUnitValidator with the dependency graph, the object
 * definition imported under "Druid" and its own name formatter.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export]
    public class DrCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public DrCodeUnitValidator(
            IDependencyGraph dependencyGraph,
            [Import("Druid")] IObjectDefinition objectDefinition)
            : base(dependencyGraph, objectDefinition, new DrQualifiedNameFormatter())
        {
        }

        public override bool ShouldCountAsTopLevel(ICompound node, ISnowReportContext ctx)
        {
            // The four Druid native query node types are always counted as top-level, in line with
            // their entries among DrObjectDefinition's top-level query types. Every other node
            // falls back to the base rule.
            if (node is Miberia.Druid.Sql.Ast.DrNativeAggregationQuery ||
                node is Miberia.Druid.Sql.Ast.DrNativeScanQuery ||
                node is Miberia.Druid.Sql.Ast.DrNativeSearchQuery ||
                node is Miberia.Druid.Sql.Ast.DrNativeUnsupportedQuery)
            {
                return true;
            }
            return base.ShouldCountAsTopLevel(node, ctx);
        }

        /// <summary>
        /// Hides the base formatter type with new and adds no members. Its internal constructor
        /// means only this assembly can create it.
        /// </summary>
        protected new class DrQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal DrQualifiedNameFormatter()
            {
            }
        }
    }
}
