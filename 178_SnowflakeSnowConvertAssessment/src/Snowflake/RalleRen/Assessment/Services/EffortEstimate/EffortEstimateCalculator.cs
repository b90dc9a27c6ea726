/*
 * Turns code-unit records and their reported issues into an effort estimate. Calculate runs three
 * passes in a fixed order. BuildInventory groups code units by display type and attaches
 * per-object issue evidence. BuildEffortCalculator prices each configured Calculator row template
 * against that inventory through the IEffortModel. SummarizeCalculator rolls the priced rows into
 * bucket totals, savings, a workload tier and a per-type DDL summary, reading both the inventory
 * dictionary and the rows, so the rows must exist first.
 */
using System.Globalization;
using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;
using Snowflake.SnowConvert.Assessment.Services.ConversionIssues;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Builds the effort estimate: every hour figure, bucket, band count, summary and DDL type pair is
/// computed here. The workbook writer only renders <see cref="EffortEstimateComputation"/>.
/// </summary>
internal static class EffortEstimateCalculator
{
    /// <summary>Decimal digits of the hours the adopter sees.</summary>
    private const int HoursPrecision = 2;

    /// <summary>Decimal digits of the percentages (4 = 0.01%).</summary>
    private const int RatioPrecision = 4;

    /// <summary>
    /// Cap on the distinct issue codes BuildTopDdlIssues returns. The cut is made by occurrence
    /// count, before the result is reordered by severity.
    /// </summary>
    private const int TopIssuesLimit = 10;

    /// <summary>
    /// Shown as the Severity of a top issue when the first issue seen for that code has blank
    /// severity text after trimming.
    /// </summary>
    private const string MissingSeverity = "—";

    // DDL TYPE displays — the vocabulary the hour columns and DDL Summary rows must match.
    private const string TableDisplay = "Table";
    private const string ViewDisplay = "View";
    private const string FunctionDisplay = "Function";
    private const string ProcedureDisplay = "Procedure";
    private const string SynonymDisplay = "Synonym";
    /// <summary>
    /// These strings are used both as values of QuantityRuleToDisplay and as values of
    /// CategoryDisplay. A Calculator row meets its inventory entry only when both maps produce
    /// exactly the same text, compared ordinally.
    /// </summary>
    private const string BteqScriptDisplay = "BTEQ Script";
    private const string SsisPackageDisplay = "SSIS Package";
    private const string InformaticaMappingDisplay = "Informatica PowerCenter Mapping";

    // Calculator components that decide placement (compared case-insensitively — Calculator values come from data).
    private const string CodeConversionComponent = "Code Conversion";
    /// <summary>
    /// Components are matched ignoring case and surrounding spaces. Code Conversion and Code
    /// Conversion Testing become the conversion and testing buckets. Data Migration is checked
    /// before FixedBudgetComponents in ClassifyBucket.
    /// </summary>
    private const string CodeConversionTestingComponent = "Code Conversion Testing";
    private const string DataMigrationComponent = "Data Migration";

    /// <summary>
    /// BuildConstantRow compares this with == against QuantityRule, which is ordinal and
    /// case-sensitive. Any other rule, even "Constant" spelled with a capital, gets the flat-budget
    /// label.
    /// </summary>
    private const string ConstantQuantityRule = "constant";
    private const string ConstantQuantityLabel = "Constant";
    private const string FlatBudgetQuantityLabel = "Flat budget";

    /// <summary>
    /// Substring test on a banded template's Comments, ignoring case. A comment such as "Included
    /// in package budget" sets both the row's hours and its manual-rewrite hours to 0.
    /// </summary>
    private const string IncludedElsewhereMarker = "included";

    /// <summary>
    /// Returned by ClassifyWorkloadSize as the summary's WorkloadSizeTier.
    /// </summary>
    private const string SmallTier = "small";
    private const string MediumTier = "medium";
    private const string LargeTier = "large";

    /// <summary>
    /// Fixed keys that open the fixed-budget items, ahead of one key per phase budget.
    /// </summary>
    private const string DataMigrationItem = "Data migration (DM/DV)";
    private const string DataRefreshItem = "Data refresh and validation";

    // Calculator rollup buckets.
    private const string ConversionBucket = "conversion";
    /// <summary>
    /// Assigned by ClassifyBucket and compared ordinally later. Conversion and testing rows form
    /// the code hours and the manual-rewrite base. The fixed_budget and data_migration rows
    /// together form the fixed-budget hours. Rows in the other bucket reach only the grand total.
    /// </summary>
    private const string TestingBucket = "testing";
    private const string FixedBudgetBucket = "fixed_budget";
    private const string DataMigrationBucket = "data_migration";
    private const string OtherBucket = "other";

    /// <summary>
    /// Matched against the trimmed, upper-cased Category, so " index " is skipped too. Skipped
    /// units are neither counted nor pending, and the inventory drops their issues.
    /// </summary>
    private static readonly HashSet<string> SkipCategories = new(StringComparer.Ordinal)
    {
        "OUT OF SCOPE", "SESSION / BATCH CONTROL", "INDEX", "FLOW CONTROL", "WORKFLOW",
    };

    /// <summary>
    /// Calculator QUANTITY RULE → DDL TYPE display for the quantity columns (measure names from
    /// Calculator rows travel as data in the rule column).
    /// </summary>
    private static readonly Dictionary<string, string> QuantityRuleToDisplay = new(StringComparer.Ordinal)
    {
        ["ddl_table_count"] = TableDisplay,
        ["ddl_view_count"] = ViewDisplay,
        ["ddl_external_table_count"] = "External Table",
        ["ddl_materialized_view_count"] = "Materialized View",
        ["ddl_synonym_count"] = SynonymDisplay,
        ["ddl_function_count"] = FunctionDisplay,
        ["ddl_procedure_count"] = ProcedureDisplay,
        ["ssis_package_count"] = SsisPackageDisplay,
        ["informatica_mapping_count"] = InformaticaMappingDisplay,
        ["bteq_script_count"] = BteqScriptDisplay,
    };

    // Repetition discount scope: functions, procedures and BTEQ scripts.
    private static readonly HashSet<string> RepetitionDiscountedTypes = new(StringComparer.Ordinal)
    {
        FunctionDisplay,
        ProcedureDisplay,
        BteqScriptDisplay,
    };

    // Packages and mappings price at full price — no discount — but are broken down by EWI group.
    private static readonly HashSet<string> FullPriceBreakdownTypes = new(StringComparer.Ordinal)
    {
        SsisPackageDisplay,
        InformaticaMappingDisplay,
    };

    /// <summary>Calculator components rolled up into the fixed budget bucket.</summary>
    private static readonly HashSet<string> FixedBudgetComponents = new(StringComparer.OrdinalIgnoreCase)
    {
        "Fixed Budget",
        "Data Migration",
        "Optimization",
        "Integration Testing",
        "Integration Testing Bug Fix",
        "UAT",
        "Delivery",
    };

    /// <summary>Calculator rows left unpriced.</summary>
    private static readonly HashSet<string> UnestimatedRowKeys = new(StringComparer.Ordinal)
    {
        "data_migration_dmva",
        "data_migration_refresh",
    };

    /// <summary>Notes for DDL object types the Calculator doesn't cover per object.</summary>
    private static readonly Dictionary<string, string> DdlNotes = new(StringComparer.Ordinal)
    {
        [SynonymDisplay] = "Replace with Snowflake aliases or views",
    };

    /// <summary>
    /// Builds the inventory from the code units and issues, prices every Calculator row through the
    /// model (<see cref="IEffortModel"/>) and summarizes the estimate.
    /// </summary>
    public static EffortEstimateComputation Calculate(
        IReadOnlyList<TopLevelCodeUnitRecord> codeUnits,
        IReadOnlyList<IssueRecord>? issues,
        EffortEstimateConfig config,
        IEffortModel model)
    {
        // issues may be null. In that case no issue counts are merged, no object has an EWI, and
        // the top-issue list comes back empty.
        ArgumentNullException.ThrowIfNull(codeUnits);
        ArgumentNullException.ThrowIfNull(config);
        ArgumentNullException.ThrowIfNull(model);

        // Advisory notes are never work.
        var countableIssues = issues?.Where(issue => !AdvisoryFindings.IsNote(issue.Code)).ToList();

        // The three passes cannot be reordered: pricing reads the finished inventory, and the
        // summary reads both the inventory and the priced rows.
        var ddl = BuildInventory(codeUnits, countableIssues);
        var calculatorRows = BuildEffortCalculator(ddl, config, model);
        var summary = SummarizeCalculator(calculatorRows, ddl, config);

        // TotalEstimatedHours is copied from the summary, so the two figures always agree.
        return new EffortEstimateComputation
        {
            Summary = summary,
            CalculatorRows = calculatorRows,
            TopIssues = BuildTopDdlIssues(countableIssues),
            TotalEstimatedHours = summary.TotalEstimatedHours,
            Repetition = ToRepetitionArtifact(config.Repetition),
        };
    }

    /// <summary>
    /// Out-of-scope, session, index, flow-control and workflow rows of the inventory are skipped:
    /// no migration work to price. codeUnitId is the join key.
    /// </summary>
    private static Dictionary<string, DdlWorkingStats> BuildInventory(
        IReadOnlyList<TopLevelCodeUnitRecord> codeUnits,
        IReadOnlyList<IssueRecord>? issues)
    {
        // Counting first fills categoryById and objectsById. The merge needs both to route each
        // issue to its type counters and to its object.
        var (ddl, categoryById, objectsById) = CountQuantitiesFromCodeUnits(codeUnits);
        MergeIssueCountsIntoDdl(ddl, issues, categoryById, objectsById);

        // Bands, full-conversion counts and the automation share are derived only after the merge.
        // The band classifier and IsFullyConverted both read each object's issues, so running this
        // earlier would treat every object as issue-free.
        foreach (var stats in ddl.Values)
        {
            stats.Bands = BandCounts.From(stats.Objects.Select(o => ComplexityBandClassifier.Classify(o.Status, o.Issues)));
            stats.FullyConverted = stats.Objects.Count(o => o.IsFullyConverted);
            // Example: 2 fully converted of 3 gives 0.6667 at four digits. A type holding only
            // pending units has Total 0 and gets 0 instead of dividing by zero.
            stats.PctAuto = stats.Total > 0 ? Round((double)stats.FullyConverted / stats.Total, RatioPrecision) : 0;
        }

        return ddl;
    }

    private static (
        Dictionary<string, DdlWorkingStats> ddl,
        Dictionary<string, string> categoryById,
        Dictionary<string, DdlObject> objectsById) CountQuantitiesFromCodeUnits(
        IReadOnlyList<TopLevelCodeUnitRecord> codeUnits)
    {
        // ddl is keyed by display name, so any categories that map to the same display share one
        // entry. The two id maps hold only non-pending units.
        var ddl = new Dictionary<string, DdlWorkingStats>(StringComparer.Ordinal);
        var categoryById = new Dictionary<string, string>(StringComparer.Ordinal);
        var objectsById = new Dictionary<string, DdlObject>(StringComparer.Ordinal);
        // seenIds records every accepted id, pending ones included. The first record for an id
        // wins, and later duplicates are ignored even when the first one was pending.
        var seenIds = new HashSet<string>(StringComparer.Ordinal);

        foreach (var unit in codeUnits)
        {
            // Normalised to upper case so that the skip set and CategoryDisplay, both upper-case,
            // match regardless of input casing or padding.
            var category = unit.Category.Trim().ToUpperInvariant();
            if (category.Length == 0 || SkipCategories.Contains(category))
            {
                continue;
            }

            var codeUnitId = unit.CodeUnitId.Trim();
            // Blank ids could never be joined to issues, so they are dropped before any counting.
            if (codeUnitId.Length == 0 || !seenIds.Add(codeUnitId))
            {
                continue;
            }

            var status = NormalizeStatus(unit.ConversionStatus);
            // The type entry is created before the pending check. A type whose units are all
            // pending still appears in the DDL summary, with Total 0 and only Pending set.
            var displayName = DisplayNameFor(category);
            if (!ddl.TryGetValue(displayName, out var stats))
            {
                stats = new DdlWorkingStats();
                ddl[displayName] = stats;
            }

            // Pending units raise only Pending. They stay out of categoryById and Objects, so
            // their issues, lines of code and bands are never counted.
            if (status == ConversionOutcome.Pending)
            {
                stats.Pending++;
                continue;
            }

            categoryById[codeUnitId] = category;
            stats.Total++;
            // Every non-pending status lands in exactly one case, so Success + Unsupported +
            // Partial always equals Total.
            switch (status)
            {
                case ConversionOutcome.Success:
                    stats.Success++;
                    break;
                case ConversionOutcome.Unsupported:
                    stats.Unsupported++;
                    break;
                default:
                    stats.Partial++;
                    break;
            }

            stats.LinesOfCode += unit.LinesOfCode;
            // Each object starts with no issues; MergeIssueCountsIntoDdl adds them later through
            // the shared reference kept in objectsById.
            var ddlObject = new DdlObject(status);
            stats.Objects.Add(ddlObject);
            objectsById[codeUnitId] = ddlObject;
        }

        return (ddl, categoryById, objectsById);
    }

    private static void MergeIssueCountsIntoDdl(
        Dictionary<string, DdlWorkingStats> ddl,
        IReadOnlyList<IssueRecord>? issues,
        Dictionary<string, string> codeUnitCategories,
        Dictionary<string, DdlObject> objectsById)
    {
        // Without issues, every object keeps empty issue evidence and every type keeps zero issue
        // counters.
        if (issues is null)
        {
            return;
        }

        foreach (var issue in issues)
        {
            var codeUnitId = issue.CodeUnitId.Trim();
            // Issues whose code unit was blank, skipped by category, pending or absent find no
            // category and are dropped from the inventory. BuildTopDdlIssues counts them
            // separately and still includes them.
            if (!codeUnitCategories.TryGetValue(codeUnitId, out var category))
            {
                continue;
            }

            if (!ddl.TryGetValue(DisplayNameFor(category), out var stats))
            {
                continue;
            }

            // The type-level counters keep five buckets. The object itself folds low and
            // unrecognised severities into one counter (see DdlObject.Add).
            var severity = SeverityBucket(issue.Severity);
            switch (severity)
            {
                case IssueSeverity.Low:
                    stats.IssuesLow++;
                    break;
                case IssueSeverity.Medium:
                    stats.IssuesMedium++;
                    break;
                case IssueSeverity.High:
                    stats.IssuesHigh++;
                    break;
                case IssueSeverity.Critical:
                    stats.IssuesCritical++;
                    break;
                default:
                    stats.IssuesNoneInfo++;
                    break;
            }

            // Every id in categoryById was also given an object, so each kept issue reaches its
            // object with the trimmed code used for EWI detection and grouping.
            if (objectsById.TryGetValue(codeUnitId, out var ddlObject))
            {
                ddlObject.Add(severity, issue.Code.Trim());
            }
        }
    }

    /// <summary>
    /// The whole Calculator, top to bottom, each row carrying its own browsable arithmetic: banded
    /// rows keep the per-DDL-type complexity breakdown, critical rows price critical objects split
    /// off the repetition grouping, flat/per-object rows keep their formula. DDL rows count distinct
    /// code units with a terminal status, pending excluded; issue severities never add to the count.
    /// </summary>
    private static List<CalculatorRow> BuildEffortCalculator(
        Dictionary<string, DdlWorkingStats> ddl,
        EffortEstimateConfig config,
        IEffortModel model)
    {
        // Rows keep the configured template order, and phase budgets are appended after all
        // templates.
        var rows = new List<CalculatorRow>();
        foreach (var template in config.CalculatorRows)
        {
            // The switch takes the first match. An explicit Pricing value wins over IsBanded, and
            // a template with any other Pricing that is not banded becomes a constant row.
            rows.Add(template switch
            {
                { Pricing: "flat_total" } => BuildFlatTotalRow(template, ddl),
                { Pricing: "per_object" } => BuildPerObjectRow(template, ddl),
                { Pricing: "critical_split" } => BuildCriticalSplitRow(template, ddl, config, model),
                _ when template.IsBanded => BuildBandedRow(template, ddl, config, model),
                _ => BuildConstantRow(template),
            });
        }

        // One flat budget row per phase.
        foreach (var budget in config.PhaseBudgets)
        {
            // Phase-budget rows set no estimated hours, flat hours or object count; they carry
            // only the "Flat budget" label, their bucket and comments.
            rows.Add(new CalculatorRow
            {
                Key = budget.Key,
                Bucket = ClassifyBucket(budget.Component),
                Component = budget.Component,
                ObjectType = budget.ObjectType,
                Quantity = FlatBudgetQuantityLabel,
                Pricing = "flat",
                Comments = budget.Comments,
            });
        }

        return rows;
    }

    /// <summary>Banded row: complexity mix × band rates, plus the repetition artifact when discounted.</summary>
    private static CalculatorRow BuildBandedRow(
        CalculatorRowTemplate template,
        Dictionary<string, DdlWorkingStats> ddl,
        EffortEstimateConfig config,
        IEffortModel model)
    {
        // An unknown QuantityRule gives no display, no stats and empty bands, so the row prices
        // zero objects. A known rule whose type has no code units behaves the same way.
        var ddlDisplay = QuantityRuleToDisplay.GetValueOrDefault(template.QuantityRule);
        var stats = ddlDisplay is not null ? ddl.GetValueOrDefault(ddlDisplay) : null;
        var bands = stats?.Bands ?? BandCounts.Empty;
        // Assumed present for every template routed here as banded.
        var bandRates = template.BandRates!;

        // Component booleans decide pricing, never DDL wording.
        var isIncludedElsewhere = template.Comments.Contains(
            IncludedElsewhereMarker,
            StringComparison.OrdinalIgnoreCase);
        var isConversionComponent = template.Component.Trim()
            .Equals(CodeConversionComponent, StringComparison.OrdinalIgnoreCase);
        // All four conditions must hold. For example, a Procedure row under Code Conversion
        // Testing is priced plainly by band, with no discount and no repetition breakdown.
        var isRepetitionDiscounted = !isIncludedElsewhere
            && isConversionComponent
            && ddlDisplay is not null
            && RepetitionDiscountedTypes.Contains(ddlDisplay);
        // This is not gated on the included marker. An included package row still takes the
        // zero-hours branch, so its breakdown stays null and so do its EwiGroups.
        var isFullPriceBreakdown = isConversionComponent
            && ddlDisplay is not null
            && FullPriceBreakdownTypes.Contains(ddlDisplay);

        // Dynamic SQL override: objects with dynamic SQL bill at fixed unit hours each instead of
        // their complexity band and are left out of the EWI grouping.
        var isDynamicSql = isRepetitionDiscounted
            && EffortEstimateConfigLoader.DynamicSqlColumnRules.Contains(template.QuantityRule);
        // Both stay null on rows without the override, which leaves the dynamic-SQL columns blank.
        int? dynamicSqlCount = null;
        double? dynamicSqlUnitHours = null;

        double hours = 0;
        IReadOnlyList<RepetitionGroup>? breakdown = null;
        // An included row is still counted in Quantity and keeps its band counts, but adds no
        // hours.
        if (isIncludedElsewhere)
        {
            // Some types' budgets cover code work packaged elsewhere.
            hours = 0;
        }
        else if (isRepetitionDiscounted)
        {
            // An absent type gives an empty list, so grouping and pricing run on nothing.
            var priced = stats?.Objects ?? [];
            if (isDynamicSql)
            {
                // Example: 10 procedures, 3 with dynamic SQL findings, DynamicSqlUnitHours 4. The
                // other 7 are grouped and band-priced, and 3 × 4 = 12 hours are added. The bands
                // are recomputed from the 7, so BandCounts shows the priced mix while Quantity
                // still reports 10.
                priced = priced.Where(ddlObject => !DynamicSqlFindings.AnyIn(ddlObject.ReportedIssues)).ToList();
                dynamicSqlCount = (stats?.Objects.Count ?? 0) - priced.Count;
                dynamicSqlUnitHours = template.DynamicSqlUnitHours;
                bands = BandCounts.From(priced.Select(
                    ddlObject => ComplexityBandClassifier.Classify(ddlObject.Status, ddlObject.Issues)));
            }

            // Objects are grouped by their reported issues under the repetition parameters. The
            // model prices the groups with the band rates and the discount, returning both the
            // hours and the priced groups used for the breakdown.
            var groups = EwiRepetitionGrouper.Group(
                priced.Select(ddlObject => new PricedObject(ddlObject.Status, ddlObject.ReportedIssues)).ToList(),
                config.Repetition);
            var priceResult = model.PriceConversion(groups, bandRates, config.Repetition);
            // When the template has no dynamic-SQL unit hours, the removed objects add nothing,
            // although they were taken out of band pricing.
            hours = priceResult.Hours + ((dynamicSqlCount ?? 0) * (dynamicSqlUnitHours ?? 0));
            breakdown = priceResult.Groups;
        }
        else
        {
            // Undiscounted rows price the full band mix. For packages and mappings, the EWI
            // breakdown is computed separately and only displayed; it never changes these hours.
            hours = model.Price(bands, bandRates);
            if (isFullPriceBreakdown)
            {
                breakdown = PriceFullPriceBreakdown(stats?.Objects ?? [], bandRates, config.Repetition, model);
            }
        }

        // totalBands covers every counted object, dynamic-SQL ones included. It drives Quantity
        // and the manual-rewrite hours, whereas bands may be the reduced mix.
        var totalBands = stats?.Bands ?? BandCounts.Empty;
        // Repetition is filled only for discounted rows, where breakdown was always assigned from
        // the price result. EwiGroups is filled only for package and mapping rows.
        return new CalculatorRow
        {
            Key = template.Key,
            Bucket = ClassifyBucket(template.Component),
            DdlType = ddlDisplay,
            Component = template.Component,
            ObjectType = template.ObjectType,
            Quantity = totalBands.Total,
            BandCounts = bands,
            BandRates = bandRates,
            EstimatedHours = Round(hours, HoursPrecision),
            ManualRewriteHours = Round(isIncludedElsewhere ? 0 : model.PriceManualRewrite(totalBands, bandRates), HoursPrecision),
            AutomationPct = stats?.PctAuto,
            Comments = template.Comments,
            Repetition = isRepetitionDiscounted
                ? new RepetitionRow
                {
                    DiscountFactor = config.Repetition.DiscountFactor,
                    FirstFullPriceCount = config.Repetition.FirstFullPriceCount,
                    Groups = breakdown!,
                    NonRepetitiveCodes = SortedNonRepetitiveCodes(config.Repetition),
                }
                : null,
            EwiGroups = isFullPriceBreakdown ? breakdown : null,
            Pricing = "banded",
            DynamicSqlCount = dynamicSqlCount,
            DynamicSqlUnitHours = dynamicSqlUnitHours,
        };
    }

    /// <summary>
    /// Packages and mappings price at full per-band rates — no discount — and are broken down by
    /// their EWI groups.
    /// </summary>
    private static IReadOnlyList<RepetitionGroup> PriceFullPriceBreakdown(
        IReadOnlyList<DdlObject> objects,
        BandRates rates,
        RepetitionParameters parameters,
        IEffortModel model)
    {
        // Uses the same EWI grouping and parameters as the discounted types. Each group is then
        // flagged FullPrice, so the model prices it without the repetition discount.
        var groups = EwiRepetitionGrouper.Group(
            objects.Select(ddlObject => new PricedObject(ddlObject.Status, ddlObject.ReportedIssues)).ToList(),
            parameters);
        var fullPriceGroups = groups
            .Select(group => group with { FullPrice = true })
            .ToList();
        // Only the priced groups are kept; the row's hours come from model.Price over the band
        // mix, not from this result.
        return model.PriceConversion(fullPriceGroups, rates, parameters).Groups;
    }

    /// <summary>Flat-total row: a hard budget independent of count.</summary>
    private static CalculatorRow BuildFlatTotalRow(
        CalculatorRowTemplate template,
        Dictionary<string, DdlWorkingStats> ddl)
    {
        // The budget applies once per type. With FlatHours 40, zero counted objects give 0 hours,
        // while 1 or 500 objects give 40. A missing FlatHours prices at 0.
        var (ddlDisplay, stats, total) = CountedStats(template, ddl);
        var baseHours = template.FlatHours ?? 0;
        return new CalculatorRow
        {
            Key = template.Key,
            Bucket = ClassifyBucket(template.Component),
            DdlType = ddlDisplay,
            Component = template.Component,
            ObjectType = template.ObjectType,
            Quantity = total,
            FlatHours = baseHours,
            EstimatedHours = total > 0 ? Round(baseHours, HoursPrecision) : 0,
            AutomationPct = stats?.PctAuto,
            Comments = template.Comments,
            Pricing = "flat_total",
        };
    }

    /// <summary>
    /// Critical-split row: objects with critical-band EWIs price at the critical hours and the
    /// repetition model; non-critical objects are covered by the flat budget.
    /// </summary>
    private static CalculatorRow BuildCriticalSplitRow(
        CalculatorRowTemplate template,
        Dictionary<string, DdlWorkingStats> ddl,
        EffortEstimateConfig config,
        IEffortModel model)
    {
        var (ddlDisplay, stats, total) = CountedStats(template, ddl);
        var bandRates = template.BandRates!;
        var flatHours = template.FlatHours ?? 0;
        // All objects are grouped, then only critical-band groups are kept. Objects in other bands
        // get no per-object price here; only the flat part covers them.
        var criticalGroups = EwiRepetitionGrouper.Group(
                (stats?.Objects ?? []).Select(
                    ddlObject => new PricedObject(ddlObject.Status, ddlObject.ReportedIssues)).ToList(),
                config.Repetition)
            .Where(group => group.Band == ComplexityBand.Critical)
            .ToList();
        var priceResult = model.PriceConversion(criticalGroups, bandRates, config.Repetition);
        // Example: critical groups priced at 12 hours plus a flat budget of 20 give 32. With no
        // counted objects, the flat part is dropped and no groups remain to price.
        var hours = priceResult.Hours + (total > 0 ? flatHours : 0);
        return new CalculatorRow
        {
            Key = template.Key,
            Bucket = ClassifyBucket(template.Component),
            DdlType = ddlDisplay,
            Component = template.Component,
            ObjectType = template.ObjectType,
            Quantity = total,
            BandCounts = stats?.Bands ?? BandCounts.Empty,
            BandRates = bandRates,
            FlatHours = flatHours,
            EstimatedHours = Round(hours, HoursPrecision),
            AutomationPct = stats?.PctAuto,
            Comments = template.Comments,
            Repetition = new RepetitionRow
            {
                DiscountFactor = config.Repetition.DiscountFactor,
                FirstFullPriceCount = config.Repetition.FirstFullPriceCount,
                Groups = priceResult.Groups,
                NonRepetitiveCodes = SortedNonRepetitiveCodes(config.Repetition),
            },
            Pricing = "critical_split",
        };
    }

    /// <summary>Per-object row: total count × unit hours.</summary>
    private static CalculatorRow BuildPerObjectRow(
        CalculatorRowTemplate template,
        Dictionary<string, DdlWorkingStats> ddl)
    {
        var (ddlDisplay, stats, total) = CountedStats(template, ddl);
        // Example: 12 counted objects at 0.5 unit hours give 6. A missing UnitHours prices every
        // object at 0.
        var unitHours = template.UnitHours ?? 0;
        return new CalculatorRow
        {
            Key = template.Key,
            Bucket = ClassifyBucket(template.Component),
            DdlType = ddlDisplay,
            Component = template.Component,
            ObjectType = template.ObjectType,
            Quantity = total,
            UnitHours = unitHours,
            EstimatedHours = Round(total * unitHours, HoursPrecision),
            AutomationPct = stats?.PctAuto,
            Comments = template.Comments,
            Pricing = "per_object",
        };
    }

    /// <summary>
    /// Shared lookup for the flat, critical-split and per-object rows. Their Quantity is the type's
    /// band total, which covers non-pending objects only, and it is 0 when the rule or type is
    /// unknown.
    /// </summary>
    private static (string? ddlDisplay, DdlWorkingStats? stats, int total) CountedStats(
        CalculatorRowTemplate template,
        Dictionary<string, DdlWorkingStats> ddl)
    {
        var ddlDisplay = QuantityRuleToDisplay.GetValueOrDefault(template.QuantityRule);
        var stats = ddlDisplay is not null ? ddl.GetValueOrDefault(ddlDisplay) : null;
        return (ddlDisplay, stats, stats?.Bands.Total ?? 0);
    }

    /// <summary>The report's repetition artifact: the inputs the operator can tune.</summary>
    private static RepetitionParametersArtifact ToRepetitionArtifact(RepetitionParameters parameters) => new()
    {
        DiscountFactor = parameters.DiscountFactor,
        FirstFullPriceCount = parameters.FirstFullPriceCount,
        NonRepetitiveCodes = SortedNonRepetitiveCodes(parameters),
    };

    /// <summary>
    /// The ordinal sort gives the same order in the report artifact and in every repetition row,
    /// whatever order the configured set enumerates in.
    /// </summary>
    private static List<string> SortedNonRepetitiveCodes(RepetitionParameters parameters) =>
        parameters.NonRepetitiveCodes.OrderBy(code => code, StringComparer.Ordinal).ToList();

    /// <summary>Constant or flat-budget row: the template's hours, unless the row is left unestimated.</summary>
    private static CalculatorRow BuildConstantRow(CalculatorRowTemplate template)
    {
        // The two data-migration keys stay null rather than 0. They show no figure and add nothing
        // to any total, because the sums treat null as 0.
        var hours = UnestimatedRowKeys.Contains(template.Key) ? null : template.FlatHours;

        // Constant rows carry no DDL type, count, rates or automation share, so FreezeDdlSummary
        // never attributes their hours to a type.
        return new CalculatorRow
        {
            Key = template.Key,
            Bucket = ClassifyBucket(template.Component),
            Component = template.Component,
            ObjectType = template.ObjectType,
            Quantity = template.QuantityRule == ConstantQuantityRule
                ? ConstantQuantityLabel
                : FlatBudgetQuantityLabel,
            FlatHours = hours.HasValue ? Round(hours.Value, HoursPrecision) : null,
            EstimatedHours = hours.HasValue ? Round(hours.Value, HoursPrecision) : null,
            ManualRewriteHours = null,
            AutomationPct = null,
            Comments = template.Comments,
            Pricing = "flat",
        };
    }

    private static List<TopIssue> BuildTopDdlIssues(IReadOnlyList<IssueRecord>? issues)
    {
        if (issues is null)
        {
            return [];
        }

        // Occurrences are keyed by the trimmed code. The first issue seen for each code supplies
        // the name and severity shown for it.
        var occurrences = new Dictionary<string, int>(StringComparer.Ordinal);
        var distinct = new List<IssueRecord>();
        foreach (var issue in issues)
        {
            var code = issue.Code.Trim();
            // Blank codes cannot be grouped, so they are neither counted nor listed.
            if (code.Length == 0)
            {
                continue;
            }

            if (occurrences.TryAdd(code, 1))
            {
                distinct.Add(issue);
            }
            else
            {
                occurrences[code]++;
            }
        }

        // Two sorts happen here. First, the ten most frequent codes are chosen, with ties kept in
        // first-seen order because LINQ ordering is stable. That set is then reordered by the
        // IssueSeverity value, descending, and by occurrences. A frequent low-severity code can
        // therefore push out a rare critical one.
        return distinct
            .OrderByDescending(issue => occurrences[issue.Code.Trim()])
            .Take(TopIssuesLimit)
            .OrderByDescending(issue => SeverityBucket(issue.Severity))
            .ThenByDescending(issue => occurrences[issue.Code.Trim()])
            .Select(issue => new TopIssue
            {
                Code = issue.Code.Trim(),
                Name = issue.Name.Trim(),
                Severity = issue.Severity.Trim() is { Length: > 0 } severity ? severity : MissingSeverity,
                Occurrences = occurrences[issue.Code.Trim()],
            })
            .ToList();
    }

    private static EffortSummary SummarizeCalculator(
        List<CalculatorRow> rows,
        Dictionary<string, DdlWorkingStats> ddl,
        EffortEstimateConfig config)
    {
        // Counts the non-pending objects of every type. Pending units never reach the workload
        // size, the DDL object count or the automation share.
        var totalObjects = CountWorkloadObjects(ddl);
        var fixedBudgetItems = ComputeFixedBudgetItems(config);
        var conversionHours = SumHours(rows, ConversionBucket);
        var testingHours = SumHours(rows, TestingBucket);
        // The manual-rewrite baseline covers only conversion and testing rows, matching the code
        // hours it is compared with.
        var manualRewriteHours = Round(
            rows.Where(row => row.Bucket is ConversionBucket or TestingBucket)
                .Sum(row => row.ManualRewriteHours ?? 0),
            HoursPrecision);
        // Example: manual rewrite 100 hours, conversion 30, testing 10 give 60 hours saved and
        // AutomationSavingsPct 0.6. If the code hours exceed the baseline, the savings are clamped
        // to 0.
        var hoursSaved = Round(
            Math.Max(0, manualRewriteHours - (conversionHours + testingHours)),
            HoursPrecision);
        // Data Migration rows keep their own bucket but are added into the fixed-budget hours
        // together with the fixed_budget rows.
        var fixedBudgetHours = Round(
            rows.Where(row => row.Bucket is FixedBudgetBucket or DataMigrationBucket)
                .Sum(row => row.EstimatedHours ?? 0),
            HoursPrecision);
        // FullyConverted was set per type in BuildInventory; this sum becomes the numerator of
        // DdlAutoPct.
        var fullyConverted = ddl.Values.Sum(stats => stats.FullyConverted);
        // TotalEstimatedHours sums every row, including the other bucket, and counts rows with
        // null hours as 0.
        return new EffortSummary
        {
            TotalEstimatedHours = Round(rows.Sum(row => row.EstimatedHours ?? 0), HoursPrecision),
            CodeEstimatedHours = Round(conversionHours + testingHours, HoursPrecision),
            ConversionEstimatedHours = conversionHours,
            TestingEstimatedHours = testingHours,
            FixedBudgetHours = fixedBudgetHours,
            ManualRewriteHours = manualRewriteHours,
            HoursSavedByAutomation = hoursSaved,
            AutomationSavingsPct = manualRewriteHours > 0 ? Round(hoursSaved / manualRewriteHours, RatioPrecision) : 0,
            FixedBudgetItems = fixedBudgetItems,
            WorkloadSizeTier = ClassifyWorkloadSize(totalObjects, config),
            WorkloadObjectCount = totalObjects,
            WorkloadSmallMax = config.WorkloadSmallMax,
            WorkloadMediumMax = config.WorkloadMediumMax,
            DdlObjects = totalObjects,
            PendingCount = ddl.Values.Sum(stats => stats.Pending),
            DdlAutoPct = totalObjects > 0 ? Round((double)fullyConverted / totalObjects, RatioPrecision) : 0,
            Bands = SumBands(ddl),
            DdlSummary = FreezeDdlSummary(ddl, rows, config),
        };
    }

    /// <summary>
    /// Fixed-budget line items: data migration, data refresh and one item per phase budget, all
    /// left blank.
    /// </summary>
    private static OrderedDictionary<string, double?> ComputeFixedBudgetItems(EffortEstimateConfig config)
    {
        // Every value is left null; only the keys and their order are produced here.
        var items = new OrderedDictionary<string, double?>(StringComparer.Ordinal)
        {
            [DataMigrationItem] = null,
            [DataRefreshItem] = null,
        };

        foreach (var budget in config.PhaseBudgets)
        {
            // Keys take the form "Component — ObjectType". Two phase budgets with the same pair
            // overwrite each other, leaving one entry.
            items[$"{budget.Component} — {budget.ObjectType}"] = null;
        }

        return items;
    }

    /// <summary>
    /// Rollup bucket of a Calculator row from its Component — Calculator values come from data,
    /// so the comparison ignores case.
    /// </summary>
    private static string ClassifyBucket(string component)
    {
        // The component is trimmed once, and every comparison below ignores case.
        var normalized = component.Trim();
        if (normalized.Equals(CodeConversionComponent, StringComparison.OrdinalIgnoreCase))
        {
            return ConversionBucket;
        }

        if (normalized.Equals(CodeConversionTestingComponent, StringComparison.OrdinalIgnoreCase))
        {
            return TestingBucket;
        }

        if (normalized.Equals(DataMigrationComponent, StringComparison.OrdinalIgnoreCase))
        {
            return DataMigrationBucket;
        }

        // "Data Migration" also appears in FixedBudgetComponents, but the earlier check catches it
        // first, so it always lands in data_migration.
        if (FixedBudgetComponents.Contains(normalized))
        {
            return FixedBudgetBucket;
        }

        return OtherBucket;
    }

    /// <summary>
    /// Each bucket total is rounded on its own, so the code hours add two already-rounded figures.
    /// </summary>
    private static double SumHours(List<CalculatorRow> rows, string bucket) =>
        Round(rows.Where(row => string.Equals(row.Bucket, bucket, StringComparison.Ordinal))
            .Sum(row => row.EstimatedHours ?? 0), HoursPrecision);

    private static int CountWorkloadObjects(Dictionary<string, DdlWorkingStats> ddl) =>
        ddl.Values.Sum(stats => stats.Total);

    private static BandCounts SumBands(Dictionary<string, DdlWorkingStats> ddl) => new()
    {
        Critical = ddl.Values.Sum(stats => stats.Bands.Critical),
        High = ddl.Values.Sum(stats => stats.Bands.High),
        Medium = ddl.Values.Sum(stats => stats.Bands.Medium),
        Low = ddl.Values.Sum(stats => stats.Bands.Low),
        Redesign = ddl.Values.Sum(stats => stats.Bands.Redesign),
    };

    private static string ClassifyWorkloadSize(int totalObjects, EffortEstimateConfig config)
    {
        // Example with small max 50 and medium max 200: 50 is small, 51 and 200 are medium, and
        // 201 is large.
        if (totalObjects <= config.WorkloadSmallMax)
        {
            return SmallTier;
        }

        return totalObjects > config.WorkloadMediumMax ? LargeTier : MediumTier;
    }

    private static ConversionOutcome NormalizeStatus(string status)
    {
        // Only Pending is recognised before lower-casing; the other statuses are compared after
        // it.
        var normalized = status.Trim();
        if (normalized.Equals("Pending", StringComparison.OrdinalIgnoreCase))
        {
            return ConversionOutcome.Pending;
        }

        // Matching is exact after trimming and lower-casing, so "NotSupported" and "Not Supported"
        // both become Unsupported. Anything unrecognised, including an empty status, counts as
        // Partial.
        return normalized.ToLowerInvariant() switch
        {
            "success" => ConversionOutcome.Success,
            "notsupported" or "not supported" or "failure" => ConversionOutcome.Unsupported,
            _ => ConversionOutcome.Partial,
        };
    }

    /// <summary>
    /// Issue severity bucket: low, medium, high and critical map to their own bucket; anything else
    /// lands in NoneInfo.
    /// </summary>
    private static IssueSeverity SeverityBucket(string severity) => severity.Trim().ToLowerInvariant() switch
    {
        "low" => IssueSeverity.Low,
        "medium" => IssueSeverity.Medium,
        "high" => IssueSeverity.High,
        "critical" => IssueSeverity.Critical,
        _ => IssueSeverity.NoneInfo,
    };

    /// <summary>
    /// The caller has already upper-cased the category, so the lookup is exact. Categories not in
    /// the map get TitleCase instead.
    /// </summary>
    private static string DisplayNameFor(string category)
        => CategoryDisplay.TryGetValue(category, out var display) ? display : TitleCase(category);

    /// <summary>
    /// A letter is upper-cased only when it follows a non-letter or starts the string. For example,
    /// "USER DEFINED TYPE" becomes "User Defined Type" and "MACRO_V2" becomes "Macro_V2".
    /// </summary>
    private static string TitleCase(string value)
    {
        var chars = value.ToCharArray();
        var previousIsLetter = false;
        for (var i = 0; i < chars.Length; i++)
        {
            var ch = chars[i];
            if (char.IsLetter(ch))
            {
                chars[i] = previousIsLetter ? char.ToLowerInvariant(ch) : char.ToUpperInvariant(ch);
            }

            // Set from the original character; a digit or symbol counts as a break, just like a
            // space.
            previousIsLetter = char.IsLetter(ch);
        }

        return new string(chars);
    }

    /// <summary>
    /// Keys are upper-case because categories are upper-cased before lookup. The values must match
    /// the display constants for the Calculator rows to find their type.
    /// </summary>
    private static readonly Dictionary<string, string> CategoryDisplay = new(StringComparer.Ordinal)
    {
        ["TABLE"] = "Table",
        ["EXTERNAL TABLE"] = "External Table",
        ["VIEW"] = "View",
        ["MATERIALIZED VIEW"] = "Materialized View",
        ["PROCEDURE"] = "Procedure",
        ["FUNCTION"] = "Function",
        ["SSIS PACKAGE"] = SsisPackageDisplay,
        ["INFORMATICA MAPPING"] = InformaticaMappingDisplay,
        ["BTEQ SCRIPT"] = BteqScriptDisplay,
        ["INDEX"] = "Index",
        ["SYNONYM"] = SynonymDisplay,
        ["SCHEMA"] = "Schema",
        ["TYPE"] = "Type",
        ["DATABASE"] = "Database",
    };

    /// <summary>One code unit's complexity evidence: its terminal conversion status and reported issues.</summary>
    private sealed class DdlObject(ConversionOutcome status)
    {
        /// <summary>
        /// These counters feed the Issues snapshot used by the band classifier. Low and
        /// unrecognised severities share _lowOrInfo.
        /// </summary>
        private int _critical;
        private int _high;
        private int _medium;
        private int _lowOrInfo;
        /// <summary>
        /// Set once any reported code passes EwiSelector.IsEwiCode and never cleared afterwards.
        /// </summary>
        private bool _hasEwi;
        private readonly List<ReportedIssue> _reported = [];

        public ConversionOutcome Status { get; } = status;

        /// <summary>
        /// A Success object whose issues are all non-EWI codes still counts as fully converted; any
        /// EWI code, or any status other than Success, prevents it.
        /// </summary>
        public bool IsFullyConverted => Status == ConversionOutcome.Success && !_hasEwi;

        /// <summary>
        /// A new snapshot is built on each read, so later calls to Add do not change a copy already
        /// taken.
        /// </summary>
        public ObjectIssueCounts Issues => new()
        {
            Critical = _critical,
            High = _high,
            Medium = _medium,
            LowOrInfo = _lowOrInfo,
        };

        public IReadOnlyList<ReportedIssue> ReportedIssues => _reported;

        /// <summary>
        /// Each issue raises one severity counter and is kept with its code for EWI grouping, so
        /// duplicate issues count twice.
        /// </summary>
        public void Add(IssueSeverity severity, string code)
        {
            switch (severity)
            {
                case IssueSeverity.Critical:
                    _critical++;
                    break;
                case IssueSeverity.High:
                    _high++;
                    break;
                case IssueSeverity.Medium:
                    _medium++;
                    break;
                default:
                    _lowOrInfo++;
                    break;
            }

            // The flag is combined with OR, so one EWI code among many issues is enough to set it.
            _hasEwi |= EwiSelector.IsEwiCode(code);
            _reported.Add(new ReportedIssue(code, severity));
        }
    }

    /// <summary>
    /// Holds one display type's working counters. Total excludes Pending, and Success + Partial +
    /// Unsupported equals Total.
    /// </summary>
    private sealed class DdlWorkingStats
    {
        public int Total { get; set; }

        public int Success { get; set; }

        public int FullyConverted { get; set; }

        public int Partial { get; set; }

        public int Unsupported { get; set; }

        public int Pending { get; set; }

        public int LinesOfCode { get; set; }

        /// <summary>
        /// Type-level issue counters, taken only from issues of non-pending units in this type.
        /// </summary>
        public int IssuesNoneInfo { get; set; }

        public int IssuesLow { get; set; }

        public int IssuesMedium { get; set; }

        public int IssuesHigh { get; set; }

        public int IssuesCritical { get; set; }

        /// <summary>
        /// Set in BuildInventory together with Bands and FullyConverted, after all issues are
        /// merged.
        /// </summary>
        public double PctAuto { get; set; }

        public BandCounts Bands { get; set; } = BandCounts.Empty;

        /// <summary>Per-object evidence for the complexity bands and the repetition model (never Pending).</summary>
        public List<DdlObject> Objects { get; } = [];
    }

    private static OrderedDictionary<string, DdlTypeStats> FreezeDdlSummary(
        Dictionary<string, DdlWorkingStats> ddl,
        List<CalculatorRow> rows,
        EffortEstimateConfig config)
    {
        // Only conversion-bucket rows with a DDL type contribute, so testing rows are left out.
        // Several conversion rows for one type are summed, and a type without any such row gets
        // null hours rather than 0.
        var hoursByDdlType = rows
            .Where(row => row.Bucket == ConversionBucket && row.DdlType is not null)
            .GroupBy(row => row.DdlType!, StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.Sum(row => row.EstimatedHours ?? 0), StringComparer.Ordinal);

        var result = new OrderedDictionary<string, DdlTypeStats>(StringComparer.Ordinal);
        // Every inventory type gets an entry, including types with only pending units, and each
        // entry carries its own note.
        foreach (var (display, stats) in ddl)
        {
            var estimatedHours = hoursByDdlType.TryGetValue(display, out var hours)
                ? (double?)Round(hours, HoursPrecision)
                : null;
            result[display] = new DdlTypeStats
            {
                Total = stats.Total,
                PendingCount = stats.Pending,
                Success = stats.Success,
                EstimatedHours = estimatedHours,
                FullyConverted = stats.FullyConverted,
                Partial = stats.Partial,
                Unsupported = stats.Unsupported,
                LinesOfCode = stats.LinesOfCode,
                PctAuto = stats.PctAuto,
                Bands = stats.Bands,
                IssuesNoneInfo = stats.IssuesNoneInfo,
                IssuesLow = stats.IssuesLow,
                IssuesMedium = stats.IssuesMedium,
                IssuesHigh = stats.IssuesHigh,
                IssuesCritical = stats.IssuesCritical,
                Notes = NotesForDisplay(display, config),
            };
        }

        return result;
    }

    /// <summary>
    /// The DDL Summary "Notes" column comes from the Calculator row that drives the type's pricing.
    /// </summary>
    private static string NotesForDisplay(string display, EffortEstimateConfig config)
    {
        // Takes the first Code Conversion template whose rule maps to this display; any later
        // matches are ignored.
        var template = config.CalculatorRows.FirstOrDefault(template =>
            string.Equals(template.Component.Trim(), CodeConversionComponent, StringComparison.OrdinalIgnoreCase) &&
            QuantityRuleToDisplay.GetValueOrDefault(template.QuantityRule) == display);
        if (template is null)
        {
            // Types without such a template use DdlNotes, which currently covers Synonym, or fall
            // back to the flat-budget text.
            return DdlNotes.GetValueOrDefault(display, "Not priced per object; covered by a flat budget");
        }

        // The Pricing values are checked in the same order as in the row switch, so the note
        // describes the pricing that was applied.
        if (template.Pricing == "flat_total")
        {
            // Example: FlatHours 40 produces "40 hours for all objects of this type".
            return $"{Rate(template.FlatHours ?? 0)} hours for all objects of this type";
        }

        if (template.Pricing == "critical_split")
        {
            return "Critical: hours × objects, with EWI grouping. Non-critical: one budget for the type.";
        }

        if (template.Pricing == "per_object")
        {
            return $"{Rate(template.UnitHours ?? 0)} hours per object";
        }

        // A template with none of these Pricing values and no band rates gets the flat-budget
        // wording.
        if (template.BandRates is null)
        {
            return "Not priced per object; covered by a flat budget";
        }

        var rates = template.BandRates;
        var bands = $"{Rate(rates.Critical)}h critical, {Rate(rates.High)}h high, " +
                    $"{Rate(rates.Medium)}h medium, {Rate(rates.Low)}h low";
        // Only functions, procedures and BTEQ scripts mention the discount. Package and mapping
        // notes read as plain per-band pricing.
        if (!RepetitionDiscountedTypes.Contains(display))
        {
            return $"Per object by complexity: {bands}";
        }

        var parameters = config.Repetition;
        // Example: DiscountFactor 0.5 and FirstFullPriceCount 1 give "a repetition discount of 0.5
        // after the first 1 object of each EWI".
        var repetition = $"Per object by complexity, then a repetition discount of {Rate(parameters.DiscountFactor)} " +
                         $"after the first {parameters.FirstFullPriceCount} object of each EWI: {bands}";
        // The dynamic-SQL clause is added only when the template sets DynamicSqlUnitHours.
        if (template.DynamicSqlUnitHours is not { } unitHours)
        {
            return repetition;
        }

        return $"{repetition}; objects with dynamic SQL at {Rate(unitHours)}h each instead of their band";
    }

    /// <summary>Round-half-even to the calculator report's precision.</summary>
    private static double Round(double value, int digits) => Math.Round(value, digits, MidpointRounding.ToEven);

    /// <summary>Invariant decimal text for the notes.</summary>
    private static string Rate(double value) => value.ToString("G", CultureInfo.InvariantCulture);
}
