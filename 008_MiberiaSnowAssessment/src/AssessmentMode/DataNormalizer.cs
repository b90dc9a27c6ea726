/*
 * Maps an object's lines of code or effort onto a 1 to 100 scale, relative to the smallest and
 * largest top-level values in the assessment model. The four bounds are computed from the model on
 * first use and cached until Clear resets them. Clear must therefore run whenever the model's
 * contents change, or later calls will keep using stale bounds.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment.AssessmentMode;

[Export(typeof(IDataNormalizer))]
public class DataNormalizer : IDataNormalizer, IAssessmentComponent
{
    private readonly IAssessmentModeModel model;
    private readonly IAssessmentConfigurationProvider configurationProvider;
    /// <summary>
    /// Null means the bound has not been computed yet; its property fills it on the first read.
    /// </summary>
    private double? maxNumberOfLines;
    private double? minNumberOfLines;
    private double? maxObjectEffort;
    private double? minObjectEffort;

    [ImportingConstructor]
    public DataNormalizer(IAssessmentModeModel model, IAssessmentConfigurationProvider configurationProvider)
    {
        this.model = model;
        this.configurationProvider = configurationProvider;
    }

    /// <summary>
    /// Only entries that the current object definition shows as conversion entries count toward the
    /// bounds. Max and Min throw on an empty sequence, so the model needs at least one matching
    /// object before the first normalization.
    /// </summary>
    private double MaxNumberOfLines =>
        maxNumberOfLines ??= AssessmentExtensions
            .GetTopLevelObjectsLinesOfCode(model, ObjectDefinition.ShouldShowConversionEntry, true).Max();

    private double MinNumberOfLines =>
        minNumberOfLines ??= AssessmentExtensions
            .GetTopLevelObjectsLinesOfCode(model, ObjectDefinition.ShouldShowConversionEntry, true).Min();

    private double MaxObjectEffort =>
        maxObjectEffort ??= AssessmentExtensions
            .GetTopLevelObjectEfforts(model, ObjectDefinition.ShouldShowConversionEntry, true).Max();

    private double MinObjectEffort =>
        minObjectEffort ??= AssessmentExtensions
            .GetTopLevelObjectEfforts(model, ObjectDefinition.ShouldShowConversionEntry, true).Min();

    private IObjectDefinition ObjectDefinition => configurationProvider.Configuration.ObjectDefinition;

    public double NormalizeLines(int linesOfCode)
    {
        return Normalize(linesOfCode, MaxNumberOfLines, MinNumberOfLines);
    }

    public double NormalizeEffort(double effort)
    {
        // Zero effort skips the scale and returns 1, the lowest score.
        return effort != 0d ? Normalize(effort, MaxObjectEffort, MinObjectEffort) : 1d;
    }

    public void Clear()
    {
        maxObjectEffort = null;
        minObjectEffort = null;
        maxNumberOfLines = null;
        minNumberOfLines = null;
    }

    private static double Normalize(double value, double max, double min)
    {
        // This is a linear rescale. With min 100 and max 500, value 300 gives 1 + 200 * 99 / 400 =
        // 50.5; min gives 1 and max gives 100. When all values are equal the span is zero, and
        // every value scores 100 instead of dividing by zero.
        var normalized = max - min > 0d ? 1d + (value - min) * 99d / (max - min) : 100d;
        // Values above the cached max are capped at 100; values below min are not raised.
        return normalized > 100d ? 100d : normalized;
    }
}
