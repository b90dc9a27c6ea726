/*
 * Turns each Informatica instance of a pipeline container into a DAG node and records assessment
 * data for that node. CreateNodeFromInput builds the node through the configurator registry and
 * stamps it with the resolved source type. It then reports to the context's assessment builder,
 * keyed by the node's Id: the subtype, the declaration name, mapplet issues, and the support
 * status. Target nodes also get dbt model and table metadata, lookup nodes get table and SQL
 * override metadata, and every node gets the qualified names of its downstream instances.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    [Export(typeof(IDagProjectorService<InfPcInstanceElement, Transformation, InformaticaProjectionContext>))]
    public class InformaticaDagProjector :
    DagProjectorService<InfPcInstanceElement, Transformation, InformaticaProjectionContext>
    {
        private readonly ITransformationConfiguratorRegistry<InfPcInstanceElement, InformaticaProjectionContext> configuratorRegistry;
        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
        private readonly IMappletIssueRegistry mappletIssueRegistry;
        private readonly ILogger logger;

        [ImportingConstructor]
        public InformaticaDagProjector(ITransformationConfiguratorRegistry<InfPcInstanceElement, InformaticaProjectionContext> configuratorRegistry, IPowrmartLookupServiceFactory powrmartLookupServiceFactory, IMappletIssueRegistry mappletIssueRegistry, ILogger logger) : base(logger)
        {
            this.configuratorRegistry = configuratorRegistry;
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
            this.mappletIssueRegistry = mappletIssueRegistry;
        }

        protected override Transformation CreateNodeFromInput(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            // Configuration runs first because every report below keys on the node's Id and
            // branches on the concrete transformation subclass.
            var result = configuratorRegistry.CreateAndConfigure(instance, context);
            var transformationType = GetTransformationType(instance, context);

            result.OriginalTransformationType = transformationType;

            ReportAssessmentDetails(instance, context, result, transformationType);

            return result;
        }

        private string GetTransformationType(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            // When the instance carries no type value, the type falls back to the literal
            // "<UNKNOWN>".
            var type = instance.TransformationType.Value?.Value.AsString() ?? "<UNKNOWN>";

            // Custom transformations share one generic exported type. The type is replaced by the
            // declaration's template name only when a declaration is found and has a template
            // name. Otherwise the type stays "Custom Transformation".
            if (type == "Custom Transformation")
            {
                var powrmartLookupService = powrmartLookupServiceFactory.Create(context);
                // Not all the custom transformations that are exported as instancetype="Custom Transformation"
                // can be processed by SnowConvert/IICS. An example of this is the Normalizer or the Update Strategy.
                if (powrmartLookupService.TryGetTransformationDefinition(instance, out var transformationDeclaration, out _)
                    && transformationDeclaration.TemplateName.HasValue)
                {
                    type = transformationDeclaration.TemplateName.Value.Value.AsString();
                }
            }

            return type;
        }

        private void ReportAssessmentDetails(InfPcInstanceElement inputNode,
            InformaticaProjectionContext context,
            Transformation transformation,
            string transformationType)
        {
            context.EtlAssessmentBuilderForPipelineContainer.RegisterSubtype(transformation.Id, transformationType);
            context.EtlAssessmentBuilderForPipelineContainer.RegisterDeclarationName(transformation.Id, transformation.DeclarationName);

            // Mapplet issues are added as EWIs before the status is set, and they do not change
            // that status.
            ReportMappletIssues(transformation, context);

            // Only UnsupportedTransformation counts as not supported. Every other subtype,
            // including a mapplet instance that has registered issues, is recorded as Success.
            var status = transformation is UnsupportedTransformation
                ? EtlReplatformStatus.NotSupported
                : EtlReplatformStatus.Success;
            context.EtlAssessmentBuilderForPipelineContainer.RegisterStatus(transformation.Id, status);

            ReportDbtModelMetadata(transformation, context);
            ReportLookupMetadata(transformation, context);
            RegisterSuccessors(inputNode, context, transformation);
        }

        /// <summary>
        /// Registers the declaration names of the nodes that receive data from the given
        /// transformation. Powered by the same edge aggregation used to generate the dag.py
        /// <c>successors</c> list. Only names that are known to the context
        /// (i.e., to the PipelineContainer being converted) are included in the report.
        /// </summary>
        private static void RegisterSuccessors(
            InfPcInstanceElement inputNode,
            InformaticaProjectionContext context,
            Transformation transformation)
        {
            // FullParentParamName pipeline-element identifier format:
            // {folderName}.{pipelineContainerName}.{nodeName}
            var folderName = context.Folder.Name.Value.AsString();
            // Without a folder name no qualified identifier can be built, so no successors are
            // recorded.
            if (folderName == null)
            {
                return;
            }
            var pipelineContainerName = context.PipelineContainer.GetName();

            // Each downstream instance becomes folder.container.node. For example, folder "F",
            // container "M" and node "EXP_1" give "F.M.EXP_1".
            var downstreamNames = context.GetOutgoingInstances(inputNode)
                .Select(instance => $"{folderName}.{pipelineContainerName}.{instance.Name.Value.AsString()}")
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .ToList();

            // A node with no outgoing instances gets no "successors" entry at all, rather than an
            // empty list.
            if (downstreamNames.Count > 0)
            {
                context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(
                    transformation.Id, "successors", downstreamNames);
            }
        }

        private static void ReportDbtModelMetadata(
            Transformation transformation,
            InformaticaProjectionContext context)
        {
            if (transformation is not TargetTransformation target)
            {
                return;
            }

            // The model file is named after the table and falls back to the node name. For
            // example, table "ORDERS" gives "ORDERS.sql", and an empty table on node "TGT_X" gives
            // "TGT_X.sql".
            var dbtModelFileName = !string.IsNullOrEmpty(target.TableName)
                ? target.TableName
                : target.Name;
            context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(
                transformation.Id, "dbtModel", $"{dbtModelFileName}.sql");

            // A session-level write override table takes precedence over the target's own table
            // name. The key is written only when one of the two is non-empty.
            var targetTable = !string.IsNullOrEmpty(target.InfPcSession().InstanceWriteTargetOverrideTable)
                ? target.InfPcSession().InstanceWriteTargetOverrideTable
                : target.TableName;
            if (!string.IsNullOrEmpty(targetTable))
            {
                context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(
                    transformation.Id, "targetTable", targetTable);
            }

            // The schema follows the same rule: the session override comes first, then the
            // target's schema, and nothing is written when both are empty.
            var targetSchema = !string.IsNullOrEmpty(target.InfPcSession().InstanceWriteTargetOverrideSchema)
                ? target.InfPcSession().InstanceWriteTargetOverrideSchema
                : target.SchemaName;
            if (!string.IsNullOrEmpty(targetSchema))
            {
                context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(
                    transformation.Id, "targetSchema", targetSchema);
            }
        }

        private static void ReportLookupMetadata(
            Transformation transformation,
            InformaticaProjectionContext context)
        {
            if (transformation is not InfPcLookup lookup)
            {
                return;
            }

            // An empty source type is treated as a database lookup, as is "Database" in any letter
            // case.
            var isDatabaseLookup = string.IsNullOrEmpty(lookup.SourceType)
                || string.Equals(lookup.SourceType, "Database", System.StringComparison.OrdinalIgnoreCase);

            // The session override table wins. Without one, the lookup's source is used only for
            // database lookups, so a non-database lookup with no override reports no table.
            var lookupTable = !string.IsNullOrEmpty(lookup.InfPcSession().SessionOverrideTable)
                ? lookup.InfPcSession().SessionOverrideTable
                : (isDatabaseLookup ? lookup.Source : null);
            if (!string.IsNullOrEmpty(lookupTable))
            {
                context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(
                    transformation.Id, "lookupTable", lookupTable);
            }

            // The session SQL override takes precedence over the lookup's own SqlOverride.
            var lookupSqlOverride = !string.IsNullOrEmpty(lookup.InfPcSession().SessionSqlOverride)
                ? lookup.InfPcSession().SessionSqlOverride
                : lookup.SqlOverride;
            if (!string.IsNullOrEmpty(lookupSqlOverride))
            {
                context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(
                    transformation.Id, "lookupSqlOverride", lookupSqlOverride);
            }
        }

        private void ReportMappletIssues(Transformation transformation, InformaticaProjectionContext context)
        {
            if (transformation is not MappletInstanceTransformation mappletTransformation)
            {
                return;
            }

            // Issues are looked up by mapplet folder and name, so every instance of the same
            // mapplet records the same EWIs under its own node Id.
            var key = new MappletKey(mappletTransformation.FolderName, mappletTransformation.MappletName);
            var issues = mappletIssueRegistry.GetMappletIssues(key);

            foreach (var (issueName, parameters) in issues)
            {
                context.EtlAssessmentBuilderForPipelineContainer.RegisterEwi(
                    transformation.Id,
                    issueName,
                    parameters);
            }
        }

    }
}
