/*
 * Builds the elements report: one row per element in the model's elements inventory, each carrying
 * the migration's partition key, source language, migration id and the element's file id.
 */
namespace Miberia.Snow.Assessment;

using global::Miberia.Assessment.AssessmentMode.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

/// <summary>
/// Exported as a dynamic calculator. Because field generation is disabled, Calculate yields only
/// what EnumerateFields gives and no reflected fields.
/// </summary>
[Export(typeof(IAssessmentDynamicCalculator))]
public class AssessmentElementsCalculator : AssessmentDynamicCalculator
{
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public AssessmentElementsCalculator(IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    public override ReportKind Kind => ReportKind.Elements;
    protected override bool DisableFieldGeneration => true;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        // The Select is lazy, so the migration service values are read each time the rows are
        // enumerated, in the order of Elements.Values.
        return model.ElementsInventory.Elements.Values
            .Select((element) => new ElementReportItem(
                    this.migrationDataService.PartitionKey,
                    element,
                    this.migrationDataService.SourceLanguage,
                    element.FileId)
                {
                    MigrationID = this.migrationDataService.MigrationId
                }
            );
    }
}
