using Snowflake.Ds.DsBasicExpr.Parser;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Builds the canonical <see cref="DsxTransformerTransformation"/> from a <c>CTransformerStage</c> carrier.
/// Extracts the stage constructs — stage variables, the loop condition, the loop variables, the per-link
/// constraints, and the per-column derivations.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxTransformerStageConfigurator : BaseDataStageConfigurator,
    ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    private const string TransformerStageType = "CTransformerStage";

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
        => TransformerStageType.Equals(pipelineElement.Definition.Property("StageType"), StringComparison.OrdinalIgnoreCase);

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var transformation = new DsxTransformerTransformation();
        SetupDefaultProperties(source.Definition, transformation);

        // Records are indexed once here so partner pins can be resolved for every input link
        // below.
        var jobRecords = IndexJobRecords(context);

        // Every input pin is a DataStage link; `LinkType` (1 stream, 2 lookup) classifies it, and where no
        // pin declares a stream link type the pin ordering decides (one pin is the stream input; otherwise
        // the first pin is the stream input, the rest lookups).
        var inputLinks = BuildInputLinks(source.InputPins, jobRecords);
        transformation.InputLinks = inputLinks;
        // Only the stream link's columns become the stage's input columns; lookup link columns
        // stay on their own links. With no stream link, InputColumns stays empty.
        if (transformation.StreamInputLink is { } stream)
        {
            foreach (var column in stream.Columns)
            {
                transformation.InputColumns.Add(column);
                transformation.Columns.Add(column);
            }
        }

        // Output columns are appended to transformation.Columns after the stream input columns, so
        // Columns holds inputs first, then every output link's derivations in pin order.
        var outputLinks = BuildOutputLinks(source.OutputPins, transformation, context.CharacterSet);
        transformation.OutputLinks = outputLinks;

        // Stage variables are extracted unclassified and classified in a separate pass, because
        // classification needs every variable's declared position first.
        var (stageVariables, loopConditionExpression, loopVariables) = ExtractStageConstructs(source.Definition, context.CharacterSet);
        transformation.StageVariables = ClassifyStageVariables(stageVariables);
        transformation.LoopConditionExpression = loopConditionExpression;
        transformation.LoopVariables = loopVariables;
        // A missing MaxLoopIterations becomes an empty string rather than a number, so callers
        // must treat empty as "not set".
        transformation.MaxLoopIterations = source.Definition.Property("MaxLoopIterations") ?? string.Empty;

        return transformation;
    }

    /// <summary>
    /// Models every transformer input link. <c>LinkType</c> is the canonical classifier: <c>1</c> is a
    /// stream link, <c>2</c> a lookup link. When no pin declares a stream link type, the pin ordering
    /// decides — a single pin is the stream input, otherwise the first input pin is the stream input and
    /// every other is a lookup. The columns a pin carries are its own described schema, else the schema
    /// of its partner pin.
    /// </summary>
    private static IReadOnlyList<DsxTransformerInputLink> BuildInputLinks(IReadOnlyCollection<DsxRecord> inputPins,
        IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        var pins = inputPins.ToList();
        // One pin declaring LinkType 1 switches the whole stage to type-based classification; pins
        // without a type then become lookups rather than falling back to ordering.
        var hasTypedStream = pins.Any(pin => IsStreamLinkType(pin.Property("LinkType")));
        var result = new List<DsxTransformerInputLink>();
        for (var index = 0; index < pins.Count; index++)
        {
            var pin = pins[index];
            var linkType = pin.Property("LinkType") ?? string.Empty;
            var isStream = ResolveIsStream(hasTypedStream, pins.Count, index, linkType);
            var columns = DescribePinColumns(pin, jobRecords);
            result.Add(new DsxTransformerInputLink(
                pin.Property("Name") ?? string.Empty,
                linkType,
                columns,
                isStream,
                PartnerStageId(pin)));
        }
        return result;
    }

    /// <summary>
    /// Recognizes the constructs an output pin carries as subrecord columns — an output column carries a
    /// <c>SqlType</c>. Each becomes a typed <see cref="ColumnExpression"/> whose <c>Expression</c> is the
    /// column derivation: the expression projected into the output link.
    /// </summary>
    private static IReadOnlyList<DsxTransformerOutputLink> BuildOutputLinks(IReadOnlyCollection<DsxRecord> outputPins,
        DsxTransformerTransformation transformation, string? characterSet)
    {
        var result = new List<DsxTransformerOutputLink>();
        foreach (var pin in outputPins)
        {
            var columns = new List<ColumnExpression>();
            foreach (var column in pin.Content.OfType<DsxSubRecord>())
            {
                var sqlType = column.Property("SqlType");
                // Subrecords without SqlType are not output columns and are skipped, even if they
                // carry a Derivation.
                if (sqlType is null)
                {
                    continue;
                }
                // A nameless column still gets added, under the placeholder NO_NAME.
                var columnName = column.Property("Name") ?? "NO_NAME";
                var precision = ParseIntOrDefault(column.Property("Precision"));
                var scale = ParseIntOrDefault(column.Property("Scale"));
                // Nullable is true unless the property is exactly "0" after trimming, so a missing
                // or empty flag means nullable.
                var nullable = !"0".Equals(column.Property("Nullable")?.Trim(), StringComparison.Ordinal);
                // Output columns are never keys; this dataset column exists only to render the SQL
                // type.
                var grounding = new DsxDataSetColumn(columnName, sqlType.Trim(), precision, scale, nullable, IsPrimaryKey: false);
                var expression = column.Property("Derivation") ?? string.Empty;
                var projectedColumn = new ColumnExpression
                {
                    Name = columnName,
                    Expression = DsxUnicodeEscapeUtils.Decode(expression, characterSet),
                    DataType = DsxDataSetTypeRenderer.RenderType(grounding),
                    Precision = precision,
                    Scale = scale,
                };
                columns.Add(projectedColumn);
                transformation.Columns.Add(projectedColumn);
            }
            var constraint = DsxUnicodeEscapeUtils.Decode(pin.Property("Constraint") ?? string.Empty, characterSet);
            var isRejectOutput = IsFlagEnabled(pin.Property("Reject"));
            // A reject link with no constraint is the "everything else" output; a reject link with
            // a constraint is not marked as constraint driven.
            var isConstraintDrivenOutput = isRejectOutput && string.IsNullOrWhiteSpace(constraint);

            result.Add(new DsxTransformerOutputLink(
                pin.Property("Name") ?? string.Empty,
                constraint,
                isRejectOutput,
                isConstraintDrivenOutput,
                columns,
                IsFlagEnabled(pin.Property("ErrorPin")),
                pin.Property("RowLimit") ?? string.Empty));
        }
        return result;
    }

    /// <summary>
    /// Splits the stage's named subrecords into stage variables, the loop condition, and the loop
    /// variables (which follow it). Stage variables start as
    /// <see cref="DsxTransformerStageVariableKind.Unclassifiable"/> and are classified afterwards.
    /// </summary>
    private static (List<DsxTransformerStageVariable> StageVariables, string LoopConditionExpression, List<DsxTransformerLoopVariable> LoopVariables)
        ExtractStageConstructs(DsxRecord stage, string? characterSet)
    {
        var stageVariables = new List<DsxTransformerStageVariable>();
        var loopVariables = new List<DsxTransformerLoopVariable>();
        var loopConditionExpression = string.Empty;
        var inLoopDefinition = false;
        // Order matters: every named subrecord after $LoopCondition is read as a loop variable,
        // never a stage variable.
        foreach (var subrecord in stage.Content.OfType<DsxSubRecord>())
        {
            var name = subrecord.Property("Name");
            // Unnamed subrecords are skipped and cannot start the loop section.
            if (string.IsNullOrEmpty(name))
            {
                continue;
            }
            if (IsLoopConditionName(name))
            {
                inLoopDefinition = true;
                loopConditionExpression = DsxUnicodeEscapeUtils.Decode(subrecord.Property("Expression") ?? string.Empty, characterSet);
                continue;
            }
            var expression = subrecord.Property("Expression");
            var sqlType = subrecord.Property("SqlType");
            // A subrecord needs an Expression or a SqlType to count as a variable; an empty
            // expression with a type is still kept.
            if (expression is null && sqlType is null)
            {
                continue;
            }
            var decodedExpression = DsxUnicodeEscapeUtils.Decode(expression ?? string.Empty, characterSet);
            if (inLoopDefinition)
            {
                loopVariables.Add(new DsxTransformerLoopVariable(name, decodedExpression, sqlType ?? string.Empty));
            }
            else
            {
                stageVariables.Add(new DsxTransformerStageVariable(
                    name,
                    decodedExpression,
                    subrecord.Property("InitialValue") ?? string.Empty,
                    sqlType ?? string.Empty,
                    DsxTransformerStageVariableKind.Unclassifiable,
                    BaseDataStageConfigurator.BuildDescribedColumn(subrecord)));
            }
        }
        return (stageVariables, loopConditionExpression, loopVariables);
    }

    /// <summary>
    /// Classifies each stage variable by the identifiers its expression names: a reference to itself makes
    /// it an <see cref="DsxTransformerStageVariableKind.Accumulator"/>, a reference to a variable declared
    /// after it (which still holds the previous row's value) a <see cref="DsxTransformerStageVariableKind.Lagger"/>,
    /// an <c>@</c> variable leaves it Unclassifiable, and anything else is a
    /// <see cref="DsxTransformerStageVariableKind.CurrentRow"/> value.
    /// </summary>
    private static IReadOnlyList<DsxTransformerStageVariable> ClassifyStageVariables(
        IReadOnlyList<DsxTransformerStageVariable> stageVariables)
    {
        var classified = new List<DsxTransformerStageVariable>(stageVariables.Count);
        // On a duplicate name the first declaration wins, so later duplicates never count as
        // "future" references to it.
        var declaredIndexByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var index = 0; index < stageVariables.Count; index++)
        {
            declaredIndexByName.TryAdd(stageVariables[index].Name, index);
        }
        var parser = new DsBasicExprParser();
        for (var index = 0; index < stageVariables.Count; index++)
        {
            var variable = stageVariables[index];
            var kind = ClassifyStageVariable(variable, index, declaredIndexByName, parser);
            classified.Add(variable with
            {
                Kind = kind,
            });
        }
        return classified;
    }

    private static DsxTransformerStageVariableKind ClassifyStageVariable(DsxTransformerStageVariable variable,
        int index, IReadOnlyDictionary<string, int> declaredIndexByName, DsBasicExprParser parser)
    {
        var ast = DsBasicExpressionAst.TryParse(variable.Expression, parser);
        if (ast is null)
        {
            // An empty derivation is treated as a current-row value; an unparsable non-empty one
            // cannot be classified.
            return string.IsNullOrWhiteSpace(variable.Expression)
                ? DsxTransformerStageVariableKind.CurrentRow
                : DsxTransformerStageVariableKind.Unclassifiable;
        }
        var referencesItself = false;
        var referencesFutureVariable = false;
        foreach (var identifier in DsBasicExpressionAst.CollectIdentifierTexts(ast))
        {
            var unqualifiedName = UnqualifiedName(identifier);
            if (string.Equals(unqualifiedName, variable.Name, StringComparison.OrdinalIgnoreCase))
            {
                referencesItself = true;
            }
            else if (declaredIndexByName.TryGetValue(unqualifiedName, out var declaredIndex) && declaredIndex > index)
            {
                referencesFutureVariable = true;
            }
        }
        // Self-reference takes precedence, so a variable that reads itself and a later variable is
        // an accumulator.
        if (referencesItself)
        {
            return DsxTransformerStageVariableKind.Accumulator;
        }
        if (referencesFutureVariable)
        {
            return DsxTransformerStageVariableKind.Lagger;
        }
        return DsBasicExpressionAst.ContainsAtVariable(ast)
            ? DsxTransformerStageVariableKind.Unclassifiable
            : DsxTransformerStageVariableKind.CurrentRow;
    }

    /// <summary>
    /// A pin's schema is its own described columns when present; otherwise the schema of the
    /// pin it partners with.
    /// </summary>
    private static IReadOnlyList<Column> DescribePinColumns(DsxRecord pin, IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        var columnSource = BaseDataStageConfigurator.HasDescribedColumns(pin)
            ? pin
            : BaseDataStageConfigurator.ResolvePartnerPin(pin, jobRecords) ?? pin;
        var columns = new List<Column>();
        foreach (var column in columnSource.Content.OfType<DsxSubRecord>())
        {
            if (BaseDataStageConfigurator.BuildDescribedColumn(column) is { } described)
            {
                columns.Add(described);
            }
        }
        return columns;
    }

    private static int ParseIntOrDefault(string? value)
        => int.TryParse(value, out var parsed) ? parsed : 0;

    /// <summary>
    /// When any pin declares a stream <c>LinkType</c>, the link type classifies the pin directly.
    /// Otherwise the pin ordering classifies it — a single pin is the stream input, otherwise the
    /// first pin is the stream input and every other is a lookup.
    /// </summary>
    private static bool ResolveIsStream(bool hasTypedStream, int pinCount, int index, string linkType)
    {
        if (hasTypedStream)
        {
            return IsStreamLinkType(linkType);
        }
        // Without typed links only index 0 is the stream; the pinCount check adds nothing beyond
        // that.
        return pinCount == 1 || index == 0;
    }

    private static bool IsStreamLinkType(string? linkType)
        => "1".Equals(linkType?.Trim(), StringComparison.Ordinal);

    /// <summary>
    /// The loop condition is the subrecord named <c>$LoopCondition</c>.
    /// </summary>
    private static bool IsLoopConditionName(string name)
        => string.Equals(name, "$LoopCondition", StringComparison.OrdinalIgnoreCase);

    private static bool IsFlagEnabled(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }
        return "1".Equals(value.Trim(), StringComparison.Ordinal);
    }

    /// <summary>
    /// A link's partner is encoded as <c>{stage-id}|{pin-index}</c>.
    /// </summary>
    private static string PartnerStageId(DsxRecord pin)
    {
        var partner = pin.Property("Partner");
        if (string.IsNullOrEmpty(partner))
        {
            return string.Empty;
        }
        var pipe = partner.IndexOf('|');
        // With no pipe the whole value is the stage id, e.g. "V0S3|1" gives "V0S3" and "V0S3"
        // stays "V0S3".
        return pipe < 0 ? partner : partner[..pipe];
    }

    /// <summary>
    /// A stage variable's derivation may qualify a column reference with a source name
    /// (<c>InputPin.C_CODE</c>); the unqualified name is the reference.
    /// </summary>
    private static string UnqualifiedName(string identifier)
    {
        var lastDot = identifier.LastIndexOf('.');
        // A trailing dot keeps the identifier whole, e.g. "In.C_CODE" gives "C_CODE" but "In."
        // stays "In.".
        return lastDot < 0 || lastDot == identifier.Length - 1 ? identifier : identifier[(lastDot + 1)..];
    }
}
