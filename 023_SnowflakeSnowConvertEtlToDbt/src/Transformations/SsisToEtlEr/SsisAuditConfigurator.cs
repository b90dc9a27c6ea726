/*
 * Turns an SSIS Microsoft.Lineage component into an ExpressionTransformation with one computed
 * column per output column, where each column's LineageItemSelected code selects what it holds. A
 * code either maps to a System variable reference, becomes a string literal taken from the package
 * or the current task, or falls back to a typed NULL with an issue attached. The overridden
 * ProcessOutputColumns builds these columns, registers name collisions in the context and renames
 * them before adding them. CreateAndConfigure then records each distinct system variable the
 * columns use as an input variable reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisAuditConfigurator : BaseSsisConfigurator,
    ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    private const string LineageItemSelectedProperty = "LineageItemSelected";
    /// <summary>
    /// Item codes are compared as strings against the text of the LineageItemSelected property, not
    /// parsed as numbers.
    /// </summary>
    private const string ExecutionInstanceGuidItem = "0";
    private const string PackageIdItem = "1";
    private const string PackageNameItem = "2";
    private const string VersionIdItem = "3";
    private const string StartTimeItem = "4";
    private const string MachineNameItem = "5";
    private const string UserNameItem = "6";
    private const string TaskNameItem = "7";
    private const string TaskIdItem = "8";

    /// <summary>
    /// Only six codes map to system variables; codes 3, 7 and 8 are handled by IsFixedItem, and any
    /// other code has no entry.
    /// </summary>
    private static readonly Dictionary<string, string> SystemVariableItems = new()
    {
        [ExecutionInstanceGuidItem] = "ExecutionInstanceGUID",
        [PackageIdItem] = "PackageID",
        [PackageNameItem] = "PackageName",
        [StartTimeItem] = "StartTime",
        [MachineNameItem] = "MachineName",
        [UserNameItem] = "UserName"
    };

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.Lineage";
    }

    public Models.Transformation CreateAndConfigure(DtsxComponent audit, SsisProjectionContext context)
    {
        var transformation = new ExpressionTransformation();

        SetupDefaultProperties(audit, transformation);
        FillColumns(audit, transformation, context, true, true, true);

        // Fixed and unknown items map to null and are dropped by OfType; Distinct means two
        // columns both using item "2" yield a single PackageName reference, typed VARCHAR whatever
        // the column's own type.
        transformation.VariableReferences = GetAuditOutputColumns(audit)
            .Select(outputColumn => GetSystemVariableName(GetLineageItem(outputColumn)))
            .OfType<string>()
            .Distinct()
            .Select(name => new EtlVariableReference
            {
                ReferencedVariable = new EtlVariableDefinition
                {
                    Name = name,
                    Namespace = "System",
                    DataType = "VARCHAR"
                },
                IsInput = true
            })
            .ToList();

        return transformation;
    }

    protected override void ProcessOutputColumns(DtsxComponent component,
        Models.Transformation transformation,
        SsisProjectionContext context,
        bool fillColumns,
        bool fillOutputColumns)
    {
        // "Unknown" is the fallback when the component has no usable reference id.
        var componentRefId = BaseSsisConfigurator.GetComponentRefIdString(component, "Unknown");
        var auditColumnsWithLineageIds = GetAuditOutputColumns(component)
            .Select(outputColumn => (Column: (Column)CreateAuditColumn(outputColumn, context), LineageId: outputColumn.LineageId.Value?.AsString(), ComponentRefId: componentRefId))
            .ToList();

        // Every audit column is registered before any name is resolved, so the renaming loop below
        // works against the full set of clashes.
        context.DetectAndRegisterCollisions(auditColumnsWithLineageIds);

        foreach (var (auditColumn, lineageId, _) in auditColumnsWithLineageIds)
        {
            // A column without a lineage id is resolved with an empty string as its id.
            auditColumn.Name = context.GetResolvedColumnName(auditColumn.Name, lineageId ?? string.Empty);

            if (fillOutputColumns)
            {
                transformation.OutputColumns.Add(auditColumn);
            }

            if (fillColumns)
            {
                transformation.Columns.Add(auditColumn);
            }
        }
    }

    /// <summary>
    /// No IsErrorOut filter is applied, so columns of every output that has columns are included.
    /// </summary>
    private static IEnumerable<DtsxOutputColumn> GetAuditOutputColumns(DtsxComponent component)
    {
        return component.Outputs
            .Where(output => output.OutputColumns.HasValue)
            .SelectMany(output => output.OutputColumns.Value.Columns);
    }

    private static string GetLineageItem(DtsxOutputColumn outputColumn)
    {
        // A missing properties collection or missing property yields an empty string, which is
        // neither fixed nor mapped and so ends as NULL with an issue; a duplicated property makes
        // SingleOrDefault throw.
        return outputColumn.Properties.Value?.Properties
            .SingleOrDefault(property => property.Name.Value.AsString() == LineageItemSelectedProperty)
            ?.TextContents.Value.AsString() ?? string.Empty;
    }

    private static string? GetSystemVariableName(string item)
    {
        return SystemVariableItems.GetValueOrDefault(item);
    }

    /// <summary>
    /// Items whose value is taken from the package or the task rather than from a system variable.
    /// </summary>
    private static bool IsFixedItem(string item)
    {
        return item == VersionIdItem || item == TaskNameItem || item == TaskIdItem;
    }

    private static string GetItemExpression(string item, string ssisDataType, SsisProjectionContext context)
    {
        var packageExecutable = context.PackageExecutable;

        // Examples: item "2" gives "@[System::PackageName]", item "7" gives the quoted task name,
        // and an unknown item on a column of type "i4" gives "NULL(DT_i4)".
        return item switch
        {
            VersionIdItem => ToSsisGuidLiteral(packageExecutable?.VersionGUID.Value?.Value.AsString()),
            TaskNameItem => ToSsisStringLiteral(context.ExecutableObjectName),
            TaskIdItem => ToSsisGuidLiteral(context.ExecutableDtsid),
            _ when GetSystemVariableName(item) is { } variableName => $"@[System::{variableName}]",
            _ => $"NULL({ssisDataType})"
        };
    }

    private static string ToSsisGuidLiteral(string? guid)
    {
        // The GUID is uppercased before quoting; a null GUID becomes an empty quoted literal.
        return ToSsisStringLiteral(guid?.ToUpperInvariant());
    }

    private static string ToSsisStringLiteral(string? value)
    {
        // Backslashes are escaped before quotes so the backslashes added for quotes are not
        // doubled; a"b\ becomes "a\"b\\".
        return "\"" + (value ?? string.Empty)
               .Replace("\\", "\\\\", StringComparison.Ordinal)
               .Replace("\"", "\\\"", StringComparison.Ordinal) + "\"";
    }

    private ColumnExpression CreateAuditColumn(DtsxOutputColumn outputColumn, SsisProjectionContext context)
    {
        // Length defaults to 0 when absent or not an integer; MapToSnowflakeType receives it by
        // ref and may change it, and the result is stored as Precision.
        var int1 = outputColumn.Length.Value?.Value.AsString() is { } strInt1
                   && int.TryParse(strInt1, out var parsedInt1) ? parsedInt1 : 0;
        var int2 = 0;
        var name = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value?.Value.AsString());
        var item = GetLineageItem(outputColumn);
        var ssisDataType = "DT_" + outputColumn.DataType.Value?.Value.AsString();
        var snowflakeType = TypeMapper.MapToSnowflakeType(ssisDataType, ref int1, ref int2);
        var columnExpression = new ColumnExpression
        {
            Name = name,
            DataType = snowflakeType,
            Precision = int1,
            Expression = GetItemExpression(item, ssisDataType, context),
            TableColumnReference = name
        };

        // The issue is attached only to items that are neither fixed nor mapped, which are exactly
        // the ones given a NULL expression.
        if (!IsFixedItem(item) && GetSystemVariableName(item) is null)
        {
            columnExpression.IssuesToAdd = new[]
            {
                (IssueName.InvalidAuditValue, new object[] { $"AUDIT LINEAGEITEMSELECTED VALUE '{item}'" })
            };
        }

        return columnExpression;
    }
}
