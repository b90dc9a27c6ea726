/*
 * Turns a joiner instance from the source mapping into an InfPcJoinerTransformation model for the
 * configurator pipeline. IsApplicable picks instances whose transformation type reads "Joiner".
 * CreateAndConfigure then applies the base defaults and builds a lookup service for the projection
 * context. Only when that service finds the instance's definition does it fill columns, join type
 * and join condition. The master and detail upstream references are set afterwards either way,
 * with master always treated as the left side of the join and detail as the right.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;
using Column = Snowflake.SnowConvert.EtlToDbt.Models.Columns.Column;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Exported for discovery under the configurator interface, carrying a SupportsSnowflakeScripting
/// flag of true as metadata for whatever imports it.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class JoinerTransformationConfigurator
    : BaseInformaticaPowerCenterConfigurator,
        ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    private const string JoinerTransformationType = "Joiner";
    private const string JoinTypeAttributeName = "Join Type";
    private const string JoinConditionPrefix = "Join Condition";

    /// <summary>
    /// These strings are compared exactly, case included, against the value of the Join Type
    /// attribute.
    /// </summary>
    private const string NormalJoin = "Normal Join";
    private const string MasterOuterJoin = "Master Outer Join";
    private const string DetailOuterJoin = "Detail Outer Join";
    private const string FullOuterJoin = "Full Outer Join";

    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    [ImportingConstructor]
    public JoinerTransformationConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory
    )
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        // A missing type value yields null, which never equals "Joiner", so such instances are not
        // claimed.
        return instance.TransformationType.Value?.Value.AsString() == JoinerTransformationType;
    }

    public Transformation CreateAndConfigure(
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext
    )
    {
        var joinerTransformation = new InfPcJoinerTransformation();

        SetupDefaultProperties(instance, joinerTransformation, projectionContext);

        var powrmartLookupService = powrmartLookupServiceFactory.Create(projectionContext);

        // If the definition is not found, columns, join type and condition keep whatever the
        // freshly created model already holds.
        if (
            powrmartLookupService.TryGetTransformationDefinition(
                instance,
                out var transformationDef,
                out var declarationName
            )
        )
        {
            joinerTransformation.DeclarationName = declarationName;
            ConfigureColumns(joinerTransformation, transformationDef);
            ConfigureJoinType(joinerTransformation, transformationDef);
            ConfigureJoinConditions(joinerTransformation, transformationDef);
        }

        // Runs whether or not the definition lookup succeeded, so input references can be set even
        // without column data.
        ConfigureInputTransformations(joinerTransformation, instance, powrmartLookupService);

        return joinerTransformation;
    }

    private void ConfigureColumns(
        InfPcJoinerTransformation joinerTransformation,
        InfPcTransformation transformationDef
    )
    {
        var columns = new List<Column>();
        var inputColumns = new List<Column>();
        var outputColumns = new List<Column>();
        var masterColumns = new List<Column>();
        var detailColumns = new List<Column>();

        // Each field becomes one Column object, and that same object may be added to several of
        // the category lists below.
        foreach (var field in transformationDef.TransformFields)
        {
            var column = CreateColumnFromField(field);
            columns.Add(column);

            CategorizeColumn(
                column,
                field,
                inputColumns,
                outputColumns,
                masterColumns,
                detailColumns
            );
        }

        joinerTransformation.Columns = columns;
        joinerTransformation.InputColumns = inputColumns;
        joinerTransformation.OutputColumns = outputColumns;
        joinerTransformation.LeftTableColumns = masterColumns;
        joinerTransformation.RightTableColumns = detailColumns;
    }

    private Column CreateColumnFromField(InfPcTransformField field)
    {
        return new Column
        {
            Name = field.Name.Value.AsString() ?? string.Empty,
            DataType = field.DataType.Value.AsString() ?? DefaultDataType,
            Precision = 0,
        };
    }

    private void CategorizeColumn(
        Column column,
        InfPcTransformField field,
        List<Column> inputColumns,
        List<Column> outputColumns,
        List<Column> masterColumns,
        List<Column> detailColumns
    )
    {
        var portType = field.PortType.Value.AsString();

        // Contains is used rather than equality, so a port type string carrying several markers
        // puts the column in every matching list.
        if (portType?.Contains(InputPortType) ?? false)
        {
            inputColumns.Add(column);
        }

        if (portType?.Contains(OutputPortType) ?? false)
        {
            outputColumns.Add(column);
        }

        // Anything not marked MASTER goes to the detail side, including columns with a null port
        // type and output-only ports.
        if (portType?.Contains("MASTER") ?? false)
        {
            masterColumns.Add(column);
        }
        else
        {
            detailColumns.Add(column);
        }
    }

    private static void ConfigureJoinType(
        InfPcJoinerTransformation joinerTransformation,
        InfPcTransformation transformationDef
    )
    {
        var joinTypeXmlAttribute = transformationDef.TableAttributes.FirstOrDefault(attr =>
            attr.Name.Value.AsString() == JoinTypeAttributeName
        );

        var joinTypeXml = joinTypeXmlAttribute?.Value.Value.AsString() ?? string.Empty;

        // Because master maps to left, Detail Outer Join becomes a left join and Master Outer Join
        // a right join. A missing attribute, or text differing only in case such as "normal join",
        // falls back to an inner join.
        joinerTransformation.JoinType = joinTypeXml switch
        {
            NormalJoin => JoinType.InnerJoin,
            DetailOuterJoin => JoinType.LeftJoin,
            MasterOuterJoin => JoinType.RightJoin,
            FullOuterJoin => JoinType.FullJoin,
            _ => JoinType.InnerJoin,
        };
    }

    private void ConfigureJoinConditions(
        InfPcJoinerTransformation joinerTransformation,
        InfPcTransformation transformationDef
    )
    {
        // Only the first Join Condition attribute with a non-blank value is used and later ones
        // are ignored. A null attribute list or no match gives an empty string.
        joinerTransformation.JoinCondition =
            transformationDef
                .TableAttributes?.FirstOrDefault(IsJoinConditionAttribute)
                ?.Value?.Value.AsString() ?? string.Empty;
    }

    private bool IsJoinConditionAttribute(InfPcNameValuePair attr)
    {
        var attrName = attr.Name.Value.AsString();
        var attrValue = attr.Value.Value.AsString();

        // Blank-valued attributes are skipped so that an empty leading entry does not hide a
        // later, filled condition.
        return attrName?.StartsWith(JoinConditionPrefix) == true
            && !string.IsNullOrWhiteSpace(attrValue);
    }

    private void ConfigureInputTransformations(
        InfPcJoinerTransformation joinerTransformation,
        InfPcInstanceElement instance,
        IPowrmartLookupService powrmartLookupService
    )
    {
        var (master, detail) =
            powrmartLookupService.DetermineMasterAndDetailTransformations(instance);

        // Both names must be non-blank. If either is missing, neither reference is assigned, which
        // avoids a join with only one side set.
        if (!string.IsNullOrWhiteSpace(master) && !string.IsNullOrWhiteSpace(detail))
        {
            joinerTransformation.LeftTransformationReference = master;
            joinerTransformation.RightTransformationReference = detail;
        }
    }
}
