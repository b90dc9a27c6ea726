using System;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Shapes the value drawn for a column so it can be read into a CLR field of the given type.
/// </summary>
internal sealed class ClrFieldDraw(ClrFieldType type)
{
    private const int NumberPrecision = 8;
    private const int NumberScale = 2;

    /// <summary>
    /// Whether the field could not be drawn as its own type, and why - null when it can.
    /// </summary>
    public string ConflictWith(ColumnState column)
    {
        if (type is null)
        {
            return null;
        }

        var values = column.EffectiveEnum;
        if (values is { Count: > 0 })
        {
            var missing = values.FirstOrDefault(member => !type.Accepts(member));
            if (missing != null)
            {
                return $"its column's own values include '{missing}'";
            }
        }

        var kind = ColumnDemandBuilder.Classify(column);
        if (kind == ValueKind.String)
        {
            // A string column narrower than the field's shortest text form cannot hold a valid
            // value.
            if (column.Precision is { } characters && characters < type.NarrowestText)
            {
                return $"its column holds {characters} character(s), and a {Describe()} needs {type.NarrowestText}";
            }

            return column.StringLayout == null && column.PartitionPeriod == null
                ? null
                : "its column's values are composed by a layout or a partition";
        }

        var narrow = type.Category switch
        {
            ClrFieldCategory.DateTime => kind is ValueKind.Date or ValueKind.DateTime,
            ClrFieldCategory.Integer => kind is ValueKind.Integer || (kind == ValueKind.Number && column.Precision != null && (column.Scale ?? 0) == 0),
            ClrFieldCategory.Number => kind is ValueKind.Integer or ValueKind.Number,
            _ => kind == ValueKind.Boolean
        };

        return narrow ? null : $"its column holds {kind} values, none of which is a {Describe()}";
    }

    /// <summary>
    /// The demand as the consumer's type requires it - unchanged when nothing needs narrowing or widening.
    /// </summary>
    public ValueDemand Shape(ValueDemand demand, ValueKind kind)
    {
        if (type is null || demand.EnumDomain is { Count: > 0 })
        {
            return demand;
        }

        if (kind != ValueKind.String)
        {
            if (type.Category != ClrFieldCategory.Integer)
            {
                return demand;
            }

            if (kind == ValueKind.Integer)
            {
                return demand with
                {
                    RangeTypeLow = Math.Max(demand.RangeTypeLow ?? long.MinValue, type.Low),
                    RangeTypeHigh = Math.Min(demand.RangeTypeHigh ?? long.MaxValue, type.High)
                };
            }

            if (kind == ValueKind.Number && (demand.Scale ?? 0) == 0)
            {
                // A whole number inside the field's range, narrowed to what a numeric of the column's own
                // width can hold.
                return demand with
                {
                    Kind = ValueKind.Integer,
                    RangeTypeLow = Math.Max(-WidestFor(demand.Precision), type.Low),
                    RangeTypeHigh = Math.Min(WidestFor(demand.Precision), type.High)
                };
            }

            return demand;
        }

        var width = demand.MaxLength;
        // A null width compares false, so an undeclared width still goes through widening.
        if (width < type.NarrowestText)
        {
            return demand;
        }

        // Everything the generic draw would have produced for the string is dropped before the field's
        // own shape is applied.
        var widened = demand with
        {
            SemanticHint = null,
            MaxLength = null,
            StringLayout = null,
            IsNumericPartitionKey = false,
            Precision = null,
            Scale = null,
            RangeTypeLow = null,
            RangeTypeHigh = null
        };

        return type.Category switch
        {
            ClrFieldCategory.DateTime => widened with { Kind = width is null or >= 19 ? ValueKind.DateTime : ValueKind.Date },

            ClrFieldCategory.Integer => widened with
            {
                Kind = ValueKind.Integer,
                RangeTypeLow = Math.Max(type.Low, LowestForText(width)),
                RangeTypeHigh = Math.Min(type.High, WidestFor(width))
            },

            ClrFieldCategory.Number when width is null or >= 10 => widened with
            {
                Kind = ValueKind.Number,
                Precision = NumberPrecision,
                Scale = NumberScale
            },
            ClrFieldCategory.Number when width is > 4 => widened with
            {
                Kind = ValueKind.Number,
                Precision = width - 2,
                Scale = NumberScale
            },
            ClrFieldCategory.Number when width is > 1 => widened with
            {
                Kind = ValueKind.Number,
                Precision = width - 1,
                Scale = 0
            },
            ClrFieldCategory.Number => widened with
            {
                Kind = ValueKind.Integer,
                RangeTypeLow = 0,
                RangeTypeHigh = 9
            },

            _ => widened with { Kind = ValueKind.Boolean }
        };
    }

    /// <summary>
    /// Above 18 digits 10^width overflows a long, so the range stays open.
    /// </summary>
    private static long WidestFor(int? width) => width is > 0 and <= 18
        ? (long)Math.Pow(10, width.Value) - 1
        : long.MaxValue;

    /// <summary>
    /// The lowest whole number a text field of the given width may hold: -WidestFor(width - 1), leaving one
    /// character for the sign, and open-ended at 20 or more.
    /// </summary>
    private static long LowestForText(int? width) => width is >= 20 or null
        ? long.MinValue
        : width is > 1 ? -WidestFor(width - 1) : 0;

    private string Describe() => type.Category switch
    {
        ClrFieldCategory.DateTime => "date",
        ClrFieldCategory.Integer => "whole number",
        ClrFieldCategory.Number => "number",
        _ => "boolean"
    };
}
