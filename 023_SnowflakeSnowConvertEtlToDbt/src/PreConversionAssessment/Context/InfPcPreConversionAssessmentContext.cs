using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

/// <summary>
/// Compact per-file mining context for an Informatica PowerCenter <c>.xml</c> export.
/// </summary>
public class InfPcPreConversionAssessmentContext : EtlPreConversionAssessmentContext,
    IEtlMiningContext
{
    /// <summary>
    /// Creates a PowerCenter mining context that reports failures through the given handler.
    /// </summary>
    public InfPcPreConversionAssessmentContext(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
    }

    /// <summary>
    /// Creates a PowerCenter mining context without an exception handler.
    /// </summary>
    public InfPcPreConversionAssessmentContext() : base(null)
    {
    }

    /// <summary>
    /// The shared repository folders whose definitions this file's mappings may reference.
    /// </summary>
    public IReadOnlyList<InformaticaSharedFolderContents> SharedFolders { get; init; } = [];

    /// <summary>
    /// The folder currently being mined, set while visiting its mappings.
    /// </summary>
    public InfPcFolder? CurrentFolder { get; set; }

    /// <summary>
    /// The logger that reports Source Qualifier overrides which cannot be attributed.
    /// </summary>
    public ILogger? Logger { get; init; }

    /// <summary>
    /// The repository folders parsed from the file.
    /// </summary>
    public IReadOnlyList<InfPcFolder> Folders { get; init; } = [];

    /// <summary>
    /// The workflow currently being mined.
    /// </summary>
    public InfPcWorkflow? CurrentWorkflow { get; set; }

    /// <summary>
    /// Whether the object currently being mined is the primary object of a workflow.
    /// </summary>
    public bool IsWorkflowPrimary { get; set; }

    /// <summary>
    /// The name of the primary object of the workflow being mined.
    /// </summary>
    public string? WorkflowPrimaryName { get; set; }

    /// <summary>
    /// The mapping currently being mined, set while visiting its pipeline.
    /// </summary>
    public InfPcMapping? CurrentMapping { get; set; }

    /// <summary>
    /// The normalized name of the current folder.
    /// </summary>
    public string? NormalizedFolderName { get; set; }

    /// <summary>
    /// How many worklets deep the object currently being parsed sits.
    /// </summary>
    public int WorkletDepth { get; set; }

    /// <summary>
    /// The migration data service used to build the mining object key.
    /// </summary>
    public IMigrationDataService? MigrationDataService { get; init; }

    /// <summary>
    /// Creates the powrmart lookup service for an enclosing mapping or mapplet and its folder.
    /// </summary>
    public IPowrmartLookupServiceFactory? LookupServiceFactory { get; init; }

    private InfPcMapping? lookupServiceMapping;
    private IPowrmartLookupService? lookupService;
    private InfPcFlowServices? flowServices;
    private OverrideSchemaIndex? overrideSchemas;

    /// <summary>
    /// Embedded SQL dialect handler for PowerCenter.
    /// </summary>
    protected override IEtlEmbeddedSqlDialect? EmbeddedSqlDialect { get; } = new InfPcEmbeddedSqlDialect();

    /// <summary>
    /// The mining object key for the current mapping, or null when the mapping or the
    /// migration data service is unavailable.
    /// </summary>
    public string? MiningObjectKey =>
        CurrentMapping is not null && MigrationDataService is not null
            ? EtlTestbedPaths.GetMappingKey(MigrationDataService, ParentFilePath!)
            : null;

    /// <summary>
    /// The mining object key, used as the display identifier.
    /// </summary>
    public string? MiningObjectDisplayId => MiningObjectKey;

    /// <summary>
    /// The mining object type identifier for mappings.
    /// </summary>
    public string MiningObjectType => "MAPPING";

    /// <summary>
    /// Parses an Informatica filter condition into the shared branch-predicate markers.
    /// </summary>
    public IDecomposableExpr? ParseCondition(string expressionText) =>
        EtlBranchPredicate.ParseInfPc(expressionText);

    /// <summary>
    /// Parses an Informatica output-port expression for the dependency walker.
    /// </summary>
    public override IValueExpressionShape? ParseValueExpression(string expressionText)
        => ParseInfPcExpression(expressionText);

    /// <summary>
    /// Join-key origins come from walking the powrmart flow.
    /// </summary>
    protected override EtlJoinKeyOrigins JoinKeyOrigins => EtlJoinKeyOrigins.Walked;

    /// <summary>
    /// The definition services scoped to the current mapping and folder, recreated when the
    /// current mapping changes; null while no mapping is open.
    /// </summary>
    protected override IEtlMiningFlowServices? FlowServices
    {
        get
        {
            var mapping = CurrentMapping;
            var folder = CurrentFolder;
            var factory = LookupServiceFactory;
            if (mapping is null || folder is null || factory is null) return null;

            // The services are rebuilt only when the current mapping is a different object, so
            // their caches never outlive a mapping switch. A change to the folder alone keeps the
            // old services.
            if (flowServices is null || !ReferenceEquals(flowServices.Flow, mapping))
            {
                flowServices = new InfPcFlowServices(mapping, folder, SharedFolders, factory, OverrideSchemas);
            }

            return flowServices;
        }
    }

    /// <summary>
    /// The name of the string data type.
    /// </summary>
    public string StringDataType => "string";

    /// <summary>
    /// The name of the integer data type.
    /// </summary>
    public string IntegerDataType => "integer";

    /// <summary>
    /// The name of the decimal data type.
    /// </summary>
    public string DecimalDataType => "decimal";

    /// <summary>
    /// Resolves a PowerCenter port's source to its source definition and the field of the
    /// same name.
    /// </summary>
    public EtlMiningSourceColumn? ResolveSourceColumn(EtlMiningLink source)
    {
        if (source.Owner is not InfPcInstanceElement instance || LookupService is not { } lookup)
        {
            return null;
        }

        var definition = lookup.GetSourceDefinition(instance);
        // Fields are matched to the port by name, ignoring case. The first match wins.
        var port = definition?.SourceFields.FirstOrDefault(field =>
            string.Equals(field.Name.Value.AsString(), source.PortName, StringComparison.OrdinalIgnoreCase));
        if (definition is null || port is null)
        {
            return null;
        }

        return new EtlMiningSourceColumn(definition, port);
    }

    /// <summary>
    /// Maps an Informatica datatype to its Snowflake type.
    /// </summary>
    public string? MapToSnowflakeType(string? rawType) =>
        InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(rawType);

    /// <summary>
    /// PowerMart sources carry no connection.
    /// </summary>
    public EtlMiningSourceConnection? ResolveConnection(IEtlCompound node) => null;

    /// <summary>
    /// PowerCenter sources carry no file layout.
    /// </summary>
    public TestbedFlatFileLayout? ResolveFileLayout(IEtlMiningSchemaSource source) => null;

    #region Sources and Targets

    /// <summary>
    /// Resolves a relational target instance to its declared target name and the columns its
    /// connectors feed.
    /// </summary>
    public EtlMiningInsertTarget? ResolveInsertTarget(IEtlMiningComponent component)
    {
        // Flat-file targets and targets with an empty name are not insert targets.
        if (component is not InfPcInstanceElement instance
            || instance.GetMiningComponentRole() != EtlMiningComponentRole.TargetDefinition
            || LookupService is not { } lookup
            || lookup.GetTargetDefinition(instance) is not { FlatFile.HasValue: false } target
            || target.Name.Value.AsString() is not { Length: > 0 } name)
        {
            return null;
        }

        // Connectors with no destination field are skipped. Each remaining field name serves as
        // the feed key input, the column name and the display name.
        var consumedColumns = lookup.GetConnectorsToInstance(instance)
            .Select(connector => connector.ToField.Value.AsString())
            .Where(field => !string.IsNullOrEmpty(field))
            .Select(field => new EtlMiningConsumedColumn(instance.GetMiningFeedKey(field!), field!, field!))
            .ToList();

        return new EtlMiningInsertTarget(name, consumedColumns);
    }

    /// <summary>
    /// Resolves a filter instance's associated sources to relations over each source's
    /// override table and its source fields.
    /// </summary>
    public IReadOnlyList<EtlMiningFilterRelation>? ResolveFilterRelations(
        IEtlMiningComponent component, string filteredTable)
    {
        if (component is not InfPcInstanceElement instance
            || CurrentMapping is not { } mapping
            || LookupService is not { } lookup)
        {
            return null;
        }

        return AssociatedSourceDefinitions(instance, mapping, lookup).Select(source => new EtlMiningFilterRelation(
            OverrideSchemas.TableOf(source),
            source.SourceFields.ToList(),
            true,
            false)).ToList();
    }

    /// <summary>
    /// Resolves an associated source to its source qualifier's override table, or the
    /// declared name when that qualifier carries no override.
    /// </summary>
    public string ResolveMinedTableName(IEtlCompound table, string declaredName) =>
        table is InfPcSourceElement source ? OverrideSchemas.TableOf(source) : declaredName;

    #endregion

    #region Helpers

    /// <summary>
    /// Parses an Informatica expression, or returns null when it is blank or does not parse.
    /// </summary>
    public static InfExprExpression? ParseInfPcExpression(string expression)
    {
        if (string.IsNullOrWhiteSpace(expression))
        {
            return null;
        }

        try
        {
            // Any parse exception is treated as an expression that is not understood, so a
            // malformed expression yields null and does not abort the mining.
            return new InfExprParser().ParseExpr(expression, default);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// The lookup service for the current mapping and folder, recreated when the current
    /// mapping changes.
    /// </summary>
    private IPowrmartLookupService? LookupService
    {
        get
        {
            var mapping = CurrentMapping;
            var folder = CurrentFolder;
            var factory = LookupServiceFactory;

            if (mapping is null || folder is null || factory is null)
            {
                return null;
            }

            // The service is recreated only when the mapping object changes, by reference.
            // Switching folders under the same mapping reuses the service created for the earlier
            // folder.
            if (!ReferenceEquals(lookupServiceMapping, mapping))
            {
                lookupService = factory.Create(mapping, folder, SharedFolders);
                lookupServiceMapping = mapping;
            }

            return lookupService;
        }
    }

    /// <summary>
    /// The source definitions an instance is associated with, by source qualifier name.
    /// </summary>
    private static List<InfPcSourceElement> AssociatedSourceDefinitions(
        InfPcInstanceElement node, InfPcMapping mapping, IPowrmartLookupService service)
    {
        var definitions = new List<InfPcSourceElement>();

        foreach (var source in node.AssociatedSourceInstances)
        {
            var name = source.Name.Value.AsString();
            if (string.IsNullOrEmpty(name))
            {
                continue;
            }

            // Associated source instances are matched to the mapping's instances by name, ignoring
            // case. Names that are unresolved or empty are dropped without notice.
            var instance = mapping.Instances.FirstOrDefault(instance =>
                string.Equals(instance.GetName(), name, StringComparison.OrdinalIgnoreCase));

            if (instance is not null && service.GetSourceDefinition(instance) is { } definition)
            {
                definitions.Add(definition);
            }
        }

        return definitions;
    }

    #endregion

    #region Override schemas

    /// <summary>
    /// The Source Qualifier table overrides of the file's folders.
    /// </summary>
    private OverrideSchemaIndex OverrideSchemas =>
        overrideSchemas ??= LookupServiceFactory is { } factory
            ? OverrideSchemaIndex.Build(Folders, SharedFolders, factory, EmbeddedSql, Logger, ParentFilePath!)
            : OverrideSchemaIndex.Empty;

    /// <summary>
    /// The qualified table spellings a file's Source Qualifier SQL overrides read, keyed by the
    /// associated source definition and by the name of a declared target.
    /// </summary>
    private sealed class OverrideSchemaIndex
    {
        /// <summary>
        /// An index holding no overrides.
        /// </summary>
        internal static OverrideSchemaIndex Empty { get; } = new(
            new Dictionary<InfPcSourceElement, string>(ReferenceEqualityComparer.Instance),
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));

        private readonly Dictionary<InfPcSourceElement, string> sources;
        private readonly Dictionary<string, string> targets;

        /// <summary>
        /// Mapping parameter and variable references (<c>$$NAME.</c>) used as a qualifier in
        /// override SQL; such a qualifier is resolved at run time and states no schema.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex
            MappingVariableQualifierPattern = new(@"\$\$(\w+)\.",
                System.Text.RegularExpressions.RegexOptions.Compiled);

        private OverrideSchemaIndex(
            Dictionary<InfPcSourceElement, string> sources,
            Dictionary<string, string> targets)
        {
            this.sources = sources;
            this.targets = targets;
        }

        /// <summary>
        /// Collects the Source Qualifier overrides of every mapping of the file's folders.
        /// </summary>
        public static OverrideSchemaIndex Build(
            IEnumerable<InfPcFolder> folders,
            IReadOnlyList<InformaticaSharedFolderContents> sharedFolders,
            IPowrmartLookupServiceFactory lookupServiceFactory,
            IEtlEmbeddedSqlParser? embeddedSql,
            ILogger? logger,
            string filePath)
        {
            // Sources are keyed by reference, so two definitions that have the same name in
            // different folders keep separate spellings.
            var sources = new Dictionary<InfPcSourceElement, HashSet<string>>(ReferenceEqualityComparer.Instance);
            var targets = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
            var memberFolders = folders.ToList();
            // Target names come from the file's folders and from the shared folders. That lets an
            // override spelling be attributed to a target declared in either. A target without a
            // name adds an empty entry, which no bare table name is expected to match.
            var targetNames = new HashSet<string>(memberFolders
                .SelectMany(folder => folder.Targets)
                .Concat(sharedFolders.SelectMany(shared => shared.Element.Targets))
                .Select(target => target.Name.Value.AsString() ?? string.Empty),
                StringComparer.OrdinalIgnoreCase);
            foreach (var folder in memberFolders)
            {
                foreach (var mapping in folder.Mappings)
                {
                    // Each mapping gets its own lookup service, because definitions resolve
                    // against the mapping and its folder. The cached context service is scoped to
                    // the current mapping only.
                    var service = lookupServiceFactory.Create(mapping, folder, sharedFolders);
                    foreach (var instance in mapping.Instances)
                    {
                        // Only configurable-read instances with a non-blank source query are
                        // indexed. Every other instance contributes nothing.
                        if (instance.GetMiningComponentRole() != EtlMiningComponentRole.SourceQualifier
                            || DefinitionOf(instance, mapping, folder, service) is not IEtlMiningSqlSource qualifier
                            || qualifier.GetMiningSourceQuery() is not { } query
                            || string.IsNullOrWhiteSpace(query))
                        {
                            continue;
                        }

                        var tables = EtlEmbeddedSqlReader.TablesFromSqlCommand(query, embeddedSql);
                        if (tables.Count == 0)
                        {
                            continue;
                        }

                        // Variable names are matched against the raw query text, because the table
                        // list returned by the reader no longer shows which qualifiers were "$$"
                        // references.
                        var mappingVariables = MappingVariableQualifierPattern
                            .Matches(query).Select(match => match.Groups[1].Value);
                        var spellings = StatedSpellings(tables, mappingVariables);
                        var associated = AssociatedSourceDefinitions(instance, mapping, service);
                        foreach (var source in associated)
                        {
                            var bare = source.Name.Value.AsString() ?? string.Empty;
                            // Only a single read table whose bare name equals the source's name
                            // gives that source an override. None leaves the declared identity,
                            // and several make the read ambiguous, so both cases are logged and
                            // skipped.
                            var matches = tables
                                .Where(table => string.Equals(
                                    EtlTestbedPaths.BareTableName(table), bare, StringComparison.OrdinalIgnoreCase))
                                .ToList();

                            if (matches.Count == 0)
                            {
                                logger?.LogWarning(
                                    "[Testbed] Source Qualifier '{Instance}' of mapping '{Mapping}' in '{File}' reads no table named '{Source}', its associated source; the source keeps its declared identity '{Declared}'.",
                                    instance.GetMiningInstanceName(),
                                    mapping.Name.Value.AsString(),
                                    filePath,
                                    bare,
                                    source.GetMiningTableName(EtlMiningTablePurpose.Source));
                                continue;
                            }

                            if (matches.Count > 1)
                            {
                                logger?.LogWarning(
                                    "[Testbed] Source Qualifier '{Instance}' of mapping '{Mapping}' in '{File}' reads several tables named '{Source}' ({Spellings}); its associated source keeps its declared identity '{Declared}'.",
                                    instance.GetMiningInstanceName(),
                                    mapping.Name.Value.AsString(),
                                    filePath,
                                    bare,
                                    string.Join(", ", matches),
                                    source.GetMiningTableName(EtlMiningTablePurpose.Source));
                                continue;
                            }

                            // All stated spellings with the source's bare name are collected, not
                            // only the matched one. A source reached from several qualifiers can
                            // gather conflicting spellings, which Single then rejects.
                            foreach (var spelling in spellings.Where(spelling => string.Equals(
                                         EtlTestbedPaths.BareTableName(spelling), bare, StringComparison.OrdinalIgnoreCase)))
                            {
                                Add(sources, source, spelling);
                            }
                        }

                        // Spellings naming a declared target that is not one of the associated
                        // sources are recorded as that target's override.
                        foreach (var spelling in spellings.Where(spelling =>
                                     targetNames.Contains(EtlTestbedPaths.BareTableName(spelling))
                                     && !associated.Any(source => string.Equals(
                                         source.Name.Value.AsString(),
                                         EtlTestbedPaths.BareTableName(spelling),
                                         StringComparison.OrdinalIgnoreCase))))
                        {
                            Add(targets, EtlTestbedPaths.BareTableName(spelling), spelling);
                        }
                    }
                }
            }

            // Spellings are gathered across every mapping before any is chosen. A table read under
            // two schemas anywhere in the file then falls back to its declared identity instead of
            // depending on the order of the mappings.
            var resolvedSources = new Dictionary<InfPcSourceElement, string>(ReferenceEqualityComparer.Instance);
            foreach (var (source, spellings) in sources)
            {
                var declared = source.GetMiningTableName(EtlMiningTablePurpose.Source);
                var resolved = Single(spellings, declared, logger, filePath);

                // A spelling only becomes the override when it adds something. Its qualifier has
                // to clash with the declared one, or the declared name has to be unqualified.
                // Otherwise TableOf keeps returning the declared name.
                if (resolved is not null && Restates(resolved, declared))
                {
                    resolvedSources[source] = resolved;
                }
            }

            var resolvedTargets = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (name, spellings) in targets)
            {
                if (Single(spellings, name, logger, filePath) is { } spelling)
                {
                    resolvedTargets[name] = spelling;
                }
            }

            // An index that resolved nothing shares the Empty instance, so lookups against it
            // always return the declared names.
            return resolvedSources.Count == 0 && resolvedTargets.Count == 0
                ? Empty
                : new OverrideSchemaIndex(resolvedSources, resolvedTargets);
        }

        /// <summary>
        /// The table a source's reads resolve to: its override when its Source Qualifier carries
        /// one, otherwise the declared name.
        /// </summary>
        public string TableOf(InfPcSourceElement source) =>
            sources.TryGetValue(source, out var table) ? table : source.GetMiningTableName(EtlMiningTablePurpose.Source);

        /// <summary>
        /// The spelling a target resolves to when some Source Qualifier's override SQL names it,
        /// or the name itself when the export states none.
        /// </summary>
        public string TargetOf(string targetName) =>
            targets.TryGetValue(targetName, out var spelling) ? spelling : targetName;

        private static InfPcTransformation? DefinitionOf(
            InfPcInstanceElement instance, InfPcMapping mapping, InfPcFolder folder, IPowrmartLookupService service)
        {
            if (service.TryGetTransformationDefinition(instance, out var definition, out _))
            {
                return definition;
            }

            // Falls back to a definition with the same name in the mapping and then the folder,
            // ignoring case, when the lookup service cannot resolve the instance.
            var name = instance.TransformationName.Value?.Value.AsString();
            return string.IsNullOrEmpty(name)
                ? null
                : mapping.GetTransformations().Concat(folder.Transformations).FirstOrDefault(candidate =>
                    string.Equals(candidate.Name.Value.AsString(), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Whether a spelling is kept as a source's override: its qualifier is not compatible
        /// with the declared name's, or the declared name states no qualifier.
        /// </summary>
        private static bool Restates(string spelling, string declared) =>
            !EtlTableNameCanonicalizer.QualifierCompatible(spelling, declared)
            || !declared.Contains('.', StringComparison.Ordinal);

        /// <summary>
        /// The qualified spellings of the tables read, with bracketed segments unwrapped: all but
        /// the last segment are qualifiers, and a table that is unqualified or qualified by a
        /// mapping variable states no spelling.
        /// </summary>
        private static List<string> StatedSpellings(
            IReadOnlyList<string> read, IEnumerable<string> mappingVariables)
        {
            // A qualifier is matched against the variable names ignoring case, so "$$Schema"
            // excludes the qualifier "SCHEMA".
            var owners = new HashSet<string>(mappingVariables, StringComparer.OrdinalIgnoreCase);
            var spellings = new List<string>();
            foreach (var table in read)
            {
                var segments = table.Split('.').Select(segment =>
                    OperandNames.Unbracketed(segment) ?? segment).ToArray();
                // The range drops the last segment. For "DB.SALES.ORDERS" the qualifiers are "DB"
                // and "SALES", and a single-segment name gets an empty qualifier array.
                var qualifiers = segments[..^1];
                // A qualifier that is a mapping variable is left out, so "$$SCHEMA.ORDERS" adds no
                // spelling, while "SALES.[ORDERS]" adds "SALES.ORDERS". A bare "ORDERS" has no
                // qualifier and adds nothing either.
                if (qualifiers.Length > 0 && !qualifiers.Any(owners.Contains))
                {
                    spellings.Add(string.Join('.', segments));
                }
            }
            return spellings;
        }

        private static void Add<TKey>(Dictionary<TKey, HashSet<string>> spellings, TKey key, string spelling)
        {
            if (!spellings.TryGetValue(key, out var set))
            {
                set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                spellings[key] = set;
            }

            set.Add(spelling);
        }

        /// <summary>
        /// The single spelling of a set, or null -- logged -- when the file states several ways
        /// to read the same table.
        /// </summary>
        private static string? Single(
            HashSet<string> spellings, string declared, ILogger? logger, string filePath)
        {
            // An empty set also falls through to here. That does not happen for sets built by Add,
            // which always add a spelling when they create a set.
            if (spellings.Count == 1)
            {
                return spellings.First();
            }

            logger?.LogWarning(
                "[Testbed] Source Qualifier overrides in '{File}' read '{Declared}' under several schemas ({Spellings}); it keeps its declared identity.",
                filePath,
                declared,
                string.Join(", ", spellings.Order(StringComparer.OrdinalIgnoreCase)));
            return null;
        }
    }

    /// <summary>
    /// Per-mapping cached definition lookups, see <see cref="FlowServices"/>.
    /// </summary>
    private sealed class InfPcFlowServices : IEtlMiningFlowServices
    {
        /// <summary>
        /// Constant words of the PowerCenter expression language.
        /// </summary>
        private static readonly string[] ConstantWords = ["NULL", "TRUE", "FALSE"];

        /// <summary>
        /// The services of one flow: its container, its folder, and the lookups resolving
        /// against it.
        /// </summary>
        private sealed record FlowScope(IInfPcPipelineContainer Container, InfPcFolder Folder, IPowrmartLookupService Service);

        private readonly InfPcMapping mapping;
        private readonly InfPcFolder folder;
        private readonly IReadOnlyList<InformaticaSharedFolderContents> sharedFolders;
        private readonly IPowrmartLookupServiceFactory lookupServiceFactory;
        private readonly OverrideSchemaIndex overrideSchemas;

        private readonly Dictionary<IEtlMiningFlow, FlowScope> scopes =
            new(ReferenceEqualityComparer.Instance);

        public InfPcFlowServices(
            InfPcMapping mapping,
            InfPcFolder folder,
            IReadOnlyList<InformaticaSharedFolderContents> sharedFolders,
            IPowrmartLookupServiceFactory lookupServiceFactory,
            OverrideSchemaIndex overrideSchemas)
        {
            this.mapping = mapping;
            this.folder = folder;
            this.sharedFolders = sharedFolders;
            this.lookupServiceFactory = lookupServiceFactory;
            this.overrideSchemas = overrideSchemas;
            // The mapping's scope is registered first. ResolveDefinition, ResolveSource and
            // ResolveSubFlow return null for any flow that has not been registered, and mapplets
            // are added later by ResolveSubFlow.
            scopes[mapping] = new FlowScope(mapping, folder, lookupServiceFactory.Create(mapping, folder, sharedFolders));

            var service = lookupServiceFactory.Create(mapping, folder, sharedFolders);
            var instances = mapping.GetInstances();
            // The tiers are lambdas, so each candidate list is built only when a resolver asks for
            // that tier, and they are consulted in the order they are listed.
            TableNameTiers =
            [
                () => SourceCandidates(instances
                    .Where(instance => IsType(instance, "Source Definition"))
                    .Select(service.GetSourceDefinition)),
                () => SourceCandidates(folder.Sources),
                () => SourceCandidates(sharedFolders.SelectMany(shared => shared.Element.Sources)),
                () => TargetCandidates(instances
                    .Where(instance => IsType(instance, "Target Definition"))
                    .Select(service.GetTargetDefinition)
                    .Concat(folder.Targets)
                    .Concat(sharedFolders.SelectMany(shared => shared.Element.Targets))),
            ];
        }

        /// <summary>
        /// The mapping these services are scoped to.
        /// </summary>
        public IEtlMiningLineageScope Flow => mapping;

        /// <summary>
        /// The constant words the flow's expressions carry.
        /// </summary>
        public IReadOnlyCollection<string> ValueConstantWords => ConstantWords;

        /// <summary>
        /// The table name candidates of each resolution tier, evaluated on demand: the mapping's
        /// source instances, the folder's sources, the shared folders' sources, then the targets.
        /// </summary>
        public IReadOnlyList<Func<IEnumerable<EtlTableNameCandidate>>> TableNameTiers { get; }

        /// <summary>
        /// Resolves an instance to its transformation definition through its flow's lookup
        /// service, falling back to a definition of the same name in the container or its folder.
        /// </summary>
        public IEtlMiningDefinition? ResolveDefinition(IEtlMiningFlow flow, IEtlMiningFlowComponent component)
        {
            if (component is not InfPcInstanceElement instance
                || !scopes.TryGetValue(flow, out var scope))
            {
                return null;
            }

            if (scope.Service.TryGetTransformationDefinition(instance, out var definition, out _))
            {
                return definition;
            }

            var name = instance.TransformationName.Value?.Value.AsString();
            return string.IsNullOrEmpty(name)
                ? null
                : FindByName(scope.Container.GetTransformations(), name)
                  ?? FindByName(scope.Folder.Transformations, name);
        }

        /// <summary>
        /// Resolves an instance to its source definition, as the lookup services do.
        /// </summary>
        public IEtlMiningSchemaSource? ResolveSource(IEtlMiningFlow flow, IEtlMiningFlowComponent component)
        {
            return component is InfPcInstanceElement instance && scopes.TryGetValue(flow, out var scope)
                ? scope.Service.GetSourceDefinition(instance)
                : null;
        }

        /// <summary>
        /// Resolves a mapplet instance to its mapplet, searching the flow's folder, the shared
        /// folders and the mapping's folder, and registers the mapplet's scope.
        /// </summary>
        public IEtlMiningSubFlow? ResolveSubFlow(IEtlMiningFlow flow, IEtlMiningFlowComponent component)
        {
            if (component is not InfPcInstanceElement instance || !scopes.TryGetValue(flow, out var parent))
            {
                return null;
            }

            // When the instance names no transformation, its own instance name is used as the
            // mapplet name.
            var name = instance.TransformationName.Value?.Value.AsString() ?? instance.GetMiningInstanceName();
            // The flow's own folder is searched first, then the shared folders excluding that
            // folder, and finally the mapping's folder when it differs. This lets a nested mapplet
            // find definitions beside the one that contains it.
            var folders = new List<InfPcFolder> { parent.Folder };
            folders.AddRange(sharedFolders
                .Select(shared => shared.Element)
                .Where(element => element != parent.Folder));

            if (parent.Folder != folder)
            {
                folders.Add(folder);
            }

            var mapplet = InfPcAstUtilities.FindMappletByName(folders, parent.Folder, name).Item1;
            if (mapplet is null)
            {
                return null;
            }

            // The mapplet's scope uses the folder that actually declares it, so lookups inside the
            // mapplet resolve against that folder and not against the caller's.
            var declaring = folders.FirstOrDefault(candidate => candidate.Mapplets.Contains(mapplet)) ?? parent.Folder;
            scopes[mapplet] = new FlowScope(mapplet, declaring, lookupServiceFactory.Create(mapplet, declaring, sharedFolders));
            return mapplet;
        }

        /// <summary>
        /// Resolves the source definitions an instance is associated with, against the mapping's
        /// own instances and lookup service.
        /// </summary>
        public IReadOnlyList<EtlMiningAssociatedSource> ResolveAssociatedSources(IEtlMiningFlowComponent component)
        {
            if (component is not InfPcInstanceElement instance)
            {
                return [];
            }

            // Associated sources always resolve against the top-level mapping, whatever flow the
            // component belongs to.
            return AssociatedSourceDefinitions(instance, mapping, scopes[mapping].Service)
                .Select(source => new EtlMiningAssociatedSource(
                    overrideSchemas.TableOf(source),
                    source.Name.Value.AsString()))
                .ToList();
        }

        private static bool IsType(InfPcInstanceElement instance, string type) =>
            InfPcTransformationTypes.Matches(instance.TransformationType.Value?.Value.AsString(), type);

        private static InfPcTransformation? FindByName(IEnumerable<InfPcTransformation> definitions, string name) =>
            definitions.FirstOrDefault(definition => string.Equals(
                definition.Name.Value.AsString(), name, StringComparison.OrdinalIgnoreCase));

        private List<EtlTableNameCandidate> SourceCandidates(IEnumerable<InfPcSourceElement?> definitions)
        {
            var candidates = new List<EtlTableNameCandidate>();
            foreach (var definition in definitions)
            {
                if (definition is not null)
                {
                    candidates.Add(new EtlTableNameCandidate(overrideSchemas.TableOf(definition), definition));
                }
            }

            return candidates;
        }

        private List<EtlTableNameCandidate> TargetCandidates(IEnumerable<InfPcTarget> targets)
        {
            var candidates = new List<EtlTableNameCandidate>();
            foreach (var target in targets)
            {
                var name = target?.Name.Value.AsString();
                if (!string.IsNullOrEmpty(name))
                {
                    // Target candidates carry no source definition, and their name is replaced by
                    // a spelling stated in an override when one exists.
                    candidates.Add(new EtlTableNameCandidate(overrideSchemas.TargetOf(name!), null));
                }
            }

            return candidates;
        }
    }

    #endregion
}
