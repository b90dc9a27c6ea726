using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.ValueExpressions;
using Snowflake.SnowConvert.Testbed.Contracts;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Value origins of embedded-SQL-derived columns: a lookup output port
/// through its generated SELECT list, and a SQL-command source port by
/// connected-port rank. Select items are read once per command text.
/// </summary>
public sealed class EtlEmbeddedSqlOrigins
{
    private readonly IEtlEmbeddedSqlParser? embeddedSql;
    private readonly Func<string, string> canonicalTable;
    private readonly SqlSymbolKeyFactory keyFactory;
    /// <summary>
    /// The cache is keyed by the exact command text; texts that differ only in whitespace or case
    /// are parsed separately.
    /// </summary>
    private readonly Dictionary<string, IReadOnlyList<EtlEmbeddedSelectItem>> selectItems = new(StringComparer.Ordinal);
    private readonly ValueNodeColumnRewriter rewriter = new();

    /// <summary>One reader per package over the package's embedded-SQL service.</summary>
    public EtlEmbeddedSqlOrigins(IEtlEmbeddedSqlParser? embeddedSql, Func<string, string>? canonicalTable = null, SqlSymbolKeyFactory? keyFactory = null)
    {
        this.embeddedSql = embeddedSql;
        this.canonicalTable = canonicalTable ?? (static table => table);
        this.keyFactory = keyFactory ?? SqlSymbolKeyFactory.Instance;
    }

    /// <summary>
    /// A lookup reference port's origin: the named port's output item
    /// in the generated SELECT, or the bare lookup column when the
    /// reference has no command. Never null.
    /// </summary>
    public EtlValueOrigin ReferencePort(IEtlMiningReference reference, IEtlMiningPort port)
    {
        // A reference with a command whose item cannot be found or resolved falls through to the
        // lookup-table column instead of returning null.
        var name = port.GetMiningPortName() ?? string.Empty;
        var query = reference?.GetMiningReferenceQuery();
        if (query is not null)
        {
            var found = FindByName(SelectItems(query), name);
            if (found is not null && Origin(found, name) is { } resolved) return Typed(resolved, port);
        }
        var table = reference?.GetMiningReferenceTable();
        // The table is trimmed before canonicalizing; a blank table gives an Unresolved origin
        // that still carries the port name.
        return string.IsNullOrWhiteSpace(table)
            ? Typed(new EtlValueOrigin(EtlValueOriginKind.Unresolved, null, name), port)
            : Typed(new EtlValueOrigin(EtlValueOriginKind.LookupColumn, canonicalTable(table!.Trim()), name), port);
    }

    /// <summary>
    /// A SQL-command source port's origin: selection by position against the
    /// ports, by name for extracted sources. Null when the command is absent
    /// or no item serves the port.
    /// </summary>
    public EtlValueOrigin? SqlSourcePort(
        IEtlMiningDefinition definition,
        IEtlMiningPort port,
        IReadOnlyList<string> connectedPorts)
    {
        if (SqlSourceItem(definition, port, connectedPorts) is not { } item) return null;
        var name = port.GetMiningPortName() ?? string.Empty;
        return Origin(item, name) is { } origin ? Typed(origin, port) : null;
    }

    /// <summary>
    /// The command's output item serving a SQL-command source port — selection
    /// by port ordinal or output name — unmapped. Null when the command is
    /// absent or no item serves the port.
    /// </summary>
    internal EtlEmbeddedSelectItem? SqlSourceItem(
        IEtlMiningDefinition definition,
        IEtlMiningPort port,
        IReadOnlyList<string> connectedPorts)
    {
        if (definition is not IEtlMiningSqlSource source) return null;
        if (source.GetMiningSourceQuery() is not { } sql || string.IsNullOrWhiteSpace(sql)) return null;
        var items = SelectItems(sql);
        if (items.Count == 0) return null;
        var name = port.GetMiningPortName() ?? string.Empty;
        // Name-extracted sources never match by position.
        if (source.GetMiningSqlBinding() == EtlMiningSqlBinding.NameExtracted)
            return FindByName(items, name);
        var ordinal = -1;
        // Positional match against the connected ports when their count
        // equals the select list, else against all the component's ports
        // when that count matches; otherwise by name.
        if (items.Count == connectedPorts.Count)
        {
            ordinal = IndexOfPort(connectedPorts, name);
        }
        else if (definition is IEtlMiningPortOwner portOwner
            && portOwner.GetMiningPorts() is { Count: var portCount } authoredPorts && items.Count == portCount)
        {
            ordinal = IndexOfPort(
                authoredPorts.Select(candidate => candidate.GetMiningPortName() ?? string.Empty).ToList(),
                name);
        }
        // A port missing from the positional list also falls back to matching by name.
        return ordinal >= 0 ? items[ordinal] : FindByName(items, name);
    }

    private static int IndexOfPort(IReadOnlyList<string> ports, string port)
    {
        for (var index = 0; index < ports.Count; index++)
            if (string.Equals(ports[index], port, StringComparison.OrdinalIgnoreCase)) return index;
        return -1;
    }

    private static EtlValueOrigin Typed(EtlValueOrigin origin, IEtlMiningPort port) => origin with
    {
        DataType = port.GetMiningDataType(),
        Precision = ParseInt(port.GetMiningPrecision()),
        Scale = ParseInt(port.GetMiningScale()),
    };

    private static int? ParseInt(string? value) => int.TryParse(value, out var parsed) ? parsed : null;

    // Memoized item reads per command text.
    private IReadOnlyList<EtlEmbeddedSelectItem> SelectItems(string sql)
    {
        if (!selectItems.TryGetValue(sql, out var items))
        {
            // The result is cached even when it is empty, so a command that fails to parse is not
            // parsed again.
            items = EtlEmbeddedSqlReader.SelectItemOriginsFromSqlCommand(sql, embeddedSql, keyFactory, false);
            selectItems[sql] = items;
        }
        return items;
    }

    private EtlEmbeddedSelectItem? FindByName(IReadOnlyList<EtlEmbeddedSelectItem> items, string port)
    {
        // Port and output names compare by their symbol keys; only a single
        // matching item counts.
        var key = keyFactory.CreateKey(port)?.Key;
        // A port name that yields no key never matches, and neither does an unnamed item.
        if (string.IsNullOrEmpty(key)) return null;
        var matches = items.Where(item => item.OutputName is { Length: > 0 } output
            && string.Equals(keyFactory.CreateKey(output)?.Key, key, StringComparison.Ordinal)).ToList();
        // Two items with the same output key are treated as ambiguous and give no match.
        return matches.Count == 1 ? matches[0] : null;
    }

    // A column-reference item resolves to its base column under the
    // canonical table name. An expression item is a computed origin whose
    // operands are source columns and whose value expression has each
    // matching column leaf re-prefixed with the canonical table name.
    private EtlValueOrigin? Origin(EtlEmbeddedSelectItem item, string port)
    {
        // A base column takes precedence even when the item is also an expression.
        if (item.BaseTable is not null && item.BaseColumn is not null)
            return new EtlValueOrigin(EtlValueOriginKind.SourceColumn, canonicalTable(item.BaseTable), item.BaseColumn);
        if (!item.IsExpression) return null;
        var operands = item.Operands ?? Array.Empty<(string Table, string Column)>();
        ValueNode? expression = null;
        if (item.ValueExpression is not null)
        {
            expression = rewriter.Rewrite(item.ValueExpression, leaf =>
            {
                // Rewrites emit raw canonical table + column strings.
                foreach (var (table, column) in operands)
                    if (string.Equals(leaf.Column, table + "." + column, StringComparison.OrdinalIgnoreCase))
                        return ValueNode.ColumnRef(canonicalTable(table) + "." + column, leaf.Text);
                return leaf;
            });
        }
        // Computed origins carry no table; InlineDepth 1 marks a single level of embedded SQL.
        return new EtlValueOrigin(EtlValueOriginKind.Computed, null, port)
        {
            Expression = item.Expression,
            Operands = operands
                .Select(operand => new EtlValueOrigin(EtlValueOriginKind.SourceColumn, canonicalTable(operand.Table), operand.Column))
                .ToList(),
            ValueExpression = expression,
            InlineDepth = 1,
        };
    }
}
