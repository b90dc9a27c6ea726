/*
 * Picks the highest-scoring top-level objects for the trial-mode report and answers whether an
 * object and file pair is among them. GetTopLevelObjectsData turns qualifying model entries into
 * RankedObjectItem values, using normalized lines and effort plus a type score from the configured
 * ObjectDefinition. GetRankedObjects orders these by Score, breaking ties by Id, and keeps
 * topNumber of them. TopScoreObjects builds a dictionary keyed by id and source file on first use
 * and caches it under a lock. Rows, lookups and target-file updates all go through that cache.
 * Clear drops the cache and resets the normalizer, so the next read rebuilds the selection from
 * the model.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITopNObjectsFilter))]
[Export(typeof(IAssessmentDynamicCalculator))]
public class TopNObjectsFilter : AssessmentDynamicCalculator, ITopNObjectsFilter
{
    /// <summary>
    /// Guards the first build of topScoreObjects.
    /// </summary>
    private readonly object locker = new();
    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly IAssessmentModeModel assessmentModeModel;
    private readonly IDataNormalizer dataNormalizer;
    /// <summary>
    /// Imported with AllowDefault, so if no "trialModeValue" export exists it is 0. Take(0) then
    /// selects nothing, and ShouldShowObject returns false for every object.
    /// </summary>
    private readonly int topNumber;
    /// <summary>
    /// Stays null until TopScoreObjects is first read, and becomes null again after Clear.
    /// </summary>
    private IDictionary<ReportItemKey, RankedObjectItem> topScoreObjects;

    [ImportingConstructor]
    public TopNObjectsFilter(
        IAssessmentConfigurationProvider configurationProvider,
        IAssessmentModeModel assessmentModeModel,
        IDataNormalizer dataNormalizer,
        [Import("trialModeValue", AllowDefault = true)] int topNumber)
    {
        this.configurationProvider = configurationProvider;
        this.assessmentModeModel = assessmentModeModel;
        this.dataNormalizer = dataNormalizer;
        this.topNumber = topNumber;
    }

    public override ReportKind Kind => ReportKind.TrialMode;

    protected override bool DisableFieldGeneration => true;

    /// <summary>
    /// The dictionary is built at most once per Clear, even when several threads read it at the
    /// same time. Each build enumerates the model and calls the normalizer.
    /// </summary>
    private IDictionary<ReportItemKey, RankedObjectItem> TopScoreObjects
    {
        get
        {
            lock (locker)
            {
                // Grouping happens after Take, so entries that share an id and source file
                // collapse into one. The dictionary can therefore hold fewer than topNumber items.
                // GroupBy keeps the sorted order, so First is the higher-scoring duplicate. A null
                // Source or File is keyed under an empty file name.
                return topScoreObjects ??= GetRankedObjects()
                              .GroupBy(item => new ReportItemKey(item.Id, item.Source?.File ?? string.Empty))
                              .ToDictionary(group => group.Key, group => group.First());
            }
        }
    }

    /// <summary>
    /// Supplies both the filter for which conversion entries count as top-level objects and the
    /// score for each node type.
    /// </summary>
    private IObjectDefinition ObjectDefinition => configurationProvider.Configuration.ObjectDefinition;

    /// <inheritdoc />
    public override System.Collections.Generic.IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model) => TopScoreObjects.Values;

    /// <summary>
    /// The key must be built the same way as during ranking, so an object ranked with no source
    /// file is found only with an empty string.
    /// </summary>
    public bool ShouldShowObject(string objectId, string fileName)
        => TopScoreObjects.ContainsKey(new ReportItemKey(objectId, fileName));

    /// <summary>
    /// Changes only the Target details of an item already in the cache. A pair outside the top set,
    /// or an item without a Target, is left as it is.
    /// </summary>
    public void UpdateTargetFileName(string objectId, string sourceFileName, string targetFileName)
    {
        var key = new ReportItemKey(objectId, sourceFileName);
        if (TopScoreObjects.TryGetValue(key, out var rankedObjectItem) && rankedObjectItem.Target != null)
        {
            rankedObjectItem.Target.File = targetFileName;
        }
    }

    public override void Clear()
    {
        // The next read of TopScoreObjects rebuilds the selection, and the normalizer is reset
        // first because it is called again during that rebuild.
        topScoreObjects = null;
        dataNormalizer.Clear();
    }
    
    /// <summary>
    /// Ordering by Id after Score makes the choice among equal scores the same on every build. For
    /// example, with topNumber 2 and scores A=5, C=5, B=5, only A and B are kept.
    /// </summary>
    private IEnumerable<RankedObjectItem> GetRankedObjects() =>
        GetTopLevelObjectsData()
            .OrderByDescending(item => item.Score)
            .ThenBy(item => item.Id)
            .Take(topNumber);

    /// <summary>
    /// Drops failed entries, entries with parsing errors and entries whose id is "N/A". The chained
    /// projections carry values forward until the final RankedObjectItem. Source records the file
    /// with its start and end lines. Target starts with only the same file name, which
    /// UpdateTargetFileName may replace later. LinesScore and EffortScore come from the normalizer,
    /// and ObjectTypeScore comes from ObjectDefinition for the entry's NodeType. The query is lazy,
    /// so these calls run only when TopScoreObjects enumerates it.
    /// </summary>
    private IEnumerable<RankedObjectItem> GetTopLevelObjectsData() =>
        assessmentModeModel.GetTopLevelObjects(ObjectDefinition.ShouldShowConversionEntry)
            .Where(item => item.ConversionResult != ConversionResult.Failed
                           && item.ParsingErrors == 0
                           && item.GetObjectId() != "N/A")
            .Select(conversionEntry => new { conversionEntry, lineStart = conversionEntry.GetObjectStartLine() })
            .Select(item => new { item.conversionEntry, item.lineStart, lineEnd = item.conversionEntry.GetObjectEndLine() })
            .Select(item => new { item.conversionEntry, item.lineStart, item.lineEnd, fileName = item.conversionEntry.FileName })
            .Select(item => new { item.conversionEntry, item.lineStart, item.lineEnd, item.fileName, item.conversionEntry.NodeType })
            .Select(item => new { item.conversionEntry, item.lineStart, item.lineEnd, item.fileName, item.NodeType, linesOfCode = dataNormalizer.NormalizeLines(item.conversionEntry.NodeConversionSummary.TotalLineCount) })
            .Select(item => new { item.conversionEntry, item.lineStart, item.lineEnd, item.fileName, item.NodeType, item.linesOfCode, objectId = item.conversionEntry.GetObjectId() })
            .Select(item => new
            {
                item.conversionEntry,
                item.lineStart,
                item.lineEnd,
                item.fileName,
                item.NodeType,
                item.linesOfCode,
                item.objectId,
                source = new RankedObjectDetails(item.fileName, item.lineStart, item.lineEnd)
            })
            .Select(item => new
            {
                item.conversionEntry,
                item.lineStart,
                item.lineEnd,
                item.fileName,
                item.NodeType,
                item.linesOfCode,
                item.objectId,
                item.source,
                target = new RankedObjectDetails(item.fileName)
            })
            .Select(item => new
            {
                item.conversionEntry,
                item.lineStart,
                item.lineEnd,
                item.fileName,
                item.NodeType,
                item.linesOfCode,
                item.objectId,
                item.source,
                item.target,
                effortScore = dataNormalizer.NormalizeEffort(item.conversionEntry.GetObjectEffort())
            })
            .Select(item => new
            {
                item.conversionEntry,
                item.lineStart,
                item.lineEnd,
                item.fileName,
                item.NodeType,
                item.linesOfCode,
                item.objectId,
                item.source,
                item.target,
                item.effortScore,
                typeScore = ObjectDefinition.GetObjectScore(item.NodeType)
            })
            .Select(item => new RankedObjectItem
            {
                Id = item.objectId,
                LinesScore = item.linesOfCode,
                ObjectTypeScore = item.typeScore,
                Source = item.source,
                Target = item.target,
                EffortScore = item.effortScore,
            });
}
