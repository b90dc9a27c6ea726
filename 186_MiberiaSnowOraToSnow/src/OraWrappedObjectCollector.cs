/*
 * Reports wrapped Oracle objects as out-of-scope code units. The count and lines-of-code keys come
 * from a provider, which maps the runtime type name of the wrapped declaration to keys. Each
 * wrapped element also adds one to a "WrappedObjects" total.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraWrappedObjectCollector : OraOutOfScopeCodeUnitCollector<OrasCreateWrappedElement>
{
    /// <summary>
    /// Imported with AllowDefault, so it can be null when no provider is exported.
    /// </summary>
    private readonly IOraWrappedObjectReportFieldKeyProvider OraWrappedObjectReportFieldKeyProvider;

    [ImportingConstructor]
    public OraWrappedObjectCollector(
        [Import(AllowDefault = true)] IOraWrappedObjectReportFieldKeyProvider oraWrappedObjectReportFieldKeyProvider)
    {
        OraWrappedObjectReportFieldKeyProvider = oraWrappedObjectReportFieldKeyProvider;
    }

    protected override string GetNumberOfCodeUnitsKey(OrasCreateWrappedElement node, OraPreConversionAssessmentContext context)
    {
        string wrappedElementTypeName = GetWrappedElementTypeName(node.Declaration);
        return OraWrappedObjectReportFieldKeyProvider.GetNumberOfCodeUnitsKey(wrappedElementTypeName);
    }

    protected override string GetLinesOfCodeKey(OrasCreateWrappedElement node, OraPreConversionAssessmentContext context)
    {
        string wrappedElementTypeName = GetWrappedElementTypeName(node.Declaration);
        return OraWrappedObjectReportFieldKeyProvider.GetLinesOfCodeKey(wrappedElementTypeName);
    }

    /// <summary>
    /// This count does not depend on the declaration's type, so it gives the total across all
    /// wrapped kinds.
    /// </summary>
    protected override void PerformExtendedCalculations(OrasCreateWrappedElement node, OraPreConversionAssessmentContext context)
    {
        SourceCalculator.Add("WrappedObjects");
    }

    private static string GetWrappedElementTypeName(IOraWrappedElement wrappedElement)
    {
        // The CLR type name of the concrete declaration is the lookup value given to the key
        // provider.
        return wrappedElement.GetType().Name;
    }
}
