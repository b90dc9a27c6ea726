/*
 * Adds counts for a syntax node to the source calculator: one occurrence under one key and the
 * node's line count under another. All three dependencies are MEF imports that allow defaults, so
 * any of them is null when nothing exports it.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment;

[Export("FunctionCollectorContract", typeof(IFunctionPatternRecognition))]
public class FunctionInfoCollector : IFunctionPatternRecognition
{
    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly IAssessmentSourceCalculator SourceCalculator;
    private readonly Miberia.Assessment.AssessmentMode.Interfaces.ILocationService LocationService;

    [ImportingConstructor]
    public FunctionInfoCollector(
        [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider,
        [Import(AllowDefault = true)] IAssessmentSourceCalculator sourceCalculator,
        [Import(AllowDefault = true)] Miberia.Assessment.AssessmentMode.Interfaces.ILocationService locationService
        )
    {
        this.configurationProvider = configurationProvider;
        this.SourceCalculator = sourceCalculator;
        this.LocationService = locationService;
    }
    /// <summary>
    /// Read on each access, so the configuration's current setting decides whether comments count
    /// as lines of code.
    /// </summary>
    bool ShouldCountCommentsAsConvertedLines { get => configurationProvider.Configuration.ShouldCountComments; }

    /// <summary>
    /// Each key is optional, and a null or empty key skips its step. For example, keys "A" and "B"
    /// add 1 to A and the node's line count to B, while two empty keys record nothing.
    /// </summary>
    public void AddAssessmentInformation(ICompound node, AstLocatorToken currentFileLocator, string occurrencesKey = "",
        string locKey = "")
    {
        if (!string.IsNullOrEmpty(occurrencesKey))
        {
            SourceCalculator.Add(occurrencesKey, 1);
        }
        if (!string.IsNullOrEmpty(locKey))
        {
            var linesOfCodeNumber = LocationService.GetLinesOfCodeNumber(node, currentFileLocator, ShouldCountCommentsAsConvertedLines);
            SourceCalculator.Add(locKey, linesOfCodeNumber);
        }
    }
}
