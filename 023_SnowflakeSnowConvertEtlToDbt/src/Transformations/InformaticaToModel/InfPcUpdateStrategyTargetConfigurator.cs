using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.InformaticaPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel
{
    /// <summary>
    /// Transformation configurator for Informatica PowerCenter Target transformations
    /// that are fed by an Update Strategy or whose sessions override the update strategy.
    /// </summary>
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    [Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    public class InfPcUpdateStrategyTargetConfigurator : BaseInformaticaPowerCenterConfigurator, ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
    {
        /// <summary>
        /// Builds the target columns from the target definition, separating connected and
        /// unconnected fields, and attaches the session-level target information.
        /// </summary>
        private void ConfigureTargetFields(
            TargetTransformation transformation,
            InfPcInstanceElement instance,
            IPowrmartLookupService powrmartLookupService,
            InformaticaProjectionContext projectionContext)
        {
            // When no target definition is found, no columns or table name are set, but the
            // table-name prefix, lineage name and table defaults below are still attached.
            var targetDefinition = powrmartLookupService.GetTargetDefinition(instance);
            if (targetDefinition != null)
            {
                var connectedFieldNames = ConnectedFieldsHelper.GetConnectedFieldNames(powrmartLookupService, instance);
                var columns = new List<Column>();
                transformation.InputColumns = new List<Column>();

                foreach (var field in targetDefinition.TargetFields)
                {
                    var fieldName = field.Name.Value.AsString();
                    if (fieldName == null)
                    {
                        continue;
                    }

                    // An empty connected set means the port links could not be resolved, so every
                    // field is treated as connected rather than all being dropped.
                    if (connectedFieldNames.Count > 0 && !connectedFieldNames.Contains(fieldName))
                    {
                        // Unconnected fields keep nullability but never a primary-key flag, and
                        // they stay out of Columns and InputColumns.
                        var unconnectedColumn = new Column
                        {
                            Name = fieldName,
                            DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                            Precision = InformaticaProjectionHelper.ParseIntOrZero(field.Precision.Value.AsString()),
                            Scale = InformaticaProjectionHelper.ParseIntOrZero(field.Scale.Value?.Value.AsString()),
                            IsNullable = InfPcTranslationHelpers.IsFieldNullable(field)
                        };

                        transformation.UnconnectedColumns.Add(unconnectedColumn);
                        // OrderedTargetColumns takes both connected and unconnected fields in
                        // definition order, so the generated column list follows the target table
                        // layout.
                        transformation.OrderedTargetColumns.Add(unconnectedColumn);
                        continue;
                    }

                    // Any key type containing PRIMARY, case-insensitively, marks a key column; a
                    // missing key type yields false through the null-conditional chain.
                    var isPrimaryKey = field.KeyType.Value?.Value.AsString()?.Contains("PRIMARY", StringComparison.OrdinalIgnoreCase) == true;
                    var column = new Column
                    {
                        Name = fieldName,
                        DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                        Precision = InformaticaProjectionHelper.ParseIntOrZero(field.Precision.Value.AsString()),
                        Scale = InformaticaProjectionHelper.ParseIntOrZero(field.Scale.Value?.Value.AsString()),
                        IsPrimaryKey = isPrimaryKey,
                        IsNullable = InfPcTranslationHelpers.IsFieldNullable(field),
                    };

                    columns.Add(column);
                    transformation.InputColumns.Add(column);
                    transformation.OrderedTargetColumns.Add(column);
                }

                transformation.Columns = columns;
                transformation.TableName = targetDefinition.Name.Value.AsString();
                // Write overrides need TableName and the populated columns, so this call has to
                // stay after both assignments.
                TargetTransformationConfigurator.ConfigureWriteOverrides(instance, targetDefinition, transformation);
            }

            // Attach session-level TableNamePrefix sidecar.
            transformation.InfPcSession().TableNamePrefix = InfPcMappingSessionOverrideService.ResolveTargetTableNamePrefix(instance.TableAttributes);
            // The lineage name lookup falls back to transformation.TableName, which is only set
            // when a target definition exists.
            ConfigureTargetWriteLineageName(instance, transformation, projectionContext);

            tableDefaultBinder.BindTableDefaults(transformation, instance, projectionContext);
        }

        /// <summary>Resolves the qualified target write name from the driving sessions and attaches it
        /// to the transformation's session sidecar when one is found.</summary>
        private static void ConfigureTargetWriteLineageName(
            InfPcInstanceElement instance, TargetTransformation transformation, InformaticaProjectionContext projectionContext)
        {
            var instanceName = instance.Name.Value?.AsString()?.Trim();
            var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();
            // Session extensions are matched by instance name within the mapping, so without both
            // names nothing can be resolved.
            if (string.IsNullOrEmpty(instanceName) || string.IsNullOrEmpty(mappingName))
            {
                return;
            }

            var writeName = InfPcMappingSessionOverrideService.ResolveQualifiedTargetWriteName(
                projectionContext.GetDrivingSessions(mappingName), instanceName, instance.TableAttributes, transformation.TableName);
            if (writeName != null)
            {
                transformation.InfPcSession().InstanceWriteTargetOverride = writeName;
            }
        }

        /// <summary>
        /// Session-level truncate-target override: if any driving session has an extension for
        /// this instance with the truncate table option, flag the transformation.
        /// </summary>
        private static void ApplySessionTruncateTarget(
            InfPcInstanceElement instance,
            TargetTransformation transformation,
            InformaticaProjectionContext projectionContext)
        {
            var instanceName = instance.Name.Value?.AsString()?.Trim();
            var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();
            if (string.IsNullOrEmpty(instanceName) || string.IsNullOrEmpty(mappingName))
            {
                return;
            }

            var sessions = projectionContext.GetDrivingSessions(mappingName);
            foreach (var session in sessions)
            {
                foreach (var extension in session.Extensions)
                {
                    // Instance names are compared trimmed and case-insensitively, the same way in
                    // every session lookup here.
                    if (!string.Equals(extension.SInstanceName?.Trim(), instanceName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // The first matching extension with the option sets the flag; later sessions
                    // cannot clear it.
                    if (extension.HasTruncateTableOption)
                    {
                        transformation.TruncateTarget = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sets <c>IsUpdateOnlyWriteMode</c> on optimized targets when a matching session extension
        /// does not use update-else-insert and either has insert disabled or the inlined
        /// expression only ever yields <c>DD_UPDATE</c>.
        /// </summary>
        private static void ApplySessionUpdateOnlyWriteMode(
            InfPcInstanceElement instance,
            TargetTransformation transformation,
            InformaticaProjectionContext projectionContext)
        {
            // Only optimized targets carry the update-only flag; standard targets are left
            // unchanged.
            if (transformation is not OptimizedUpdateStrategyTargetTransformation optimized)
            {
                return;
            }

            var instanceName = instance.Name.Value?.AsString()?.Trim();
            var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();
            if (string.IsNullOrEmpty(instanceName) || string.IsNullOrEmpty(mappingName))
            {
                return;
            }

            // Computed once before the loop, because the expression does not depend on the session
            // being checked.
            var expressionOnlyUpdates = UpdateStrategyHelper.OnlyYieldsUpdates(optimized.InlinedUpdateStrategyExpression);

            var sessions = projectionContext.GetDrivingSessions(mappingName);
            foreach (var session in sessions)
            {
                foreach (var extension in session.Extensions)
                {
                    if (!string.Equals(extension.SInstanceName?.Trim(), instanceName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // Update-only write mode applies when inserts are disabled or every emitted row
                    // resolves to DD_UPDATE.
                    if (!extension.UpdateElseInsert && (!extension.InsertEnabled || expressionOnlyUpdates))
                    {
                        optimized.IsUpdateOnlyWriteMode = true;
                        return;
                    }
                }
            }
        }

        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
        private readonly Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.IInfPcTargetTableDefaultBinder tableDefaultBinder;

        [ImportingConstructor]
        public InfPcUpdateStrategyTargetConfigurator(
            IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
            Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.IInfPcTargetTableDefaultBinder tableDefaultBinder)
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
            this.tableDefaultBinder = tableDefaultBinder;
        }

        /// <summary>
        /// Validates if this configurator should handle the given Target transformation:
        /// a non flat-file Target Definition that is fed by an Update Strategy or whose
        /// sessions override the update strategy with a non-DataDriven value.
        /// </summary>
        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            if (instance.TransformationType.Value?.Value.AsString() != "Target Definition")
            {
                return false;
            }
            // Flat-file targets are rejected first so they go to the flat-file configurator even
            // when an Update Strategy feeds them.
            if (InfPcFlatFileTargetConfigurator.IsFlatFileTarget(instance, powrmartLookupServiceFactory.Create(context)))
            {
                return false;
            }

            // Gate A: preceding explicit Update Strategy
            var precedingUpdateStrategyTransformation = context.GetPrecedingTransformationOfType(instance, "Update Strategy")
                .FirstOrDefault();
            // The transitive search runs only when there is no direct predecessor, and gate B
            // relies on its result being null in that case.
            var updateStrategyTransformation = precedingUpdateStrategyTransformation == null
                ? context.GetFirstUpstreamTransformationOfTypeTransitive(instance, "Update Strategy")
                : null;
            bool hasExplicitUpdateStrategy = precedingUpdateStrategyTransformation != null || updateStrategyTransformation != null;

            // Gate B: sessions override the strategy with a non-DataDriven value. A mapping whose
            // sessions only resolve to Insert counts only when an upstream Update Strategy exists.
            bool sessionBakesNonDataDrivenStrategy = false;
            if (context.PipelineContainer is InfPcMapping mapping)
            {
                var resolvedStrategies = SessionUpdateStrategyDecorator.ResolveUpdateStrategies(context, mapping);
                // A direct predecessor leaves updateStrategyTransformation null, so a session set
                // made only of Insert counts only when the Update Strategy is further upstream.
                // For example, {"Insert"} with no transitive Update Strategy gives false, and
                // {"Insert","Update"} gives true.
                sessionBakesNonDataDrivenStrategy = resolvedStrategies.Any(s => !UpdateStrategyHelper.IsDataDrivenStrategy(s))
                    && (updateStrategyTransformation != null || !(resolvedStrategies.Count == 1 && resolvedStrategies.Contains("Insert")));
            }

            return hasExplicitUpdateStrategy || sessionBakesNonDataDrivenStrategy;
        }

        /// <summary>Classifies the configurator kind.</summary>
        public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

        /// <summary>
        /// Creates and configures the Target transformation with optimization for preceding update strategy.
        /// </summary>
        /// <param name="instance">The target instance element</param>
        /// <param name="projectionContext">The projection context</param>
        /// <returns>A configured UpdateStrategyTargetTransformation</returns>
        public Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext projectionContext)
        {
            var lookupService = powrmartLookupServiceFactory.Create(projectionContext);

            // Session-level strategies that are not DataDriven are materialized as an optimized
            // target with the overridden strategy as a constant expression.
            if (projectionContext.PipelineContainer is InfPcMapping mappingForSession)
            {
                var sessionStrategies = SessionUpdateStrategyDecorator.ResolveUpdateStrategies(projectionContext, mappingForSession);
                // This check must agree with gate B in IsApplicable, otherwise the exception below
                // is reached for targets that gate B accepted.
                if (sessionStrategies.Any(s => !UpdateStrategyHelper.IsDataDrivenStrategy(s)))
                {
                    // An Insert-only mapping is treated as an ordinary target unless an upstream
                    // Update Strategy exists.
                    if (sessionStrategies.Count != 1 || !sessionStrategies.Contains("Insert")
                        || projectionContext.GetFirstUpstreamTransformationOfTypeTransitive(instance, "Update Strategy") != null)
                    {
                        // The ordered strategies are used here, not the resolved set, because the
                        // constant and the leg count depend on session order.
                        var orderedSessionStrategies = SessionUpdateStrategyDecorator.ResolveOrderedUpdateStrategies(projectionContext, mappingForSession);
                        var sessionOptimized = new OptimizedUpdateStrategyTargetTransformation();
                        SetupDefaultProperties(instance, sessionOptimized, projectionContext);
                        ConfigureTargetFields(sessionOptimized, instance, lookupService, projectionContext);
                        // The session strategy replaces whatever expression an upstream Update
                        // Strategy holds, so the expression is never read on this path.
                        sessionOptimized.InlinedUpdateStrategyExpression = GetOverridenStrategyAsConstant(orderedSessionStrategies);
                        ApplySessionOverrideFlags(sessionOptimized, orderedSessionStrategies);
                        ApplySessionTruncateTarget(instance, sessionOptimized, projectionContext);
                        ApplySessionUpdateOnlyWriteMode(instance, sessionOptimized, projectionContext);
                        return sessionOptimized;
                    }
                }
            }

            bool useOptimized;
            var precedingUpdateStrategyInstance = projectionContext.GetPrecedingTransformationOfType(instance, "Update Strategy").FirstOrDefault();
            if (precedingUpdateStrategyInstance == null)
            {
                // Considered only when there is no directly preceding Update Strategy transformation.
                precedingUpdateStrategyInstance = projectionContext.GetFirstUpstreamTransformationOfTypeTransitive(instance, "Update Strategy");
                if (precedingUpdateStrategyInstance == null)
                {
                    // Reached when IsApplicable accepted the target only through session overrides
                    // but none of them applies here, or when the method is called without checking
                    // IsApplicable.
                    throw new InvalidOperationException(
                        $"InfPcUpdateStrategyTargetConfigurator should only be called when there's a preceding Update Strategy or session-level overrides");
                }

                var hasRouter = projectionContext.GetPrecedingTransformationOfType(instance, RouterTransformationType).Any();
                // With a Router and no direct Update Strategy, only dynamic port references force
                // the standard path; without a Router the strategy must also be simple.
                useOptimized = hasRouter
                    // When a Router is present, use the optimized path unless ports are referenced dynamically
                    ? !UpdateStrategyHelper.IsDynamicPortReference(precedingUpdateStrategyInstance, lookupService)
                    // No Router: use the optimized path for simple update strategies
                    : UpdateStrategyHelper.IsSimpleUpdateStrategy(precedingUpdateStrategyInstance, lookupService);
            }
            else
            {
                // A direct predecessor uses the optimized path unless its ports are referenced
                // dynamically.
                useOptimized = !UpdateStrategyHelper.IsDynamicPortReference(precedingUpdateStrategyInstance, lookupService);
            }

            TargetTransformation transformation;
            if (useOptimized)
            {
                transformation = CreateOptimizedTransformation(instance, precedingUpdateStrategyInstance, projectionContext);
            }
            else
            {
                // Standard transformation otherwise
                transformation = CreateStandardTransformation(instance, precedingUpdateStrategyInstance, projectionContext);
            }

            // Session truncate and update-only flags are applied after creation on both paths, the
            // same as on the session-override path.
            ApplySessionTruncateTarget(instance, transformation, projectionContext);
            ApplySessionUpdateOnlyWriteMode(instance, transformation, projectionContext);
            return transformation;
        }

        /// <summary>
        /// Maps an ordered list of session strategies to the DD_ constant of the first
        /// non-DataDriven entry (Delete, Update, otherwise Insert).
        /// </summary>
        private static string GetOverridenStrategyAsConstant(IReadOnlyList<string> strategies)
        {
            // If every entry is DataDriven, or the list is empty, first is null and the result is
            // DD_INSERT.
            var first = strategies.FirstOrDefault(x => !UpdateStrategyHelper.IsDataDrivenStrategy(x));
            if ("Delete".Equals(first, StringComparison.OrdinalIgnoreCase)) { return "DD_DELETE"; }
            if ("Update".Equals(first, StringComparison.OrdinalIgnoreCase)) { return "DD_UPDATE"; }
            return "DD_INSERT";  // Insert is the default fallback.
        }

        /// <summary>
        /// Populates <see cref="OptimizedUpdateStrategyTargetTransformation.OverriddenOnSessions"/>,
        /// <see cref="OptimizedUpdateStrategyTargetTransformation.HasMultipleStrategyOverrides"/>,
        /// and <see cref="OptimizedUpdateStrategyTargetTransformation.SessionOverrideLegCount"/>
        /// from the ordered (non-DataDriven) session strategies that arrived for this target.
        /// An empty list is treated as "no override".
        /// </summary>
        private static void ApplySessionOverrideFlags(
            OptimizedUpdateStrategyTargetTransformation transformation,
            IReadOnlyList<string> orderedStrategies)
        {
            var nonDataDriven = orderedStrategies
                .Where(s => !UpdateStrategyHelper.IsDataDrivenStrategy(s))
                .ToList();

            var distinctCount = nonDataDriven
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Count();

            transformation.OverriddenOnSessions = nonDataDriven.Count > 0;
            transformation.HasMultipleStrategyOverrides = distinctCount > 1;
            // Several distinct strategies collapse to a single leg; otherwise the leg count equals
            // the number of non-DataDriven entries, with a minimum of 1. For example, [Update,
            // Update] gives 2, [Update, Delete] gives 1, and an empty list gives 1.
            transformation.SessionOverrideLegCount = distinctCount > 1
                ? 1
                : Math.Max(1, nonDataDriven.Count);
        }

        /// <summary>
        /// Creates an optimized Target transformation that bakes in the update strategy logic.
        /// </summary>
        /// <param name="instance">The target instance</param>
        /// <param name="precedingUpdateStrategyInstance">The preceding update strategy instance</param>
        /// <param name="projectionContext">The projection context</param>
        /// <returns>An optimized UpdateStrategyTargetTransformation</returns>
        private OptimizedUpdateStrategyTargetTransformation CreateOptimizedTransformation(
            InfPcInstanceElement instance,
            InfPcInstanceElement precedingUpdateStrategyInstance,
            InformaticaProjectionContext projectionContext)
        {
            var transformation = new OptimizedUpdateStrategyTargetTransformation();

            // Setup basic properties
            SetupDefaultProperties(instance, transformation, projectionContext);

            // Get target definition and connected fields
            var powrmartLookupService = powrmartLookupServiceFactory.Create(projectionContext);

            ConfigureTargetFields(transformation, instance, powrmartLookupService, projectionContext);

            // Extract update strategy expression from the update strategy instance
            if (powrmartLookupService.TryGetTransformationDefinition(
                    precedingUpdateStrategyInstance, out var updateStrategyTransformation, out _)
                && updateStrategyTransformation != null)
            {
                // When the attribute is missing, InlinedUpdateStrategyExpression keeps its default
                // value; an attribute with a null value becomes an empty string.
                var strategyExpression = updateStrategyTransformation.TableAttributes.FirstOrDefault(
                    attr => "Update Strategy Expression".Equals(attr.Name.Value.AsString(), StringComparison.OrdinalIgnoreCase));

                if (strategyExpression != null)
                {
                    transformation.InlinedUpdateStrategyExpression = strategyExpression.Value.Value.AsString() ?? string.Empty;
                }

                // Extract forward rejected rows flag
                var forwardRejectedRows = updateStrategyTransformation.TableAttributes.FirstOrDefault(
                    attr => "Forward Rejected Rows".Equals(attr.Name.Value.AsString(), StringComparison.OrdinalIgnoreCase));

                if (forwardRejectedRows != null)
                {
                    var forwardRejectedRowValue = forwardRejectedRows.Value.Value.AsString();
                    // Any value other than NO, including null, turns forwarding on; the flag is
                    // left at its default only when the attribute is absent.
                    transformation.ForwardRejectedRows = !string.Equals(forwardRejectedRowValue, "NO", StringComparison.OrdinalIgnoreCase);
                }
            }

            return transformation;
        }

        /// <summary>
        /// Creates a standard Target transformation.
        /// </summary>
        /// <param name="instance">The target instance</param>
        /// <param name="precedingUpdateStrategyInstance">The preceding update strategy instance</param>
        /// <param name="projectionContext">The projection context</param>
        /// <returns>A standard UpdateStrategyTargetTransformation</returns>
        private UpdateStrategyTargetTransformation CreateStandardTransformation(
            InfPcInstanceElement instance,
            InfPcInstanceElement precedingUpdateStrategyInstance,
            InformaticaProjectionContext projectionContext)
        {
            var transformation = new UpdateStrategyTargetTransformation();

            // Setup basic properties
            SetupDefaultProperties(instance, transformation, projectionContext);

            // Get target definition and connected fields
            var powrmartLookupService = powrmartLookupServiceFactory.Create(projectionContext);

            ConfigureTargetFields(transformation, instance, powrmartLookupService, projectionContext);

            // For standard processing, we don't need preceding update strategy details
            transformation.PrecedingUpdateStrategy = null;

            return transformation;
        }

        /// <summary>
        /// Checks whether this configurator is applicable to a specific transformation instance.
        /// </summary>
        /// <param name="transformation">The transformation to check</param>
        /// <returns>True if the transformation is an update strategy Target transformation, false otherwise</returns>
        public bool IsApplicable(Transformation transformation)
        {
            // Matches instances of both types produced by CreateAndConfigure, so these targets are
            // claimed by this configurator in later passes.
            return transformation is UpdateStrategyTargetTransformation || transformation is OptimizedUpdateStrategyTargetTransformation;
        }
    }
}
