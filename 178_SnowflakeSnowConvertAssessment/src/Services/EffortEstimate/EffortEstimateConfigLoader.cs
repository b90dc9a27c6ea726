using System.Globalization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.VisualBasic.FileIO;
using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Loads the effort-estimation configuration for a source platform. Each supported platform ships its low-then-capped
/// base-estimates workbook as an embedded resource; the workbook is exported into a single CSV whose Section column
/// routes every row to the structure that owns it. <c>meta</c> rows carry the workload thresholds, <c>phase</c> rows
/// carry fixed phase budgets, <c>calculator</c> rows feed the automation-savings workbook, and <c>repetition</c> rows
/// carry the repetition-discount parameters. Adding a new source platform is therefore an additive change: embed its
/// CSV and register the dialect here.
/// </summary>
public static class EffortEstimateConfigLoader
{
    /// <summary>
    /// Compiled-in defaults, used when the <c>meta</c> section omits a value or its value does not parse. A bad value
    /// falls back here with a warning rather than aborting the load.
    /// </summary>
    private const int DefaultWorkloadSmallMax = 500;

    private const int DefaultWorkloadMediumMax = 1500;

    // Section = "calculator" Quantity Rule vocabulary. A rule that is neither ConstantQuantityRule nor one of
    // BandedQuantityRules still degrades to a flat quantity (with a warning).
    private const string ConstantQuantityRule = "constant";

    // Banded quantity rules that are referenced by name outside the banded rule set as well.
    internal const string FunctionQuantityRule = "ddl_function_count";
    internal const string ProcedureQuantityRule = "ddl_procedure_count";
    internal const string BteqScriptQuantityRule = "bteq_script_count";

    // Sidecar column on the calculator rows whose Quantity Rule is dynamic-SQL-aware: a per-row constant hours value
    // (not a banded tier value), omitted when empty.
    private const string DynamicSqlHoursColumn = "Hrs Dynamic SQL";

    // Quantity Rules whose calculator rows read the "Hrs Dynamic SQL" column.
    internal static readonly IReadOnlySet<string> DynamicSqlColumnRules = new HashSet<string>(StringComparer.Ordinal)
    {
        FunctionQuantityRule,
        ProcedureQuantityRule,
    };

    // EWI codes that are always treated as non-repetitive: every Dynamic SQL finding code plus a fixed set of extra
    // codes. They are unioned into the non-repetitive codes whatever the CSV declares.
    private static readonly string[] FullPriceEwiCodes =
    [
        .. DynamicSqlFindings.Codes,
        "SSC-EWI-0001",
        "SSC-EWI-0013",
        "SSC-EWI-0067",
        "SSC-EWI-0073",
        "SSC-EWI-OR0016",
        "SSC-EWI-OR0133",
    ];

    private static readonly HashSet<string> BandedQuantityRules = new(StringComparer.Ordinal)
    {
        "ddl_table_count",
        "ddl_view_count",
        "ddl_external_table_count",
        "ddl_materialized_view_count",
        "ddl_synonym_count",
        FunctionQuantityRule,
        ProcedureQuantityRule,
        "ssis_package_count",
        "informatica_mapping_count",
        BteqScriptQuantityRule,
    };

    // Per-band "Hrs X" column for each tier.
    private static readonly IReadOnlyDictionary<ComplexityBand, string> BandColumns = new Dictionary<ComplexityBand, string>
    {
        [ComplexityBand.Critical] = "Hrs Critical",
        [ComplexityBand.High] = "Hrs High",
        [ComplexityBand.Medium] = "Hrs Medium",
        [ComplexityBand.Low] = "Hrs Low",
        [ComplexityBand.Redesign] = "Hrs Redesign",
    };

    /// <summary>
    /// Convenience overload for callers with no logger; every warning the load raises is discarded.
    /// </summary>
    public static EffortEstimateConfig Load(SourceDialect dialect) => Load(dialect, NullLogger.Instance);

    /// <inheritdoc cref="Load(SourceDialect)"/>
    public static EffortEstimateConfig Load(SourceDialect dialect, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(logger);

        // Maps each supported dialect to the file-name suffix of its embedded workbook. Any other
        // dialect throws before the assembly is searched.
        var suffix = dialect switch
        {
            SourceDialect.SqlServer => "base_estimates_sqlserver.csv",
            SourceDialect.Redshift => "base_estimates_redshift.csv",
            SourceDialect.Teradata => "base_estimates_teradata.csv",
            SourceDialect.Oracle => "base_estimates_oracle.csv",
            _ => throw new ArgumentOutOfRangeException(
                nameof(dialect),
                dialect,
                "Effort estimation is not configured for this dialect."
            ),
        };

        var assembly = typeof(EffortEstimateConfigLoader).Assembly;
        // Matched by suffix rather than full name because manifest names carry the assembly's
        // namespace prefix. When several resources end with the suffix, the first one listed wins.
        var resourceName =
            assembly.GetManifestResourceNames().FirstOrDefault(name =>
                name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)
            )
            ?? throw new InvalidOperationException(
                $"Embedded effort-estimate resource '{suffix}' not found."
            );

        logger.LogDebug(
            "Loading effort-estimate configuration from embedded resource '{ResourceName}'.",
            resourceName
        );
        using var stream =
            assembly.GetManifestResourceStream(resourceName)
            ?? throw new InvalidOperationException(
                $"Unable to open embedded resource '{resourceName}'."
            );
        // Disposed before the outer stream in reverse declaration order. The parse completes
        // inside Load, so nothing reads the stream after it closes.
        using var reader = new StreamReader(stream);
        return Load(reader, logger);
    }

    /// <summary>
    /// Core parser, taking any TextReader so text can be supplied directly. It throws only when the
    /// header row is missing; bad cells, unknown sections and duplicate keys log a warning and the
    /// load continues.
    /// </summary>
    internal static EffortEstimateConfig Load(TextReader reader, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(reader);
        ArgumentNullException.ThrowIfNull(logger);

        // Start at the compiled-in defaults so a missing meta row leaves them in place. A meta
        // value that fails to parse falls back to the value held at that point, not necessarily
        // the default.
        var smallMax = DefaultWorkloadSmallMax;
        var mediumMax = DefaultWorkloadMediumMax;
        var phaseBudgets = new List<PhaseBudgetTemplate>();
        var calculatorRows = new List<CalculatorRowTemplate>();
        // The two repetition parameters are mutually independent: the workbook can carry either one without the other,
        // so they are tracked separately and resolved independently below.
        double? discountFactor = null;
        // Null means no row declared the value. ResolveRepetition uses this to tell an absent
        // value apart from one set explicitly to 1.
        int? firstFullPriceCount = null;
        var nonRepetitiveCodes = new HashSet<string>(StringComparer.Ordinal);

        // TextFieldParser honours quoted fields, including ones that span several lines.
        using var parser = new TextFieldParser(reader)
        {
            HasFieldsEnclosedInQuotes = true,
            TextFieldType = FieldType.Delimited,
            TrimWhiteSpace = true,
        };
        parser.SetDelimiters(",");

        var headers =
            parser.ReadFields()
            ?? throw new InvalidOperationException("Effort-estimate CSV is missing its header row.");
        // The embedded file may carry a UTF-8 byte-order mark, which StreamReader's default detectEncodingFromBom
        // strips before the parser sees the stream. Stripping it here as well is a harmless safety net for any caller
        // that hands the loader a TextReader over BOM-bearing text directly.
        headers[0] = headers[0].TrimStart('\uFEFF');

        while (!parser.EndOfData)
        {
            var fields = parser.ReadFields();
            // Defensive guard; a null from ReadFields is skipped rather than treated as the end of
            // data.
            if (fields is null)
            {
                continue;
            }

            // Columns are matched to the header by position; a short row pads the missing cells
            // with empty strings.
            var row = BuildRow(headers, fields);
            // The section name is matched case-insensitively. Keys are not: "Key" comparisons
            // below are ordinal.
            var section = Get(row, "Section").ToLowerInvariant();
            var key = Get(row, "Key");

            switch (section)
            {
                // A meta row with any other key matches no case and is dropped silently. Small and
                // Medium maxima are read from different columns of their own rows.
                case "meta" when key == "workload_small_max_objects":
                    smallMax = ParseInt(Get(row, "Small"), smallMax, logger);
                    break;
                case "meta" when key == "workload_medium_max_objects":
                    mediumMax = ParseInt(Get(row, "Medium"), mediumMax, logger);
                    break;
                // A bad or empty workload cell becomes 0 hours for that workload instead of
                // failing the row.
                case "phase":
                    phaseBudgets.Add(
                        new PhaseBudgetTemplate(
                            Key: key,
                            Component: Get(row, "Migration Component"),
                            ObjectType: Get(row, "Object Type"),
                            HoursByTier: new Dictionary<string, double>(StringComparer.Ordinal)
                            {
                                ["small"] = ParseDouble(Get(row, "Small"), 0, logger),
                                ["medium"] = ParseDouble(Get(row, "Medium"), 0, logger),
                                ["large"] = ParseDouble(Get(row, "Large"), 0, logger),
                            },
                            Comments: Get(row, "Comments")
                        )
                    );
                    break;
                case "calculator":
                    calculatorRows.Add(ReadCalculatorRow(row, key, logger));
                    break;
                case "repetition":
                    ReadRepetitionRow(row, key, ref discountFactor, ref firstFullPriceCount, nonRepetitiveCodes, logger);
                    break;
                    // Unknown sections are skipped rather than rejected so an in-flight workbook can grow a
                    // diagnostic section without breaking older readers.
            }
        }

        // Runs after every row has been read, so duplicates are detected across the whole file
        // whatever the row order.
        WarnOnDuplicateKeys(phaseBudgets, calculatorRows, logger);

        return new EffortEstimateConfig
        {
            WorkloadSmallMax = smallMax,
            WorkloadMediumMax = mediumMax,
            PhaseBudgets = phaseBudgets,
            CalculatorRows = calculatorRows,
            Repetition = ResolveRepetition(discountFactor, firstFullPriceCount, nonRepetitiveCodes, logger),
        };
    }

    // Folds one "repetition" row into the discount factor, the first-full-price count or the non-repetitive code set.
    // A value that fails to parse falls back to 1 with a warning rather than aborting the load.
    private static void ReadRepetitionRow(
        IReadOnlyDictionary<string, string> row,
        string key,
        ref double? discountFactor,
        ref int? firstFullPriceCount,
        HashSet<string> nonRepetitiveCodes,
        ILogger logger
    )
    {
        // A later row with the same key overwrites an earlier one: the last discount_factor or
        // first_full_price_count in the file wins.
        switch (key)
        {
            case "discount_factor":
                // Both scalar repetition values are read from the Small column. An empty cell
                // returns the default 1 but still marks the value as declared.
                discountFactor = ParseDouble(Get(row, "Small"), 1, logger);
                break;
            case "first_full_price_count":
                firstFullPriceCount = ParseInt(Get(row, "Small"), 1, logger);
                break;
            case "non_repetitive":
                var code = Get(row, "Object Type");
                // Blank codes are ignored. The set is ordinal, so codes differing only in case
                // stay distinct entries.
                if (code.Length > 0)
                {
                    nonRepetitiveCodes.Add(code);
                }

                break;
                // Unknown repetition keys are skipped, mirroring the unknown-Section skip above, so a later revision
                // can add a repetition knob without breaking this reader.
        }
    }

    // Resolves the repetition-discount parameters from whatever the "repetition" section did or did not declare, each
    // independently of the other, and warns about each value that falls back to a default.
    private static RepetitionParameters ResolveRepetition(
        double? discountFactor,
        int? firstFullPriceCount,
        HashSet<string> nonRepetitiveCodes,
        ILogger logger
    )
    {
        // The warning fires only when neither value was declared. A factor of 1 with one
        // full-price item leaves hours linear.
        if (discountFactor is null && firstFullPriceCount is null)
        {
            logger.LogWarning(
                "Base estimates CSV has no repetition parameters; conversion hours stay linear."
            );
        }

        var effectiveDiscountFactor = discountFactor ?? 1;
        // The factor must lie in (0, 1]. For example 0.5 is kept, while 0, -0.2 or 1.5 each fall
        // back to 1. A NaN fails both comparisons and is kept.
        if (effectiveDiscountFactor <= 0 || effectiveDiscountFactor > 1)
        {
            logger.LogWarning(
                "Base estimates CSV discount_factor '{DiscountFactor}' is outside (0, 1]; using 1.",
                discountFactor
            );
            effectiveDiscountFactor = 1;
        }

        var effectiveFirstFullPriceCount = firstFullPriceCount ?? 1;
        // Zero or a negative count falls back to 1.
        if (effectiveFirstFullPriceCount < 1)
        {
            logger.LogWarning(
                "Base estimates CSV first_full_price_count '{Count}' is below 1; using 1.",
                firstFullPriceCount
            );
            effectiveFirstFullPriceCount = 1;
        }

        // Unioned with FullPriceEwiCodes so those codes count as non-repetitive even when the CSV "repetition"
        // section is missing or its non_repetitive rows do not carry them.
        var effectiveNonRepetitiveCodes = new HashSet<string>(nonRepetitiveCodes, StringComparer.Ordinal);
        effectiveNonRepetitiveCodes.UnionWith(FullPriceEwiCodes);

        return new RepetitionParameters(
            DiscountFactor: effectiveDiscountFactor,
            FirstFullPriceCount: effectiveFirstFullPriceCount,
            NonRepetitiveCodes: effectiveNonRepetitiveCodes
        );
    }

    private static CalculatorRowTemplate ReadCalculatorRow(
        IReadOnlyDictionary<string, string> row,
        string key,
        ILogger logger
    )
    {
        var quantityRule = Get(row, "Quantity Rule").ToLowerInvariant();
        var label = Get(row, "Migration Component");
        var objectType = Get(row, "Object Type");
        var comments = Get(row, "Comments");

        // Rules are lower-cased before this lookup, so the CSV may use any casing. The returned
        // QuantityRule is the lower-cased form.
        if (BandedQuantityRules.Contains(quantityRule))
        {
            // The row's comments select how its hours are read:
            // - "critical split": the Hrs Critical column as the only band rate, plus the Small column as flat hours.
            // - "flat total": the Small column as flat hours, independent of the worklist size.
            // - "per object": the Small column as hours per object.
            // - otherwise: one rate per complexity band.
            if (comments.Contains("critical split", StringComparison.OrdinalIgnoreCase))
            {
                var splitHours = new BandRates
                {
                    Critical = ParseDouble(Get(row, "Hrs Critical"), 0, logger),
                    High = 0,
                    Medium = 0,
                    Low = 0,
                    Redesign = 0,
                };
                var splitFlatHours = ParseDouble(Get(row, "Small"), 0, logger);
                return new CalculatorRowTemplate(
                    Key: key,
                    Component: label,
                    ObjectType: objectType,
                    QuantityRule: quantityRule,
                    BandRates: splitHours,
                    FlatHours: splitFlatHours,
                    Comments: comments,
                    Pricing: "critical_split"
                );
            }

            if (comments.Contains("flat total", StringComparison.OrdinalIgnoreCase))
            {
                var flatTotalHours = ParseDouble(Get(row, "Small"), 0, logger);
                return new CalculatorRowTemplate(
                    Key: key,
                    Component: label,
                    ObjectType: objectType,
                    QuantityRule: quantityRule,
                    BandRates: null,
                    FlatHours: flatTotalHours,
                    Comments: comments,
                    Pricing: "flat_total"
                );
            }

            if (comments.Contains("per object", StringComparison.OrdinalIgnoreCase))
            {
                var perObjectHours = ParseDouble(Get(row, "Small"), 0, logger);
                return new CalculatorRowTemplate(
                    Key: key,
                    Component: label,
                    ObjectType: objectType,
                    QuantityRule: quantityRule,
                    BandRates: null,
                    FlatHours: null,
                    Comments: comments,
                    Pricing: "per_object",
                    UnitHours: perObjectHours
                );
            }

            var bandRates = ReadBandRates(row, key, logger);
            // Only the dynamic-SQL-aware rules read the "Hrs Dynamic SQL" column. Gating on the rule (rather than on
            // the column's presence) keeps the column from silently changing another rule's effort figure.
            double? dynamicSqlHours = DynamicSqlColumnRules.Contains(quantityRule)
                ? ParseOptionalDouble(Get(row, DynamicSqlHoursColumn), logger)
                : null;
            return new CalculatorRowTemplate(
                Key: key,
                Component: label,
                ObjectType: objectType,
                QuantityRule: quantityRule,
                BandRates: bandRates,
                FlatHours: null,
                Comments: comments,
                Pricing: "banded",
                DynamicSqlUnitHours: dynamicSqlHours
            );
        }

        // Falling through to here means the rule is not banded. Anything other than "constant",
        // including an empty rule, is still priced flat but first logs a warning.
        if (quantityRule != ConstantQuantityRule)
        {
            logger.LogWarning(
                "Base estimates CSV contains unrecognized Quantity Rule '{QuantityRule}'; row '{Key}' will be priced as a constant.",
                quantityRule,
                key
            );
        }

        // A constant rule emits a single flat quantity regardless of scope.
        var flatHours = ParseDouble(Get(row, "Small"), 0, logger);
        return new CalculatorRowTemplate(
            Key: key,
            Component: label,
            ObjectType: objectType,
            QuantityRule: quantityRule,
            BandRates: null,
            FlatHours: flatHours,
            Comments: comments,
            Pricing: "flat"
        );
    }

    private static BandRates ReadBandRates(
        IReadOnlyDictionary<string, string> row,
        string key,
        ILogger logger
    )
    {
        Dictionary<ComplexityBand, double> hoursByBand = new();
        // Every band reads its own column; a missing column or an empty cell gives 0 hours for
        // that band.
        foreach (var (band, column) in BandColumns)
        {
            hoursByBand[band] = ParseDouble(Get(row, column), 0, logger);
        }

        var bandRates = new BandRates
        {
            Critical = hoursByBand[ComplexityBand.Critical],
            High = hoursByBand[ComplexityBand.High],
            Medium = hoursByBand[ComplexityBand.Medium],
            Low = hoursByBand[ComplexityBand.Low],
            Redesign = hoursByBand[ComplexityBand.Redesign],
        };

        // Only a warning: the rates are still returned unchanged.
        if (bandRates.Redesign < bandRates.Critical)
        {
            logger.LogWarning(
                "Base estimates CSV row '{Key}' prices Redesign ({Redesign}h) below Critical ({Critical}h); reported automation savings for it will be understated.",
                key,
                bandRates.Redesign,
                bandRates.Critical
            );
        }

        return bandRates;
    }

    private static void WarnOnDuplicateKeys(
        List<PhaseBudgetTemplate> phaseBudgets,
        List<CalculatorRowTemplate> calculatorRows,
        ILogger logger
    )
    {
        // Phase budgets and calculator rows share one CSV, so a copy-paste error that reuses a key across the two
        // sections leaves a silent ambiguity in the output. Warn rather than throw: the configuration is still
        // returned, but the anomaly is logged instead of being dropped without a trace.
        List<string> duplicateKeys =
        [
            .. phaseBudgets
                .Select(phase => phase.Key)
                .Concat(calculatorRows.Select(row => row.Key))
                .GroupBy(key => key, StringComparer.Ordinal)
                .Where(group => group.Count() > 1)
                .Select(group => group.Key),
        ];

        if (duplicateKeys.Count > 0)
        {
            logger.LogWarning(
                "Base estimates CSV declares duplicate row keys {Keys}; per-row effort overrides for them will collide.",
                string.Join(", ", duplicateKeys)
            );
        }
    }

    private static Dictionary<string, string> BuildRow(string[] headers, string[] fields)
    {
        // Header lookup ignores case, so "section" and "Section" reach the same column. If two
        // headers differ only in case, the later one overwrites the earlier. Extra fields beyond
        // the header count are dropped.
        var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < headers.Length; i++)
        {
            row[headers[i]] = i < fields.Length ? fields[i] : string.Empty;
        }

        return row;
    }

    /// <summary>
    /// A missing column and an empty cell both read as an empty string.
    /// </summary>
    private static string Get(IReadOnlyDictionary<string, string> row, string key) =>
        row.TryGetValue(key, out var value) ? value.Trim() : string.Empty;

    /// <summary>
    /// The cast truncates toward zero, so 1500.9 becomes 1500 and -0.5 becomes 0. A value outside
    /// the int range has an undefined result under an unchecked cast.
    /// </summary>
    private static int ParseInt(string value, int defaultValue, ILogger logger) =>
        (int)ParseDouble(value, defaultValue, logger);

    private static double ParseDouble(string value, double defaultValue, ILogger logger)
    {
        // An empty cell returns the default without logging a warning; only non-empty text that
        // fails to parse logs one.
        if (string.IsNullOrWhiteSpace(value))
        {
            return defaultValue;
        }

        if (
            double.TryParse(
                value,
                NumberStyles.Float,
                CultureInfo.InvariantCulture,
                out var parsed
            )
        )
        {
            return parsed;
        }

        logger.LogWarning(
            "Base estimates CSV could not parse numeric value '{Value}'; using default {DefaultValue}.",
            value,
            defaultValue
        );
        return defaultValue;
    }

    // Like ParseDouble, but returns null for an empty cell and, with a warning, for a cell that does not parse.
    private static double? ParseOptionalDouble(string value, ILogger logger)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        if (
            double.TryParse(
                value,
                NumberStyles.Float,
                CultureInfo.InvariantCulture,
                out var parsed
            )
        )
        {
            return parsed;
        }

        logger.LogWarning(
            "Base estimates CSV could not parse optional numeric value '{Value}'; leaving it unset.",
            value
        );
        return null;
    }
}
