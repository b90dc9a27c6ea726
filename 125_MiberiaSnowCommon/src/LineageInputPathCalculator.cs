/*
 * Chooses the input path for lineage of the current item. The ETL input path is used only when it
 * is set and the code is ETL, either because the item's source is an ETL SQL fragment or the
 * caller is an ETL process; otherwise the general input path is used.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Transform;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using SelveDor.Lineage;

namespace Miberia.Snow.Common
{
    [Export(typeof(ILineageInputPathCalculator))]
    public class LineageInputPathCalculator : ILineageInputPathCalculator
    {
        readonly IMigrationDataService migrationData;

        [ImportingConstructor]
        public LineageInputPathCalculator(IMigrationDataService migrationData)
        {
            this.migrationData = migrationData;
        }

        public string GetInputPath(ILineageContext ctx, CallerElement caller)
        {
            // A whitespace-only ETL path counts as unset, so "  " falls back to InputPath.
            var hasEtlPath = !string.IsNullOrWhiteSpace(migrationData.EtlInputPath);
            var isEtlCode = ctx.CurrentItem.Source.IsEtlSqlFragmentSource()
                || caller.Kind == ElementKind.EtlProcess;

            return hasEtlPath && isEtlCode
                ? migrationData.EtlInputPath
                : migrationData.InputPath;
        }
    }
}
