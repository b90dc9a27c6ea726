/*
 * Builds a SourceQualifier model from a PowerCenter instance of type Source Qualifier. After the
 * base defaults, a successful definition lookup supplies the declaration name, columns split by
 * port type, and the SQL-related table attributes. Three context-driven passes follow whether or
 * not that lookup succeeded. They read session SQL overrides from the mapping's driving sessions,
 * source override edges computed by InfPcSessionOverrideLineage, and flat file settings when an
 * associated source is a flat file. Session-level results are written through InfPcSession() on
 * the model.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

using System.ComponentModel.Composition;
using System.Linq;
using EtlToDbt.Models;
using EtlToDbt.Models.Columns;
using EtlToDbt.Services.Interfaces;
using EtlToDbt.Utils;
using InfPc.AST;
using InfPowerCenter;
using Transformations.Common;
using EtlToDbt.Context;

[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class SourceQualifierTransformationConfigurator : BaseInformaticaPowerCenterConfigurator,
    ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    [ImportingConstructor]
    public SourceQualifierTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        // The comparison is exact and case-sensitive, unlike the sorter check.
        return instance.TransformationType.Value?.Value.AsString() == "Source Qualifier";
    }

    public Models.Transformation CreateAndConfigure(InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext)
    {
        var sourceQualifier = new SourceQualifier();

        SetupDefaultProperties(instance, sourceQualifier, projectionContext);
        var powrmartService = powrmartLookupServiceFactory.Create(projectionContext);
        if (powrmartService.TryGetTransformationDefinition(instance, out var transformationDef,
            out var declarationName))
        {
            sourceQualifier.DeclarationName = declarationName;
            ConfigureColumns(transformationDef, sourceQualifier);
            ConfigureTableAttributes(transformationDef, sourceQualifier);
        }

        // These passes run even when the definition lookup failed, so a qualifier with no columns
        // can still carry session overrides, override edges or flat file data.
        ConfigureSessionOverrides(instance, sourceQualifier, projectionContext);
        ConfigureSessionSourceTableOverrides(instance, sourceQualifier, projectionContext);

        ConfigureFlatFileSource(instance, sourceQualifier, projectionContext);

        return sourceQualifier;
    }

    private void ConfigureColumns(InfPcTransformation transformationDef, SourceQualifier sourceQualifierTransformation)
    {
        var columns = new List<Column>();
        var inputColumns = new List<Column>();
        var outputColumns = new List<Column>();

        // Fields without a name are dropped. The port type is tested by substring, so a value
        // containing both the input and output markers puts the column in both lists, while a
        // value containing neither leaves it only in Columns.
        foreach (var field in transformationDef.TransformFields)
        {
            var column = CreateColumnFromField(field);
            if (column == null)
            {
                continue;
            }

            columns.Add(column);
            var portType = field.PortType.Value?.AsString() ?? string.Empty;
            if (portType.Contains(InputPortType))
            {
                inputColumns.Add(column);
            }

            if (portType.Contains(OutputPortType))
            {
                outputColumns.Add(column);
            }
        }

        // New lists are assigned, replacing whatever lists the model already held.
        sourceQualifierTransformation.Columns = columns;
        sourceQualifierTransformation.InputColumns = inputColumns;
        sourceQualifierTransformation.OutputColumns = outputColumns;
    }

    /// <summary>
    /// Returns null for a missing or empty name, which tells ConfigureColumns to skip the field.
    /// </summary>
    private Column? CreateColumnFromField(InfPcTransformField field)
    {
        var name = field.Name.Value?.AsString();
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        var dataType = field.DataType.Value?.AsString() ?? DefaultDataType;
        // The parsed precision is kept only as DeclaredPrecision, which stays null when
        // unparsable, while Precision is fixed at 0.
        int? declaredPrecision = null;
        if (int.TryParse(field.Precision.Value?.AsString(), out var parsedPrecision))
        {
            declaredPrecision = parsedPrecision;
        }

        return new Column
        {
            Name = name,
            DataType = dataType,
            Precision = 0,
            DeclaredPrecision = declaredPrecision
        };
    }

    private void ConfigureTableAttributes(InfPcTransformation transformationDef,
        SourceQualifier sourceQualifierTransformation)
    {
        // Without attributes, every SQL property and SelectDistinct keeps its existing value.
        if (transformationDef.TableAttributes == null)
            return;

        // If an attribute name repeats, its last occurrence wins. Keys are compared case-sensitively.
        var attributesDict = transformationDef.TableAttributes
            .Where(attr => attr.Name.Value?.AsString() != null)
            .GroupBy(attr => attr.Name.Value.AsString() ?? string.Empty)
            .ToDictionary(
                group => group.Key,
                group => group.Last().Value.Value?.AsString() ?? string.Empty
            );

        // A missing attribute becomes an empty string; because keys are case-sensitive, an
        // attribute named "sql query" would not be found.
        sourceQualifierTransformation.SqlQuery = attributesDict.GetValueOrDefault("Sql Query", string.Empty);
        sourceQualifierTransformation.PreSql = attributesDict.GetValueOrDefault("Pre SQL", string.Empty);
        sourceQualifierTransformation.PostSql = attributesDict.GetValueOrDefault("Post SQL", string.Empty);
        sourceQualifierTransformation.UserDefinedJoin =
            attributesDict.GetValueOrDefault("User Defined Join", string.Empty);
        sourceQualifierTransformation.SourceFilter = attributesDict.GetValueOrDefault("Source Filter", string.Empty);

        // The NO default means only an explicit YES, in any case, turns SelectDistinct on.
        var selectDistinct = attributesDict.GetValueOrDefault("Select Distinct", "NO");
        sourceQualifierTransformation.SelectDistinct = "YES".Equals(selectDistinct, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Searches the driving sessions of the current mapping for a Source Qualifier instance with
    /// the same trimmed name, ignoring case, that has at least one non-empty SQL override. It
    /// copies those overrides plus the session, workflow and folder names onto the model and stops
    /// at the first such match.
    /// </summary>
    private static void ConfigureSessionOverrides(
        InfPcInstanceElement instance,
        SourceQualifier sourceQualifier,
        InformaticaProjectionContext projectionContext)
    {
        var sqInstanceName = instance.Name.Value?.AsString()?.Trim();
        var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();
        // Without both names no instance can match, so the model is left unchanged.
        if (string.IsNullOrEmpty(sqInstanceName) || string.IsNullOrEmpty(mappingName))
            return;

        foreach (var session in projectionContext.GetDrivingSessions(mappingName))
        {
            foreach (var ti in session.TransformationInstances)
            {
                // This type check is exact and case-sensitive.
                if (ti.TransformationType != "Source Qualifier")
                    continue;

                if (!string.Equals(ti.SInstanceName?.Trim(), sqInstanceName, StringComparison.OrdinalIgnoreCase))
                    continue;

                var attributes = ti.Attributes;
                var sqlQueryOverride = attributes.GetValueOrDefault("Sql Query", string.Empty);
                var preSqlOverride = attributes.GetValueOrDefault("Pre SQL", string.Empty);
                var postSqlOverride = attributes.GetValueOrDefault("Post SQL", string.Empty);

                // A matching instance that has no overrides is skipped, so the search carries on
                // into later instances and sessions.
                if (string.IsNullOrEmpty(sqlQueryOverride) &&
                    string.IsNullOrEmpty(preSqlOverride) &&
                    string.IsNullOrEmpty(postSqlOverride))
                    continue;

                // Dynamic binding is flagged only once at least one override is known to exist.
                sourceQualifier.InfPcSession().NeedsDynamicBinding = true;
                sourceQualifier.InfPcSession().SessionName = session.SessionName?.Trim();
                sourceQualifier.InfPcSession().OrchestratorName = session.WorkflowName?.Trim();
                sourceQualifier.InfPcSession().FolderName = projectionContext.Folder.Name?.SanitizeElementName();

                // Only non-empty overrides are written, leaving the others at their earlier
                // values.
                if (!string.IsNullOrEmpty(sqlQueryOverride))
                    sourceQualifier.InfPcSession().SessionSqlQueryOverride = sqlQueryOverride;

                if (!string.IsNullOrEmpty(preSqlOverride))
                    sourceQualifier.InfPcSession().SessionPreSql = preSqlOverride;

                if (!string.IsNullOrEmpty(postSqlOverride))
                    sourceQualifier.InfPcSession().SessionPostSql = postSqlOverride;

                // The first match wins; later sessions are never consulted.
                return;
            }
        }
    }

    /// <summary>
    /// Appends the edges that InfPcSessionOverrideLineage computes for this qualifier across the
    /// driving sessions. It passes the source instances of the mapping indexed by name and a null
    /// dialect, and does nothing without a mapping name and a mapping.
    /// </summary>
    private void ConfigureSessionSourceTableOverrides(
        InfPcInstanceElement instance,
        SourceQualifier sourceQualifier,
        InformaticaProjectionContext projectionContext)
    {
        var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();
        var mapping = projectionContext.Mapping;
        if (string.IsNullOrEmpty(mappingName) || mapping == null)
            return;

        var lookupService = powrmartLookupServiceFactory.Create(projectionContext);
        var sourceInstancesByName = InfPcSessionOverrideLineage.BuildSourceInstancesByName(mapping);
        var folderName = projectionContext.Folder.Name?.SanitizeElementName() ?? string.Empty;

        // The qualifier name is trimmed, and becomes empty when missing.
        var sqName = instance.Name.Value.AsString()?.Trim() ?? string.Empty;
        sourceQualifier.InfPcSession().SessionOverrideEdges.AddRange(
            InfPcSessionOverrideLineage.EnumerateSourceOverrideEdges(
                instance,
                projectionContext.GetDrivingSessions(mappingName),
                folderName,
                sqName,
                dialect: null,
                sourceInstancesByName,
                lookupService));
    }

    /// <summary>
    /// For each associated source, the method scans the mapping for a Source Definition instance
    /// with the same name, ignoring case. It treats that instance as a flat file when its DBD name
    /// is FlatFile or its definition's database type is Flat File. The first such source builds
    /// FlatFileSource, and the method returns.
    /// </summary>
    private void ConfigureFlatFileSource(
        InfPcInstanceElement instance,
        SourceQualifier sq,
        InformaticaProjectionContext context)
    {
        foreach (var src in instance.AssociatedSourceInstances)
        {
            var sourceName = src.Name.Value.AsString();
            // A null mapping makes every source skip, so FlatFileSource stays unset.
            if (string.IsNullOrEmpty(sourceName) || context.Mapping == null)
                continue;

            foreach (var mapInstance in context.Mapping.Instances)
            {
                if (!string.Equals(mapInstance.TransformationType.Value?.Value.AsString(),
                        "Source Definition",
                        StringComparison.OrdinalIgnoreCase) ||
                    !string.Equals(mapInstance.Name.Value.AsString(), sourceName, StringComparison.OrdinalIgnoreCase))
                    continue;

                var dbdName = mapInstance.DbdName.Value?.Value.AsString();
                // A fresh lookup service is created for each name-matched instance; an instance
                // whose source definition cannot be found is passed over.
                if (!powrmartLookupServiceFactory.Create(context)
                    .TryGetSourceDefinition(mapInstance, out var infPcSourceDef, out var sourceDeclarationName)) continue;
                if (!string.Equals(dbdName, "FlatFile",
                        StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(infPcSourceDef.DatabaseType.Value.AsString(), "Flat File",
                        StringComparison.OrdinalIgnoreCase)) continue;

                sq.FlatFileSource = InfPcFlatFileSourceConfigurator.BuildFromSourceDefinition(infPcSourceDef, sourceDeclarationName);
                // The instance name is set on the built object before the two session population
                // steps receive it.
                sq.FlatFileSource.SourceInstanceName = mapInstance.Name.Value.AsString()?.Trim();

                InfPcFlatFileSourceConfigurator.PopulateSessionSourceFileName(mapInstance, sq.FlatFileSource, context);
                InfPcFlatFileSourceConfigurator.PopulateSessionFlatFileMetadata(mapInstance, sq.FlatFileSource, context);
                // Any further flat file sources are ignored.
                return;
            }
        }
    }
}
