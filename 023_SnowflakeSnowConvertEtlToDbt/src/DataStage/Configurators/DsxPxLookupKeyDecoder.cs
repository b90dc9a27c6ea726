using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Decodes the equality-key predicates a <c>PxLookup</c> reference link matches on, from
/// whichever of the shapes the stage actually carries them in.
/// </summary>
/// <remarks>
/// Keys are read from the key-flagged link columns of the stage's output pin, from the
/// key-flagged columns of a reference pin's partner record, or from the <c>-key</c> and
/// <c>-range</c> elements of a reference pin's <c>LookupOptions</c>. A key column that carries
/// no stream-side expression is matched to the same-named column of the stream link.
/// </remarks>
public static class DsxPxLookupKeyDecoder
{
    private const string LookupOptionsKeyFlag = "-key";

    private const string LookupOptionsRangeFlag = "-range";

    private const string LookupOptionsRangeConjunction = "AND";

    /// <summary>
    /// Decodes each reference key predicate from the key-flagged columns of the output pin: the
    /// reference link and column from the column's qualified source, the stream column from its
    /// <c>KeyExpression</c> property and its caselessness from <c>PKeyIsCaseless</c>.
    /// </summary>
    /// <returns>
    /// The key predicates grouped by reference link, in <c>KeyPosition</c> order within each
    /// link, or <see langword="null"/> when a key column cannot be decoded.
    /// </returns>
    public static Dictionary<string, IReadOnlyList<DsxLookupKeyPredicate>>? DecodeKeys(DsxRecord outputPin,
                                                                                       string streamLinkName,
                                                                                       IReadOnlySet<string> streamColumns)
    {
        // Key columns are gathered first and only then ordered, because sub-records may appear out
        // of KeyPosition order.
        var keyEntries = new List<(int Position, DsxSubRecord SubRecord)>();

        foreach (var subRecord in outputPin.Content.OfType<DsxSubRecord>())
        {
            // Only link columns that describe a SQL type can be key columns.
            if (subRecord.Property("SqlType") is null)
            {
                continue;
            }

            // A missing, non-numeric, zero or negative KeyPosition marks a column that is not a
            // key.
            if (int.TryParse(subRecord.Property("KeyPosition"), out var keyPosition)
                && keyPosition > 0)
            {
                keyEntries.Add((keyPosition, subRecord));
            }
        }

        var keysByLink = new Dictionary<string, List<DsxLookupKeyPredicate>>(StringComparer.OrdinalIgnoreCase);

        // OrderBy is stable, so two columns sharing a KeyPosition keep their record order.
        foreach (var (_, subRecord) in keyEntries.OrderBy(entry => entry.Position))
        {
            var sourceColumn = subRecord.Property("SourceColumn")
                               ?? subRecord.Property("ParsedDerivation")
                               ?? subRecord.Property("Derivation");

            if (BaseDataStageConfigurator.SplitQualifiedName(sourceColumn) is not (var referenceLinkName, var referenceColumn))
            {
                // An unqualified source column names no link, so the predicate could not
                // safely be attributed to a reference link.
                return null;
            }

            // The first non-null of these properties wins, even if it is blank; a blank value then
            // falls through to the same-name inference below.
            var streamText = subRecord.Property("KeyExpression")
                             ?? subRecord.Property("PKeySourceColumn")
                             ?? subRecord.Property("PKeyParsedDerivation");

            if (string.IsNullOrWhiteSpace(streamText))
            {
                if (string.Equals(referenceLinkName, streamLinkName, StringComparison.OrdinalIgnoreCase))
                {
                    // The column is defined by the stage's own stream link itself, which is
                    // copied through and names nothing to join on.
                    continue;
                }

                // This may yield null when the stream has no same-named column;
                // DecodeKeyPredicates then rejects it and the whole decode returns null.
                streamText = SameNamedStreamColumn(referenceColumn, streamLinkName, streamColumns);
            }

            // Only the exact value "1" makes the key caseless; anything else, including absence,
            // compares with case.
            var caseless = string.Equals(subRecord.Property("PKeyIsCaseless"),
                                        "1",
                                        StringComparison.Ordinal);

            var predicates = DecodeKeyPredicates(referenceColumn, streamText, caseless);

            if (predicates is null)
            {
                return null;
            }

            // Link names group in any case, so "Ref1" and "REF1" share one predicate list.
            if (!keysByLink.TryGetValue(referenceLinkName, out var linkKeys))
            {
                linkKeys = [];
                keysByLink[referenceLinkName] = linkKeys;
            }

            linkKeys.AddRange(predicates);
        }

        // An output pin with no key columns yields an empty dictionary, not null.
        return keysByLink.ToDictionary(entry => entry.Key,
                                       entry => (IReadOnlyList<DsxLookupKeyPredicate>)entry.Value,
                                       StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Decodes a reference link pin's equality-key predicates from the key-flagged columns of
    /// the pin's partner record.
    /// </summary>
    /// <remarks>
    /// Returns <see langword="null" /> when the pin names no partner, the partner record is
    /// absent from the job records, a key-flagged column has no name or no decodable
    /// expression, or no key column is found.
    /// </remarks>
    public static IReadOnlyList<DsxLookupKeyPredicate>? DecodeKeysFromReferenceLinkColumns(
        DsxRecord pin,
        IReadOnlyDictionary<string, DsxRecord> jobRecords,
        string streamLinkName,
        IReadOnlySet<string> streamColumns)
    {
        var partnerId = BaseDataStageConfigurator.PartnerPinIdOf(pin);
        // Without a partner pin id there is no record that could hold the reference columns.
        if (string.IsNullOrEmpty(partnerId))
        {
            return null;
        }

        var partner = BaseDataStageConfigurator.FindRecord(jobRecords, partnerId);
        if (partner is null)
        {
            return null;
        }

        var keyEntries = new List<(int Position, DsxSubRecord SubRecord)>();

        foreach (var subRecord in partner.Content.OfType<DsxSubRecord>())
        {
            if (subRecord.Property("SqlType") is null)
            {
                continue;
            }

            if (int.TryParse(subRecord.Property("KeyPosition"), out var keyPosition)
                && keyPosition > 0)
            {
                keyEntries.Add((keyPosition, subRecord));
            }
        }

        var predicates = new List<DsxLookupKeyPredicate>();

        foreach (var (_, subRecord) in keyEntries.OrderBy(entry => entry.Position))
        {
            // Here the column name is unqualified, because the partner record already belongs to
            // one reference link.
            var referenceColumn = subRecord.Property("Name");
            if (string.IsNullOrWhiteSpace(referenceColumn))
            {
                return null;
            }

            var streamText = subRecord.Property("KeyExpression")
                             ?? subRecord.Property("PKeySourceColumn")
                             ?? subRecord.Property("PKeyParsedDerivation");

            if (string.IsNullOrWhiteSpace(streamText))
            {
                streamText = SameNamedStreamColumn(referenceColumn!, streamLinkName, streamColumns);
            }

            var caseless = string.Equals(subRecord.Property("PKeyIsCaseless"),
                                        "1",
                                        StringComparison.Ordinal);

            var decoded = DecodeKeyPredicates(referenceColumn!, streamText, caseless);
            if (decoded is null)
            {
                return null;
            }

            predicates.AddRange(decoded);
        }

        // An empty result is reported as null so the caller can try another key source.
        return predicates.Count == 0 ? null : predicates;
    }

    /// <summary>
    /// Decodes a reference pin's equality predicates from its <c>LookupOptions</c> property,
    /// whose <c>-key</c> and <c>-range</c> elements name the columns of each predicate
    /// directly. Returns <see langword="null"/> when the pin carries no such property.
    /// </summary>
    /// <remarks>
    /// A range column is taken as the stream column when it is a stream column and not one of
    /// the pin's link-column names, and as the reference column in the opposite case.
    /// </remarks>
    public static IReadOnlyList<DsxLookupKeyPredicate>? DecodeKeysFromLookupOptions(
        DsxRecord pin,
        IReadOnlyDictionary<string, DsxRecord> jobRecords,
        string streamLinkName,
        IReadOnlySet<string> streamColumns)
    {
        var lookupOptions = DsxPxLookupStageDecoder.ExtractPinPropertyValue(pin, "LookupOptions");
        if (string.IsNullOrWhiteSpace(lookupOptions))
        {
            return null;
        }

        var pinColumns = DsxPxLookupStageDecoder.ReadLinkColumnNames(pin, jobRecords);
        var predicates = new List<DsxLookupKeyPredicate>();

        foreach (var keyColumn in ExtractLookupOptionsKeyColumns(lookupOptions))
        {
            // A -key column becomes an equality only when both sides have a column of that exact
            // name; otherwise it is dropped without failing the decode.
            if (pinColumns.Contains(keyColumn) && streamColumns.Contains(keyColumn))
            {
                predicates.Add(new DsxLookupKeyPredicate(keyColumn, "=", streamLinkName, keyColumn, Caseless: false));
            }
        }

        foreach (var rangeExpression in ExtractLookupOptionsRangeExpressions(lookupOptions))
        {
            // A range that cannot be decoded is skipped, so the result may hold fewer predicates
            // than the options name.
            var decoded = DecodeLookupOptionsRangeExpression(rangeExpression, streamLinkName, streamColumns, pinColumns);
            if (decoded is not null)
            {
                predicates.AddRange(decoded);
            }
        }

        // A LookupOptions text with no usable -key or -range yields an empty list, unlike the null
        // returned when the property is absent.
        return predicates;
    }

    /// <summary>
    /// Decodes the expression stored by an exported reference key column.
    /// </summary>
    public static IReadOnlyList<DsxLookupKeyPredicate>? DecodeKeyPredicates(string referenceColumn,
                                                                            string streamText,
                                                                            bool caseless)
    {
        if (string.IsNullOrWhiteSpace(streamText))
        {
            return null;
        }

        var stream = streamText.Trim();

        // The prefix test ignores case, but the closing parenthesis must be the last character
        // after trimming.
        if (!stream.StartsWith("Range(", StringComparison.OrdinalIgnoreCase))
        {
            // A plain equi-join: the stream column, qualified by its link name.
            return BaseDataStageConfigurator.SplitQualifiedName(stream) is (var streamLink, var sourceColumn)
                ? [new DsxLookupKeyPredicate(referenceColumn, "=", streamLink, sourceColumn, caseless)]
                : null;
        }

        if (!stream.EndsWith(")", StringComparison.Ordinal))
        {
            return null;
        }

        var openParenthesis = stream.IndexOf('(');
        // Splitting on every comma means a quoted argument that contains a comma breaks the
        // position count.
        var arguments = stream[(openParenthesis + 1)..^1]
            .Split(',')
            .Select(argument => argument.Trim().Trim('"'))
            .ToList();

        // Arguments past the fourth are ignored; only two column/operator pairs are read.
        if (arguments.Count < 4)
        {
            return null;
        }

        List<DsxLookupKeyPredicate> rangePredicates = [];

        // For example Range("S.lo", ">=", "S.hi", "<=") gives two predicates on the same reference
        // column: column >= S.lo and column <= S.hi.
        foreach (var (sourceColumn, comparison) in new[] { (arguments[0], arguments[1]), (arguments[2], arguments[3]) })
        {
            if (BaseDataStageConfigurator.SplitQualifiedName(sourceColumn) is not (var streamLink, var name)
                || !IsSupportedComparisonOperator(comparison))
            {
                return null;
            }

            rangePredicates.Add(new DsxLookupKeyPredicate(referenceColumn, comparison, streamLink, name, caseless));
        }

        return rangePredicates;
    }

    /// <summary>
    /// Infers a stream-side expression for a reference column that carries none.
    /// </summary>
    /// <remarks>
    /// The inferred expression is <c>{link}.{column}</c> for the stage's own stream link, and
    /// only when the stream link has a column of the same name.
    /// </remarks>
    public static string? SameNamedStreamColumn(string referenceColumn,
                                               string streamLinkName,
                                               IReadOnlySet<string> streamColumns)
    {
        // Matching relies on the comparer of streamColumns, so case sensitivity depends on how the
        // caller built that set.
        if (string.IsNullOrEmpty(streamLinkName) || !streamColumns.Contains(referenceColumn))
        {
            return null;
        }

        return streamLinkName + "." + referenceColumn;
    }

    /// <summary>
    /// Yields the column named after each <c>-key</c> flag of the whitespace-separated
    /// <c>LookupOptions</c> text.
    /// </summary>
    private static IEnumerable<string> ExtractLookupOptionsKeyColumns(string optionsText)
    {
        var tokens = optionsText.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);

        // The bound stops one short so that a trailing -key with no following column is ignored.
        for (var index = 0; index < tokens.Length - 1; index++)
        {
            if (string.Equals(tokens[index], LookupOptionsKeyFlag, StringComparison.Ordinal))
            {
                yield return tokens[index + 1];
            }
        }
    }

    private static IEnumerable<string> ExtractLookupOptionsRangeExpressions(string optionsText)
    {
        var searchFrom = 0;

        while (true)
        {
            // The search is a plain substring match, so "-range" inside a longer token is also
            // found.
            var flagIndex = optionsText.IndexOf(LookupOptionsRangeFlag, searchFrom, StringComparison.Ordinal);

            if (flagIndex < 0)
            {
                yield break;
            }

            var openQuote = optionsText.IndexOf('"', flagIndex + LookupOptionsRangeFlag.Length);
            var closeQuote = openQuote < 0 ? -1 : optionsText.IndexOf('"', openQuote + 1);

            // An unterminated quote ends the scan instead of taking the rest of the text.
            if (closeQuote < 0)
            {
                yield break;
            }

            yield return optionsText[(openQuote + 1)..closeQuote];

            // Resuming after the closing quote stops a "-range" inside the quoted expression from
            // being matched again.
            searchFrom = closeQuote + 1;
        }
    }

    private static IReadOnlyList<DsxLookupKeyPredicate>? DecodeLookupOptionsRangeExpression(string rangeExpression,
                                                                                           string streamLinkName,
                                                                                           IReadOnlySet<string> streamColumns,
                                                                                           IReadOnlySet<string> referenceColumns)
    {
        var tokens = rangeExpression.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);

        // `<A> <op> <B> AND <A> <op> <C>`: both comparisons share the range column.
        if (tokens.Length != 7
            || !string.Equals(tokens[0], tokens[4], StringComparison.Ordinal)
            || !string.Equals(tokens[3], LookupOptionsRangeConjunction, StringComparison.OrdinalIgnoreCase)
            || !IsSupportedComparisonOperator(tokens[1])
            || !IsSupportedComparisonOperator(tokens[5]))
        {
            return null;
        }

        var rangeColumn = tokens[0];
        var lowerComparison = tokens[1];
        var lowerBound = tokens[2];
        var upperComparison = tokens[5];
        var upperBound = tokens[6];

        // The range column must belong to exactly one side of the lookup.
        var rangeEndpointIsOwnColumn = streamColumns.Contains(rangeColumn);
        var rangeEndpointIsArrivingField = referenceColumns.Contains(rangeColumn);

        // A column that is on both sides, or on neither, is ambiguous and yields no predicate.
        if (rangeEndpointIsOwnColumn == rangeEndpointIsArrivingField)
        {
            return null;
        }

        if (rangeEndpointIsOwnColumn)
        {
            // The bounds must then be reference columns.
            if (!referenceColumns.Contains(lowerBound) || !referenceColumns.Contains(upperBound))
            {
                return null;
            }

            // The predicate puts the reference column on the left, so each operator flips: "d >=
            // from" becomes "from <= d".
            return
            [
                new DsxLookupKeyPredicate(lowerBound, InvertComparisonOperator(lowerComparison), streamLinkName, rangeColumn, Caseless: false),
                new DsxLookupKeyPredicate(upperBound, InvertComparisonOperator(upperComparison), streamLinkName, rangeColumn, Caseless: false)
            ];
        }

        if (!streamColumns.Contains(lowerBound) || !streamColumns.Contains(upperBound))
        {
            return null;
        }

        return
        [
            new DsxLookupKeyPredicate(rangeColumn, lowerComparison, streamLinkName, lowerBound, Caseless: false),
            new DsxLookupKeyPredicate(rangeColumn, upperComparison, streamLinkName, upperBound, Caseless: false)
        ];
    }

    /// <summary>
    /// Symmetric operators such as = and &lt;&gt; read the same with sides swapped and pass through
    /// unchanged.
    /// </summary>
    private static string InvertComparisonOperator(string operatorText) => operatorText switch
    {
        ">=" => "<=",
        "<=" => ">=",
        ">" => "<",
        "<" => ">",
        _ => operatorText
    };

    private static bool IsSupportedComparisonOperator(string operatorText) => operatorText switch
    {
        "<>"
        or "<="
        or "!="
        or ">="
        or "<"
        or "="
        or ">" => true,
        _ => false
    };
}
