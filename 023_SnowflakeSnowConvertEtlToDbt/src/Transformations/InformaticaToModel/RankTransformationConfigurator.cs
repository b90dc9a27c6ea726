using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// This configurator is used to configure a Rank transformation.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class RankTransformationConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// The expression type for the rank port (port that determines ranking).
    /// </summary>
    private const string RankPortExpressionType = "RANKPORT";

    /// <summary>
    /// The expression type for the rank index port.
    /// </summary>
    private const string RankIndexExpressionType = "RANKINDEX";

    /// <summary>
    /// The table attribute for the top/bottom rank.
    /// </summary>
    private const string TopBottomAttribute = "Top/Bottom";

    /// <summary>
    /// The table attribute for the number of ranks.
    /// </summary>
    private const string NumberOfRanksAttribute = "Number of Ranks";

    /// <summary>
    /// The value for top rank.
    /// </summary>
    private const string TopValue = "TOP";

    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    [ImportingConstructor]
    public RankTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }

    /// <summary>
    /// The kind of configurator.
    /// </summary>
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Checks if the instance is a Rank.
    /// </summary>
    /// <param name="instance">The Informatica instance element.</param>
    /// <param name="context">The projection context.</param>
    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context) => instance.TransformationType.Value?.Value.AsString() == "Rank";

    /// <inheritdoc/>
    public Models.Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        var transformation = new RankTransformation();
        SetupDefaultProperties(instance, transformation, context);

        if (!powrmartLookupServiceFactory.Create(context).TryGetTransformationDefinition(instance, out var transformationDef, out var declarationName))
        {
            throw new NotSupportedException("Definition not found for Rank transformation");
        }

        transformation.DeclarationName = declarationName;

        ExtractTableAttributes(transformationDef, transformation);

        ProcessTransformFields(transformationDef, transformation);

        return transformation;
    }

    /// <summary>
    /// Extracts table attributes (Top/Bottom, Number of Ranks) from the Rank transformation.
    /// </summary>
    private void ExtractTableAttributes(InfPcTransformation transformationDef, RankTransformation transformation)
    {
        var topBottom = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, TopBottomAttribute);
        // Any value other than TOP, including a missing attribute, makes this a bottom ranking.
        transformation.IsTop = string.Equals(topBottom, TopValue, StringComparison.OrdinalIgnoreCase);

        var numberOfRanksStr = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, NumberOfRanksAttribute);
        // If the attribute is missing or not an integer, NumberOfRanks keeps its default value.
        if (int.TryParse(numberOfRanksStr, out var numberOfRanks))
        {
            transformation.NumberOfRanks = numberOfRanks;
        }
    }

    /// <summary>
    /// Processes all transform fields to identify rank port, index port, group by columns, and input columns.
    /// </summary>
    private void ProcessTransformFields(InfPcTransformation transformationDef, RankTransformation transformation)
    {
        // The two flags give an explicit RANKINDEX port priority over an inferred one. An inferred
        // port can be overwritten by the first explicit RANKINDEX that comes after it, but once an
        // explicit port is found, nothing replaces it.
        var rankIndexFound = false;
        var isRankIndexInheritedFromLastTopAttribute = false;

        foreach (var field in transformationDef.TransformFields)
        {
            var column = CreateColumn(field);
            var expressionType = field.ExpressionType.Value?.Value.AsString();
            var isLocalField = IsLocalField(field);

            // The rank port is never also a group-by column. If several fields carry RANKPORT, the
            // last one wins.
            if (expressionType == RankPortExpressionType)
            {
                transformation.RankPortName = column.Name;
            }
            else if (IsGroupByField(field))
            {
                transformation.GroupByColumns.Add(column);
            }

            // This check is separate from the rank-port/group-by check above, so a single field
            // can both carry a role and be the rank index.
            if (expressionType == RankIndexExpressionType)
            {
                if (!rankIndexFound)
                {
                    transformation.RankIndexColumnName = column.Name;
                    rankIndexFound = true;
                }
            }
            else if (!rankIndexFound && !isRankIndexInheritedFromLastTopAttribute && IsRankIndexField(field, isLocalField))
            {
                transformation.RankIndexColumnName = column.Name;
                isRankIndexInheritedFromLastTopAttribute = true;
            }

            if (IsInputField(field) || IsInputOutputField(field))
            {
                transformation.InputColumns.Add(column);
            }

            // Local ports are emitted as output columns here, even though they are neither inputs
            // nor outputs.
            if ((IsOutputField(field) || IsInputOutputField(field)) || isLocalField)
            {
                transformation.OutputColumns.Add(column);
            }

            // Every field lands in Columns, whatever roles it was given above.
            transformation.Columns.Add(column);
        }
    }

    /// <summary>
    /// Determines if a field could be mistakenly identified as a RankIndex based on the specific Informatica behavior
    /// </summary>
    /// <remarks>This method flags fields that Informatica might incorrectly classify as a RankIndex,  such as
    /// fields with blank or undefined expressions or those explicitly matching the RankIndexExpressionType. The
    /// identification is based on Informatica's handling of field types and expressions,  particularly for fields that
    /// are outputs but not inputs or input-outputs.</remarks>
    /// <param name="field">The transformation field to evaluate.</param>
    /// <param name="isLocal">A value indicating whether the field is considered local.</param>
    /// <returns><see langword="true"/> if the field could be incorrectly identified as a RankIndex due to its expression being
    /// blank/undefined or if it matches the RankIndexExpressionType and meets specific criteria; otherwise, <see
    /// langword="false"/>.</returns>
    private static bool IsRankIndexField(InfPcTransformField field, bool isLocal)
    {
        // If the field is local Rank transformation doesnt create it like this
        if (isLocal)
        {
            return false;
        }

        // Only these fields are evaluated

        if (!IsOutputField(field) || IsInputOutputField(field) || IsInputField(field))
        {
            return false;
        }

        // This is an Informatica's bug. Blank and undefined RankIndex fields are flagged as RankIndex
        var expression = field.Expression.Value?.Value.AsString();
        if (string.IsNullOrWhiteSpace(expression))
        {
            return true;
        }

        return string.Equals(expression, RankIndexExpressionType, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Creates a column from an InfPcTransformField.
    /// </summary>
    private static Column CreateColumn(InfPcTransformField field)
    {
        var expressionType = field.Expression.Value?.Value.AsString();
        var isLocal = field.PortType.Value.AsString() == LocalPortType;

        // A column becomes an expression column when it is a local port, or when it is a pure
        // output port with a non-blank expression. Everything else, including input/output ports,
        // is a plain column with no expression.
        if (isLocal || (!string.IsNullOrWhiteSpace(expressionType) && field.PortType.Value.AsString() == OutputPortType))
        {
            return new ColumnExpression
            {
                Name = field.Name.Value.AsString(),
                DataType = field.DataType.Value.AsString(),
                Precision = 0,
                Expression = field.Expression.Value?.Value.AsString() ?? string.Empty,
                IsLocal = isLocal
            };
        }

        return new Column
        {
            Name = field.Name.Value.AsString(),
            DataType = field.DataType.Value.AsString(),
            Precision = 0
        };
    }
}
