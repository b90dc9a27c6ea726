/*
 * Marks nodes as possible dynamic SQL while preprocessing, then turns those marks into a
 * DynamicSqlUsageDetected EWI on the transformed output. MarkDynamicSqlUsage has to run first, in
 * the preprocess pass, because both AddWarning overloads act only on original nodes whose mark was
 * set for the same item instance. The subclass's IsPossibleDynamicSqlUsage decides which nodes get
 * marked. Both AddWarning overloads do nothing when the migration data service turns dynamic SQL
 * analysis on.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common {
    public abstract class DynamicSqlUsagesHelper : IDynamicSqlUsagesHelper {
        private const IssueName WarningMessage = IssueName.DynamicSqlUsageDetected;

        private readonly IEwiProcessor ewiProcessor;
        public readonly IMigrationDataService MigrationDataService;

        protected abstract bool IsPossibleDynamicSqlUsage(ICompound node, PreProcessContext context);

        [ImportingConstructor]
        protected DynamicSqlUsagesHelper(IEwiProcessor ewiProcessor, [Import(AllowDefault = true)] IMigrationDataService migrationDataService) {
            this.ewiProcessor = ewiProcessor;
            this.MigrationDataService = migrationDataService;
        }

        public void AddWarning(ICompound node, ToSnowContext context) {
            if (MigrationDataService?.EnableDynamicSqlAnalysis ?? false) {
                return;
            }
            // The mark sits on the original node, so that node is taken from the context; if the
            // context's original node is not a compound, no warning is added.
            if (context.OriginalNode is ICompound originalNode && Decorations.IsDynamicSqlUsage(originalNode, context.ItemInstance)) {
                this.ewiProcessor.AddEwiDecoration(node, originalNode, context, WarningMessage);
            }
        }

        /// <summary>
        /// Use this overload when the caller already holds the original node; the EWI goes on
        /// resultNode but refers back to the marked original.
        /// </summary>
        public void AddWarning(ICompound originalNode, ICompound resultNode, ToSnowContext context) {
            if (MigrationDataService?.EnableDynamicSqlAnalysis ?? false) {
                return;
            }
            if (Decorations.IsDynamicSqlUsage(originalNode, context.ItemInstance)) {
                this.ewiProcessor.AddEwiDecoration(resultNode, originalNode, context, WarningMessage);
            }
        }

        public void MarkDynamicSqlUsage(ICompound node, PreProcessContext context) {
            if (!IsPossibleDynamicSqlUsage(node, context)) {
                return;
            }
            Decorations.SetIsDynamicSqlUsage(node, context.ItemInstance);
        }

        private TNode AppendWarningComment<TNode>(IAst originalNode, TNode resultNode, IEwiProcessorContext context)
                where TNode : class, ICompound {
            this.ewiProcessor.AddEwiDecoration(resultNode, originalNode, context, WarningMessage);
            return resultNode;
        }
    }
}
