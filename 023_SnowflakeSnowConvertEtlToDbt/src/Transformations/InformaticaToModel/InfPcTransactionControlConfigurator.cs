/*
 * Selects Transaction Control instances that can be modeled as a pass-through
 * ExpressionTransformation. TC_CONTINUE_TRANSACTION always qualifies. TC_COMMIT_BEFORE and
 * TC_COMMIT_AFTER qualify only when HasCommitSensitiveDownstream finds nothing downstream that
 * depends on commit boundaries. That check walks outgoing instances depth-first and uses
 * HasConnectedFileNamePort for the targets it reaches. CreateAndConfigure copies the definition's
 * fields unchanged into the input, output and column lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;
using Transformations = Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    public class InfPcTransactionControlConfigurator : BaseInformaticaPowerCenterConfigurator,
        ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
    {
        private const string ConditionAttribute = "Transaction Control Condition";
        private const string TransformationScopeAttribute = "Transformation Scope";
        private const string TransactionScope = "Transaction";
        private const string ContinueTransaction = "TC_CONTINUE_TRANSACTION";
        private const string CommitBefore = "TC_COMMIT_BEFORE";
        private const string CommitAfter = "TC_COMMIT_AFTER";

        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

        [ImportingConstructor]
        public InfPcTransactionControlConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        }

        /// <summary>
        /// Unlike the SQL Transform and Stored Procedure configurators, this one reports the
        /// default pipeline-element kind.
        /// </summary>
        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            if (instance.TransformationType.Value?.Value.AsString() != InfPcTransformationTypes.TransactionControl)
                return false;

            var powrmartLookupService = powrmartLookupServiceFactory.Create(context);
            if (!powrmartLookupService.TryGetTransformationDefinition(instance, out var transformationDef, out _))
                return false;

            var condition = InformaticaProjectionHelper
                .GetEffectiveAttributeValue(instance.TableAttributes, transformationDef.TableAttributes, ConditionAttribute)
                ?.Trim();

            // Continue-transaction needs no downstream check; any other condition, including a
            // missing one, falls through and is accepted only for the two commit values.
            if (string.Equals(condition, ContinueTransaction, StringComparison.OrdinalIgnoreCase))
                return true;

            return (string.Equals(condition, CommitBefore, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(condition, CommitAfter, StringComparison.OrdinalIgnoreCase))
                && !HasCommitSensitiveDownstream(instance, context, powrmartLookupService);
        }

        public Transformation CreateAndConfigure(
            InfPcInstanceElement instance,
            InformaticaProjectionContext projectionContext)
        {
            var transformation = new ExpressionTransformation();
            SetupDefaultProperties(instance, transformation, projectionContext);

            var powrmartLookupService = powrmartLookupServiceFactory.Create(projectionContext);
            // Without a definition the transformation keeps only its defaults and has no columns.
            if (!powrmartLookupService.TryGetTransformationDefinition(instance, out var transformationDef, out var name))
                return transformation;

            transformation.DeclarationName = name;
            // The declaring origin may be null; the definition name is then used, and the folder
            // name stays null.
            var declaringDefinition = powrmartLookupService.GetDeclaringOrigin(instance);
            transformation.DeclaringFolderName = declaringDefinition?.FolderName;
            transformation.DeclaringDefinitionName = declaringDefinition?.TransformationName
                ?? transformationDef.Name.Value.AsString();

            // Precision is forced to 0, and a field with no data type takes DefaultDataType.
            var columns = transformationDef.TransformFields
                .Select(field => new Column
                {
                    Name = field.Name.Value.AsString(),
                    DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                    Precision = 0
                })
                .ToList();

            // Columns and InputColumns refer to the same list object, so adding to one changes the
            // other; OutputColumns gets the same Column objects added to its own list.
            transformation.Columns = columns;
            transformation.InputColumns = columns;
            transformation.OutputColumns.AddRange(columns);
            return transformation;
        }

        /// <summary>
        /// Depth-first walk over outgoing instances using an explicit stack. The visited set is
        /// keyed by instance name case-insensitively, so an instance reached along several paths,
        /// or through a cycle, is examined once. The walk returns true at the first
        /// commit-sensitive instance, and false once every reachable instance is examined.
        /// </summary>
        private static bool HasCommitSensitiveDownstream(
            InfPcInstanceElement instance,
            InformaticaProjectionContext context,
            IPowrmartLookupService powrmartLookupService)
        {
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var pending = new Stack<InfPcInstanceElement>(context.GetOutgoingInstances(instance));
            while (pending.TryPop(out var current))
            {
                if (!visited.Add(current.Name.Value.AsString() ?? string.Empty))
                    continue;

                var type = current.TransformationType.Value?.Value.AsString();
                // A target is sensitive only if it is a flat-file target with a connected filename
                // port; either way the walk does not continue past it.
                if (type == InfPcTransformationTypes.Target)
                {
                    if (HasConnectedFileNamePort(current, powrmartLookupService))
                        return true;
                    continue;
                }
                // Any mapplet downstream counts as sensitive, whatever it contains.
                if (type == InfPcTransformationTypes.Mapplet)
                    return true;

                // An instance whose effective Transformation Scope is Transaction counts as
                // sensitive; an instance without a resolved definition skips this check and is
                // still expanded.
                if (powrmartLookupService.TryGetTransformationDefinition(current, out var currentDefinition, out _)
                    && string.Equals(
                        InformaticaProjectionHelper.GetEffectiveAttributeValue(
                            current.TableAttributes,
                            currentDefinition.TableAttributes,
                            TransformationScopeAttribute)?.Trim(),
                        TransactionScope,
                        StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // Only instances that matched none of the checks above have their own outgoing
                // instances queued.
                foreach (var outgoing in context.GetOutgoingInstances(current))
                {
                    pending.Push(outgoing);
                }
            }

            return false;
        }

        /// <summary>
        /// True only when the target is a flat-file target with a resolved definition and at least
        /// one field flagged "YES" as a filename field whose name is among the target's connected
        /// fields.
        /// </summary>
        private static bool HasConnectedFileNamePort(InfPcInstanceElement target, IPowrmartLookupService powrmartLookupService)
        {
            if (!InfPcFlatFileTargetConfigurator.IsFlatFileTarget(target, powrmartLookupService)
                || powrmartLookupService.GetTargetDefinition(target) is not { } definition)
            {
                return false;
            }

            var connectedFields = ConnectedFieldsHelper.GetConnectedFieldNames(powrmartLookupService, target);
            return definition.TargetFields.Any(field =>
                string.Equals(field.IsFilenameField.Value?.Value.AsString(), "YES", StringComparison.OrdinalIgnoreCase)
                && connectedFields.Contains(field.Name.Value.AsString() ?? string.Empty));
        }
    }
