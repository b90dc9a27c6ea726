/*
 * Feeds the TypeMappings report with the items held by the injected type-mapping collector, and is
 * exported to MEF as a dynamic calculator. The model argument is ignored. If the collector is
 * missing, or its GetItems returns null, the call yields an empty array, so callers always get a
 * non-null sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment.AssessmentMode.Calculators;

[Export(typeof(IAssessmentDynamicCalculator))]
public class TypeMappingCalculator : AssessmentDynamicCalculator
{
    private readonly ITypeMappingCollector typeMappingCollector;

    [ImportingConstructor]
    public TypeMappingCalculator(ITypeMappingCollector typeMappingCollector)
    {
        this.typeMappingCollector = typeMappingCollector;
    }

    public override ReportKind Kind => ReportKind.TypeMappings;

    protected override bool DisableFieldGeneration => true;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        return typeMappingCollector?.GetItems() ?? Array.Empty<TypeMappingReportItem>();
    }
}
