/*
 * Builds the model transformation for Informatica PowerCenter instances whose type is "Sequence".
 * CreateAndConfigure applies the default properties and flags fan-out copies by name. Only when
 * the lookup service resolves a definition does it read the sequence's table attributes and ports.
 * ConfigureConsumerRowOrder then tries to find the order in which the single downstream consumer
 * receives rows: it walks upstream from that consumer's one other producer, through
 * order-preserving pass-through hops, to a Sorter or Source Qualifier. It stores ordering keys
 * (OrderSpecifiers) or a flat-file path of instance names (FileRowOrderPath), and any failed check
 * leaves them unset or empty.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using System;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.InfPc.AST;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel
{
    /// <summary>
    /// Exported through MEF so the pipeline can discover it as a configurator for PowerCenter
    /// instances; the metadata marks it as usable with Snowflake Scripting output.
    /// </summary>
    [Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
    [ExportMetadata("SupportsSnowflakeScripting", true)]
    public class InfPcSequenceGeneratorConfigurator
        : BaseInformaticaPowerCenterConfigurator,
            ITransformationConfigurator<
                InfPcInstanceElement,
                Snowflake.SnowConvert.EtlToDbt.Context.InformaticaProjectionContext
            >
    {
        /// <summary>
        /// Creates a lookup service per projection context, giving access to definitions,
        /// connectors, predecessors and successors.
        /// </summary>
        private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
        /// <summary>
        /// Used only to parse a Source Qualifier's SQL override as SQL Server so its top-level
        /// ORDER BY can be bound to ports.
        /// </summary>
        private readonly Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing.IMultiDialectEtlSqlProcessor sqlProcessor;

        [ImportingConstructor]
        public InfPcSequenceGeneratorConfigurator(
            IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
            Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing.IMultiDialectEtlSqlProcessor sqlProcessor
        )
        {
            this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
            this.sqlProcessor = sqlProcessor;
        }

        /// <summary>
        /// Port data types treated as text, so their order keys are marked case-insensitive (Kinds
        /// compared ignoring case).
        /// </summary>
        private static readonly HashSet<string> StringPortTypes =
            new(StringComparer.OrdinalIgnoreCase) { "string", "nstring", "text", "ntext" };

        /// <summary>
        /// Names of the sequence's table attributes as they appear in the definition; the lookups
        /// are done by these exact strings.
        /// </summary>
        private const string StartValueAttribute = "Start Value";
        private const string CurrentValueAttribute = "Current Value";
        private const string IncrementByAttribute = "Increment By";
        private const string EndValueAttribute = "End Value";
        private const string CycleAttribute = "Cycle";
        private const string ResetAttribute = "Reset";
        private const string IsCurrentValueSharedAttribute = "Is Current Value Shared";
        /// <summary>
        /// Port names matched ignoring case; the field's own casing is what gets stored on the
        /// transformation.
        /// </summary>
        private const string NextValPortName = "NEXTVAL";
        private const string CurrValPortName = "CURRVAL";

        /// <summary>
        /// Database type a source definition must report before a Source Qualifier's order is
        /// trusted.
        /// </summary>
        private const string SqlServerDatabaseType = "Microsoft SQL Server";

        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            // Matches only when the instance's transformation type text is exactly "Sequence",
            // case included; a missing type yields null and no match.
            return instance.TransformationType.Value?.Value.AsString() == "Sequence";
        }

        public Snowflake.SnowConvert.EtlToDbt.Models.Transformation CreateAndConfigure(InfPcInstanceElement instance, InformaticaProjectionContext context)
        {
            var transformation = new InfPcSequenceGeneratorTransformation();
            SetupDefaultProperties(instance, transformation, context);
            // Fan-out test: the name holds "__" and the text after the first "__" names another
            // instance of the mapping, ignoring case. For example, "SEQ__EXP_A" is a fan-out when
            // "EXP_A" exists. A null Mapping counts as no match.
            if (
                instance.GetName().Contains("__", StringComparison.Ordinal)
                && (
                    context.Mapping?.GetInstances()
                        .Any(i =>
                            i.GetName().Equals(
                                instance.GetName().Substring(
                                    instance.GetName().IndexOf("__", StringComparison.Ordinal)
                                        + "__".Length
                                ),
                                StringComparison.OrdinalIgnoreCase
                            )
                        ) ?? false
                )
            )
            {
                transformation.IsFanOut = true;
            }
            var lookupService = powrmartLookupServiceFactory.Create(context);
            // Without a resolvable definition the transformation keeps only its default properties
            // and the fan-out flag; no attributes, ports or row order are set.
            if (!lookupService.TryGetTransformationDefinition(
                instance,
                out var transformationDef,
                out var declarationName
            ))
            {
                return transformation;
            }

            transformation.DeclarationName = declarationName;
            var origin = lookupService.GetDeclaringOrigin(instance);
            transformation.DeclaringFolderName = origin?.FolderName;
            // Prefers the declaring origin's transformation name and falls back to the
            // definition's own name when the origin or its name is null.
            transformation.DeclaringDefinitionName = origin?.TransformationName
                ?? transformationDef.Name.Value.AsString();
            // Attributes must be read before ConfigureConsumerRowOrder, which depends on Reset,
            // Cycle and IsCurrentValueShared. Ports must be read first too, because the CURRVAL
            // check uses CurrValPortName.
            ExtractTableAttributes(transformationDef, transformation);
            ProcessTransformFields(transformationDef, transformation);
            ConfigureConsumerRowOrder(instance, transformation, context, lookupService);
            return transformation;
        }

        /// <summary>
        /// Row order is only worked out for a non-reusable sequence that resets, does not cycle, is
        /// not a fan-out copy and does not share its current value. Any other case returns before
        /// anything is set.
        /// </summary>
        private void ConfigureConsumerRowOrder(
            InfPcInstanceElement instance,
            InfPcSequenceGeneratorTransformation transformation,
            InformaticaProjectionContext context,
            IPowrmartLookupService lookupService)
        {
            if (transformation.IsReusable)
            {
                return;
            }
            if (!transformation.Reset || transformation.Cycle)
            {
                return;
            }
            if (transformation.IsFanOut || transformation.IsCurrentValueShared)
            {
                return;
            }
            // TryAdd keeps the first instance when two share a name ignoring case, so later
            // duplicates are unreachable by name.
            var byName = new Dictionary<string, InfPcInstanceElement>(StringComparer.OrdinalIgnoreCase);
            foreach (var pipelineInstance in context.PipelineContainer.GetInstances())
            {
                byName.TryAdd(pipelineInstance.GetName(), pipelineInstance);
            }
            var sequenceName = instance.GetName();

            // The sequence must feed exactly one distinct instance in this pipeline; several
            // consumers or an unknown name stop the inference.
            var consumers = lookupService.GetSuccessorInstances(instance).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (consumers.Count != 1 || !byName.TryGetValue(consumers[0], out var consumer))
            {
                return;
            }

            var consumerConnectors = lookupService.GetConnectorsToInstance(consumer).ToList();
            // If the consumer reads the CURRVAL port from this sequence, no row order is assigned.
            if (consumerConnectors.Any(connector =>
                    IsFromInstance(connector, sequenceName)
                    && string.Equals(connector.FromField.Value.AsString(), transformation.CurrValPortName, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            // Every input to the consumer that is not the sequence must come from one single
            // instance; two producers mean no single upstream order to follow.
            var producers = consumerConnectors
                .Where(connector => !IsFromInstance(connector, sequenceName))
                .Select(connector => connector.FromInstance.Value.AsString() ?? string.Empty)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            if (producers.Count != 1 || !byName.TryGetValue(producers[0], out var producer))
            {
                return;
            }

            // Walk upstream through order-preserving pass-through hops until a transformation
            // that determines the row order is reached.
            var path = new Stack<(InfPcInstanceElement Instance, InfPcTransformation Definition)>();
            // The walk is bounded by the number of instances, so a cycle of pass-through hops ends
            // the loop without setting any order instead of looping forever.
            while (path.Count <= byName.Count)
            {
                if (!lookupService.TryGetTransformationDefinition(producer, out var producerDef, out _))
                {
                    return;
                }

                var producerType = producer.TransformationType.Value?.Value.AsString() ?? string.Empty;
                // A pass-through hop keeps row order only if it has exactly one distinct
                // predecessor; the hop is pushed and the walk moves to that predecessor.
                if (PassthroughOrderPreservingTypes.Contains(producerType))
                {
                    var predecessors = lookupService
                        .GetPredecessorInstances(producer)
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .ToList();
                    if (
                        predecessors.Count != 1
                        || !byName.TryGetValue(predecessors[0], out var relayPredecessor)
                    )
                    {
                        return;
                    }

                    path.Push((producer, producerDef));
                    producer = relayPredecessor;
                    continue;
                }

                // A Source Qualifier over a single flat file is handled here, ahead of the switch
                // below, so its order comes from file position rather than from keys.
                if (string.Equals(producerType, "Source Qualifier", StringComparison.OrdinalIgnoreCase)
                    && ReadsOneFlatFile(producer, lookupService, byName))
                {
                    // The path is recorded only when every hop is an Expression; an empty path
                    // also passes.
                    if (path.All(hop => string.Equals(
                            hop.Instance.TransformationType.Value?.Value.AsString(),
                            "Expression",
                            StringComparison.OrdinalIgnoreCase)))
                    {
                        // Stack enumeration starts at the top, the hop nearest the source. For
                        // consumer <- E2 <- E1 <- SQ, E2 is pushed then E1, giving [SQ, E1, E2].
                        transformation.FileRowOrderPath = [producer.GetName(), .. path.Select(hop => hop.Instance.GetName())];
                    }
                    return;
                }

                // Any other producer type, including a non-order-preserving one, yields an empty
                // order, which is still assigned below.
                IReadOnlyList<OrderSpecifier> order = producerType switch
                {
                    SorterTransformationType => ResolveSorterRowOrder(producerDef),
                    "Source Qualifier" => ResolveSourceQualifierRowOrder(producer, producerDef, context, lookupService, byName),
                    _ => Array.Empty<OrderSpecifier>(),
                };
                // Keys are named after the producer's ports and must be translated hop by hop into
                // the names seen just upstream of the consumer.
                transformation.OrderSpecifiers = RenameDownHops(order, producer.GetName(), path, lookupService);
                return;
            }
        }

        private static IReadOnlyList<OrderSpecifier> ResolveSorterRowOrder(InfPcTransformation sorterDef)
        {
            // A case-insensitive or distinct Sorter yields no keys.
            if (IsCaseInsensitiveSorter(sorterDef) || IsDistinctSorter(sorterDef))
            {
                return Array.Empty<OrderSpecifier>();
            }
            return BuildSorterKeyOrder(sorterDef);
        }

        /// <summary>
        /// Trusts a Source Qualifier's order only when it has at least one source, every source
        /// definition reports SQL Server, and no recorded session run sets its own SQL query. It
        /// then reads keys from the sorted-port count or from the SQL override's ORDER BY.
        /// </summary>
        private IReadOnlyList<OrderSpecifier> ResolveSourceQualifierRowOrder(
            InfPcInstanceElement sourceQualifier,
            InfPcTransformation sourceQualifierDef,
            InformaticaProjectionContext context,
            IPowrmartLookupService lookupService,
            IReadOnlyDictionary<string, InfPcInstanceElement> instancesByName
        )
        {
            var sourceQualifierName = sourceQualifier.GetName();
            var sources = GetSourceInstances(sourceQualifier, lookupService, instancesByName);
            // Session instances recorded for this Source Qualifier in the sessions that drive the
            // current pipeline, matched by trimmed name ignoring case.
            var recordedSessionInstances = (
                    context.GetDrivingSessions(context.PipelineContainer.GetName()?.Trim() ?? string.Empty)
                    .SelectMany(session => session.TransformationInstances)
                    .Where(sessionInstance => string.Equals(
                        sessionInstance.SInstanceName?.Trim(),
                        sourceQualifierName,
                        StringComparison.OrdinalIgnoreCase))
                )
                .ToList();
            var sourceQualifierIsQueryWrite = recordedSessionInstances.Any(
                sessionInstance => !string.IsNullOrEmpty(
                    sessionInstance.Attributes.GetValueOrDefault("Sql Query")
                )
            );
            if (sources.Count == 0
                || sources.Any(source =>
                    !string.Equals(
                        lookupService
                            .GetSourceDefinition(source)
                               ?.DatabaseType.Value.AsString(),
                        SqlServerDatabaseType,
                        StringComparison.OrdinalIgnoreCase
                    )
                )
                || sourceQualifierIsQueryWrite
            )
            {
                return Array.Empty<OrderSpecifier>();
            }

            // Port name to data type, ignoring case; when a name repeats, the first field's type
            // wins.
            var portTypes = sourceQualifierDef.TransformFields
                .GroupBy(field => field.Name.Value.AsString() ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(
                    group => group.Key,
                    group => group.First().DataType.Value.AsString() ?? string.Empty,
                    StringComparer.OrdinalIgnoreCase
                );
            var sqlQuery = InformaticaProjectionHelper.GetAttributeValue(
                sourceQualifierDef.TableAttributes,
                "Sql Query"
            );
            IReadOnlyList<OrderSpecifier> sourceOrder;
            // With no SQL override, the order comes from the sorted ports declared on the
            // definition.
            if (string.IsNullOrWhiteSpace(sqlQuery))
            {
                // A missing attribute becomes an empty string, so any recorded run that states a
                // count then disagrees and clears the order.
                var sortedPorts = InformaticaProjectionHelper.GetAttributeValue(
                            sourceQualifierDef.TableAttributes,
                            "Number Of Sorted Ports"
                        )
                    ?.Trim() ?? string.Empty;
                sourceOrder = BuildSortedPortSpecifiers(sourceQualifierDef, portTypes.Keys.ToHashSet(StringComparer.OrdinalIgnoreCase));
                // A recorded run that disagrees with the declared sorted-port count yields no order.
                if (recordedSessionInstances.Any(
                        sessionInstance => sessionInstance.Attributes.TryGetValue(
                            "Number Of Sorted Ports",
                            out var recordedCount)
                        && !string.Equals(recordedCount.Trim(), sortedPorts, StringComparison.OrdinalIgnoreCase)))
                {
                    sourceOrder = Array.Empty<OrderSpecifier>();
                }
            }
            else
            {
                // The override is parsed as SQL Server and only its top-level ORDER BY is bound to
                // the Source Qualifier's port names.
                sourceOrder = InfPcLaggerOrderInferenceHelper.BindTopLevelOrderByToPorts(
                    sqlProcessor.ParseSqlQuery(sqlQuery, sourceQualifierName + ".sql", SourceLanguage.SqlServer),
                    sourceQualifierDef.TransformFields.Select(field => field.Name.Value.AsString() ?? string.Empty).ToList()
                );
            }
            // If any key is not a port, the whole order is dropped. Otherwise each key is rebuilt
            // with nulls treated as low, and as case-insensitive when its port is a string type.
            return sourceOrder.All(key => portTypes.ContainsKey(key.ColumnName))
                ? sourceOrder.Select(key => new OrderSpecifier(
                    key.ColumnName,
                    key.Direction,
                    true,
                    StringPortTypes.Contains(portTypes[key.ColumnName]))).ToList()
                : Array.Empty<OrderSpecifier>();
        }

        /// <summary>
        /// Pops hops nearest the sorted producer first. For each hop it follows the connector from
        /// the previous instance's field to the hop's field, and that field must be input/output.
        /// One unmatched key discards the whole order. An empty order returns at once.
        /// </summary>
        private static IReadOnlyList<OrderSpecifier> RenameDownHops(
            IReadOnlyList<OrderSpecifier> order,
            string sortedName,
            Stack<(InfPcInstanceElement Instance, InfPcTransformation Definition)> hops,
            IPowrmartLookupService lookupService)
        {
            var carried = order;
            var fromName = sortedName;
            while (carried.Count > 0 && hops.TryPop(out var hop))
            {
                var toConnectors = lookupService.GetConnectorsToInstance(hop.Instance)
                    .Where(connector => IsFromInstance(connector, fromName))
                    .ToList();
                var renamed = new List<OrderSpecifier>();
                foreach (var key in carried)
                {
                    // A key with no connector leaves toField null, and the field search below then
                    // finds no match, so the key counts as unmatched.
                    var toField = toConnectors.FirstOrDefault(connector =>
                        string.Equals(connector.FromField.Value.AsString(), key.ColumnName, StringComparison.OrdinalIgnoreCase))?.ToField.Value.AsString();
                    var upstreamField = hop.Definition.TransformFields.FirstOrDefault(field =>
                            string.Equals(field.Name.Value.AsString(), toField, StringComparison.OrdinalIgnoreCase));
                    if (upstreamField is null || !IsInputOutputField(upstreamField))
                    {
                        return Array.Empty<OrderSpecifier>();
                    }

                    renamed.Add(new OrderSpecifier(upstreamField.Name.Value.AsString(), key.Direction, key.NullTreatedLow, key.CaseInsensitive));
                }
                carried = renamed;
                // The next hop's connectors are matched against this hop's name, because the
                // renamed keys now carry this hop's port names.
                fromName = hop.Instance.GetName();
            }
            return carried;
        }

        private static bool ReadsOneFlatFile(
            InfPcInstanceElement sourceQualifier,
            IPowrmartLookupService lookupService,
            IReadOnlyDictionary<string, InfPcInstanceElement> instancesByName
        )
        {
            var sources = GetSourceInstances(sourceQualifier, lookupService, instancesByName);
            // True only for exactly one source instance, and only when the flat-file configurator
            // classifies that source as a flat file.
            return sources.Count == 1 && InfPcFlatFileSourceConfigurator.IsFlatFileSource(sources[0], lookupService);
        }

        private static List<InfPcInstanceElement> GetSourceInstances(
            InfPcInstanceElement sourceQualifier,
            IPowrmartLookupService lookupService,
            IReadOnlyDictionary<string, InfPcInstanceElement> instancesByName
        )
        {
            // Predecessor names absent from the pipeline map are skipped instead of failing.
            return lookupService.GetPredecessorInstances(sourceQualifier)
                .Where(instancesByName.ContainsKey)
                .Select(name => instancesByName[name])
                .ToList();
        }

        private static bool IsFromInstance(InfPcConnector connector, string instanceName)
        {
            return string.Equals(connector.FromInstance.Value.AsString(), instanceName, StringComparison.OrdinalIgnoreCase);
        }

        private void ExtractTableAttributes(
            InfPcTransformation transformationDef,
            InfPcSequenceGeneratorTransformation transformation
        )
        {
            // Each numeric attribute is applied only when it parses as a long; missing or
            // malformed text leaves the transformation's own value in place.
            if (long.TryParse(
                InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, StartValueAttribute),
                out var startValue
            ))
            {
                transformation.StartValue = startValue;
            }

            if (long.TryParse(
                InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, CurrentValueAttribute),
                out var currentValue
            ))
            {
                transformation.CurrentValue = currentValue;
            }

            if (long.TryParse(
                InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, IncrementByAttribute),
                out var incrementBy
            ))
            {
                // The increment is clamped to at least 1, so "0" or "-5" both become 1.
                transformation.IncrementBy = Math.Max(incrementBy, 1);
            }

            if (long.TryParse(
                InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, EndValueAttribute),
                out var endValue
            ))
            {
                transformation.EndValue = endValue;
            }

            var cycleRaw = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, CycleAttribute);
            // Each flag is true only for "YES" ignoring case; anything else, including a missing
            // attribute, is false.
            transformation.Cycle = string.Equals(cycleRaw, "YES", StringComparison.OrdinalIgnoreCase);

            var resetRaw = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, ResetAttribute);
            transformation.Reset = string.Equals(resetRaw, "YES", StringComparison.OrdinalIgnoreCase);

            var sharedRaw = InformaticaProjectionHelper.GetAttributeValue(transformationDef.TableAttributes, IsCurrentValueSharedAttribute);
            transformation.IsCurrentValueShared = string.Equals(sharedRaw, "YES", StringComparison.OrdinalIgnoreCase);
        }

        private void ProcessTransformFields(
            InfPcTransformation transformationDef,
            InfPcSequenceGeneratorTransformation transformation
        )
        {
            // Every field becomes a column with precision 0; only output ports are also added to
            // OutputColumns.
            foreach (var field in transformationDef.TransformFields)
            {
                var column = new Column
                {
                    Name = field.Name.Value.AsString(),
                    DataType = field.DataType.Value.AsString(),
                    Precision = 0,
                };

                var portType = field.PortType.Value.AsString();
                if (portType == OutputPortType)
                {
                    transformation.OutputColumns.Add(column);
                }

                // NEXTVAL and CURRVAL are found by name, not by port type, and keep the field's
                // original casing; if several fields match, the last one wins.
                if (string.Equals(field.Name.Value.AsString(), NextValPortName, StringComparison.OrdinalIgnoreCase))
                {
                    transformation.NextValPortName = column.Name;
                }

                if (string.Equals(field.Name.Value.AsString(), CurrValPortName, StringComparison.OrdinalIgnoreCase))
                {
                    transformation.CurrValPortName = column.Name;
                }

                transformation.Columns.Add(column);
            }
        }
    }
}
