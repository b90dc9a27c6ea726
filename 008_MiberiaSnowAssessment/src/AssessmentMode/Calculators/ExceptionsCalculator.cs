/*
 * Supplies the rows of the Exceptions report by returning what the injected exceptions inventory
 * holds, without reading the model it is given. MEF builds the calculator through the importing
 * constructor and exports it as a dynamic calculator.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;

namespace Miberia.Snow.Assessment.AssessmentMode.Calculators;

[Export(typeof(IAssessmentDynamicCalculator))]
public class ExceptionsCalculator : AssessmentDynamicCalculator
{
    private readonly IExceptionsInventory exceptionsInventory;
    private readonly string sessionId;
    [ImportingConstructor]
    public ExceptionsCalculator(IMigrationDataService migrationDataService, IExceptionsInventory exceptionsInventory)
    {
        this.sessionId = migrationDataService.PartitionKey;
        this.exceptionsInventory = exceptionsInventory;
        // While there's no DI required the required parameter is needed.
        if(this.exceptionsInventory == null)
        {
            // Building a fallback inventory keeps the field non-null when no inventory is
            // supplied, so EnumerateRows can call it without a null check.
            this.exceptionsInventory = new ExceptionsInventory(string.Empty, null);
        }
    }
    
    public override ReportKind Kind => ReportKind.Exceptions;

    protected override bool DisableFieldGeneration => true;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        // The model argument is ignored here; every row comes from the inventory.
        return exceptionsInventory.GetExceptions();
    }
}
