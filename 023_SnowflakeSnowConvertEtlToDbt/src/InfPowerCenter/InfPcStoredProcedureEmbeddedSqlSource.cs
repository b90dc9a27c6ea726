/*
 * Supplies at most one embedded SQL fragment for a Stored Procedure instance in parse-and-assess
 * mode. Effective call text resolved from the instance and definition attributes takes precedence.
 * Otherwise an EXEC statement is built from the definition's "Stored Procedure Name". Both
 * fragments carry no dialect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter
{
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcEmbeddedSqlSource))]
    public class InfPcStoredProcedureEmbeddedSqlSource : IInfPcEmbeddedSqlSource
    {
        public int Order => 2;

        public bool CanRead(InfPcInstanceElement instance)
        {
            return string.Equals(instance.TransformationType.Value?.Value.AsString(), "Stored Procedure", StringComparison.OrdinalIgnoreCase);
        }

        public IEnumerable<EmbeddedSqlFragment> Enumerate(InfPcEmbeddedSqlSourceContext context)
        {
            // Outside parse-and-assess, or when the definition cannot be resolved, the iterator
            // ends without output.
            if (!context.IsParseAndAssess) yield break;
            if (!context.LookupService.TryGetTransformationDefinition(context.Instance, out var transformation, out _)
                || transformation is null) yield break;

            string albLid = InfPcNameUtilities.FormatTransformationId(
                context.FolderName, context.MappingName, context.Instance.Name.Value.AsString(), "Stored Procedure");

            // Both the instance attributes and the definition attributes are passed, so the result
            // may come from either.
            string? callText = InfPcTransformationCollector.ResolveEffectiveCallText(
                context.Instance.TableAttributes, transformation.TableAttributes);
            if (!string.IsNullOrEmpty(callText))
            {
                yield return InfPcEmbeddedSqlFragmentFactory.Create(
                    callText!,
                    albLid,
                    "Call Text",
                    null);
                // Ending here prevents a structural EXEC fragment from duplicating an explicit
                // call.
                yield break;
            }

            string? storedProcedureName = InformaticaProjectionHelper.GetAttributeValue(transformation.TableAttributes, "Stored Procedure Name");
            // Unlike the call text, a whitespace-only name is treated as missing. A name of
            // "usp_Load" yields "EXEC usp_Load" labelled as a structural call.
            if (!string.IsNullOrWhiteSpace(storedProcedureName))
            {
                yield return InfPcEmbeddedSqlFragmentFactory.Create(
                    $"EXEC {storedProcedureName}",
                    albLid,
                    "StructuralStoredProcedureCall",
                    null);
            }
        }
    }
}
