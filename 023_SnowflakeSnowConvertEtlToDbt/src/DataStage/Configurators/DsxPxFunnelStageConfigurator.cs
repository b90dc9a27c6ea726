using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators {
/// <summary>
/// Translates a DataStage <c>PxFunnel</c> stage (funnel mapping) into a
/// <see cref="DsxFunnelTransformation"/>.
/// Each input pin becomes a <see cref="DsxFunnelArm"/>; the output schema's columns
/// share the same position, so each column's per-arm expression is derived the same
/// way for every arm — from the output pin's <c>SourceColumn</c> snapshot
/// (e.g. <c>"ARM.NAME"</c>), trusting the DataStage exporter to name the dominant
/// source, and defaulting to the column's own name only when the snapshot is absent.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxFunnelStageConfigurator : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext> {
    private const string PxFunnelStageType = "PxFunnel";
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;
    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context) {
        // The stage type is compared ignoring case, so "pxfunnel" also matches.
        if (!PxFunnelStageType.Equals(pipelineElement.Definition.Property("StageType"), System.StringComparison.OrdinalIgnoreCase)) {
            return false;
        }
        if (!pipelineElement.InputPins.Any()) {
            return false;
        }
        if (!pipelineElement.OutputPins.Any()) {
            return false;
        }
        // A stage needs at least one input pin, and at least one output pin that has a typed,
        // named column.
        return pipelineElement.OutputPins.Any(HasOutputColumns);
    }
    public Models.Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context) {
        var transformation = new DsxFunnelTransformation();
        SetupDefaultProperties(source.Definition, transformation);
        transformation.Operator = ExtractOperator(source.Definition);
        // one arm per input pin, in pin declaration order (determines arm order for
        // both the source list and each output column's expression map)
        var arms = new System.Collections.Generic.List<DsxFunnelArm>();
        foreach (var pin in source.InputPins) {
            arms.Add(new DsxFunnelArm(pin.Property("Name") ?? string.Empty));
        }
        transformation.Arms = arms;
        // Input pins without a Name all become "", so they share a single key in each column's
        // expression map.
        var livePinNames = arms.Select(arm => arm.PinName).ToList();
        // the output schema's columns share position; derive each column's per-arm
        // expression from the columns of the FIRST output pin that has typed, named columns
        var outputPin = source.OutputPins.FirstOrDefault(HasOutputColumns) ?? source.OutputPins.First();
        var outputColumns = new System.Collections.Generic.List<DsxFunnelOutputColumn>();
        foreach (var record in outputPin.Content.OfType<DsxSubRecord>()) {
            // Only subrecords with a SqlType and a non-empty Name count as columns, so the
            // "NO_NAME" fallback below never applies.
            if (!IsOutputColumn(record)) {
                continue;
            }
            var name = record.Property("Name") ?? "NO_NAME";
            var sourceColumn = record.Property("SourceColumn");
            var armExpressions = ParseSourceByPin(sourceColumn, livePinNames, name);
            outputColumns.Add(new DsxFunnelOutputColumn(name, armExpressions));
            // also record as plain model Column so currentState/columns.sql render
            transformation.OutputColumns.Add(new Column { Name = name });
        }
        transformation.FunnelOutputColumns = outputColumns;
        return transformation;
    }
    private static bool HasOutputColumns(DsxRecord pin) {
        return pin.Content.OfType<DsxSubRecord>().Any(IsOutputColumn);
    }
    private static bool IsOutputColumn(DsxSubRecord rec) {
        return rec.Property("SqlType") != null && !string.IsNullOrEmpty(rec.Property("Name"));
    }
    /// <summary>
    /// The first subrecord named "operator" (ignoring case) supplies the value. When there is none,
    /// or it has no Value, the result is "".
    /// </summary>
    private static string ExtractOperator(DsxRecord source) {
        foreach (var sr in source.Content.OfType<DsxSubRecord>()) {
            if (string.Equals(sr.Property("Name"), "operator", System.StringComparison.OrdinalIgnoreCase)) {
                return sr.Property("Value") ?? string.Empty;
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Parses an output column's <c>SourceColumn</c> snapshot
    /// (e.g. <c>"LIVE_RL_CUST_NAME_ARM.RELATED_LEGACY_CUSTOMER_NAME"</c>, or several joined
    /// by <c>';'</c> when DataStage's exporter elected a mixed source set) and maps each
    /// listed pin name to its source column name. Falls back to <paramref name="outputName"/>
    /// for any live pin not mentioned in the snapshot (the dominant case: every arm's column
    /// has the same name as the output column).
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, string> ParseSourceByPin(string? sourceColumn, System.Collections.Generic.IReadOnlyCollection<string> livePinNames, string outputName) {
        // Both the set and the map compare pin names ordinally, so "arm" and "ARM" count as
        // different pins.
        var livePinSet = new System.Collections.Generic.HashSet<string>(livePinNames, System.StringComparer.Ordinal);
        var byPin = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.Ordinal);
        if (!string.IsNullOrEmpty(sourceColumn)) {
            // multi-source snapshots are ';'-joined (e.g.
            // "CUSTOMER.CUSTOMER_LIST;FAX_LIST.NEW_NAME")
            var parts = sourceColumn.Split(';');
            foreach (var part in parts) {
                var trimmed = part.Trim();
                int dot = trimmed.IndexOf('.');
                // dot > 0 skips a part with an empty pin name; dot < Length - 1 skips one with an
                // empty column name. Only the first '.' splits, so "ARM.A.B" maps pin "ARM" to
                // column "A.B".
                if (dot > 0 && dot < trimmed.Length - 1) {
                    var pin = trimmed.Substring(0, dot);
                    // Pins not among the live input pins are dropped, and when a pin is listed
                    // twice the first entry wins, e.g. "A.X;A.Y" maps A to X.
                    if (livePinSet.Contains(pin) && !byPin.ContainsKey(pin)) {
                        byPin[pin] = trimmed.Substring(dot + 1);
                    }
                }
            }
        }
        // any live pin not mentioned in the snapshot: default to the output column's own
        // name (the dominant case: every arm has a column with the same name)
        foreach (var pin in livePinNames) {
            if (!byPin.ContainsKey(pin)) {
                byPin[pin] = outputName;
            }
        }
        return byPin;
    }
}
}
