/*
 * Builds code units for SQL database objects. The source side records the source identity, the
 * file path, an in-progress assessment and a signature. The target side takes its identity from
 * the top-level report when the context has one, and otherwise copies the item's normalized source
 * identity. Pipes, functions and procedures are flagged as out of scope on both sides. Names pass
 * through SourceNameNormalizer, and object types are mapped through CodeUnitMapper.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Miberia.Snow.Assessment.Mapping;
using Miberia.Snow.Assessment.Signatures;

namespace Miberia.Snow.Assessment.Providers;

[Export(typeof(ICodeUnitBuilderProvider))]
public sealed class DatabaseObjectCodeUnitBuilder : SqlObjectCodeUnitBuilderProvider
{
    private readonly ISignatureBuilder signatureBuilder;
    /// <summary>
    /// Any object type in this set gets InScope = false. Every other type, including UndefinedType,
    /// counts as in scope.
    /// </summary>
    private readonly HashSet<ObjectType> outOfScopeObjectTypes =
    [
        ObjectType.Pipe,
        ObjectType.Function,
        ObjectType.Procedure
    ];

    [ImportingConstructor]
    public DatabaseObjectCodeUnitBuilder(ISignatureBuilder signatureBuilder)
    {
        this.signatureBuilder = signatureBuilder;
    }

    public override CodeUnitBuilderProviderKind ProviderKind => CodeUnitBuilderProviderKind.DatabaseObject;

    /// <summary>
    /// The source unit reports conversion as NotImplemented, and its signature is always built with
    /// isTarget false.
    /// </summary>
    protected override CodeUnit BuildForSource(CodeUnitBuildContext context, SqlObjectItem item)
    {
        var objectType = ParseObjectType(item.SQLObjectType);
        return new CodeUnit
        {
            Kind = CodeUnitKind.DatabaseObject,
            Source = BuildSource(context, item, objectType),
            InScope = IsInScope(objectType),
            Files = new Files
            {
                Source = new FileEntry
                {
                    Path = item.FilePath
                }
            },
            CodeStatus = new CodeStatus
            {
                Assessment = InProgressAssessment(item),
                Conversion = new Conversion
                {
                    Status = OperationStatus.NotImplemented
                }
            },
            Signature = signatureBuilder.Build(
                item,
                context.Resolver,
                isTarget: false,
                cursorTypeCollector: context.CursorTypeCollector)
        };
    }

    private bool IsInScope(ObjectType objectType) => !outOfScopeObjectTypes.Contains(objectType);

    protected override CodeUnit BuildForTarget(
        CodeUnitBuildContext context,
        SqlObjectItem item,
        string convertedFilePath,
        bool includeSource)
    {
        Target target;
        var report = context.TopLevelReport;
        // Values from the report take priority. Without a report, the target simply mirrors the
        // item's source identity.
        if (report is not null)
        {
            target = BuildTargetFromReport(report, item);
        }
        else
        {
            target = BuildTargetFromItem(item);
        }

        // When the source is included, the signature is built in source mode (isTarget false). It
        // is built as a target signature only for target-only units.
        var signature = signatureBuilder.Build(
            item,
            context.Resolver,
            isTarget: !includeSource,
            cursorTypeCollector: context.CursorTypeCollector);
        var codeStatus = new CodeStatus
        {
            Conversion = new Conversion
            {
                Status = OperationStatus.FullSuccess
            }
        };

        var unit = new CodeUnit
        {
            Kind = CodeUnitKind.DatabaseObject,
            Target = target,
            Files = new Files
            {
                Converted = new FileEntry
                {
                    Path = convertedFilePath
                }
            },
            CodeStatus = codeStatus,
            Signature = signature,
            InScope = IsInScope(ParseObjectType(item.SQLObjectType))
        };

        // Assessment is set on the codeStatus instance the unit already holds, so the unit carries
        // both the FullSuccess conversion and the in-progress assessment.
        if (includeSource)
        {
            unit.Source = BuildSource(context, item, ParseObjectType(item.SQLObjectType));
            codeStatus.Assessment = InProgressAssessment(item);
        }

        return unit;
    }

    private static Target BuildTargetFromReport(
        TopLevelCodeUnitReportItem report,
        SqlObjectItem info)
    {
        // Each part falls back to the item's source value when the report value is null or empty.
        // Name becomes an empty string if normalization yields null.
        return new Target
        {
            Database = CoalesceTargetIdentity(report.SnowflakeDatabase, info.SourceDatabase),
            Schema = CoalesceTargetIdentity(report.SnowflakeSchema, info.SourceSchema),
            Name = CoalesceTargetIdentity(LastNamePart(report.SnowflakeBaseName), info.SourceName) ?? string.Empty,
            ObjectType = ResolveTargetObjectType(report, info),
            Format = info.TargetFormat
        };
    }

    /// <summary>
    /// The base name is the converted object's name as written, qualified by its schema ("sales.order_items");
    /// the target keeps its schema and database apart, so its name is the part after the last dot outside quotes.
    /// </summary>
    private static string LastNamePart(string name)
    {
        var quoted = false;
        // Scans right to left, and each double quote flips the quoted state. For
        // sales."order.items", the dot inside the quotes is skipped and the result is
        // "order.items", quotes included.
        for (var i = (name ?? string.Empty).Length - 1; i >= 0; i--)
        {
            if (name[i] == '"')
                quoted = !quoted;
            else if (name[i] == '.' && !quoted)
                return name[(i + 1)..];
        }

        // With no unquoted dot, the whole name is returned. A null name returns null, which makes
        // CoalesceTargetIdentity use info.SourceName.
        return name;
    }

    /// <summary>
    /// Prefers the converted code-unit kind, then the report's source kind, then the item's own
    /// type string; each step is taken only when the previous maps to UndefinedType (what CodeUnitMapper gives for a kind it does not know).
    /// </summary>
    private static ObjectType ResolveTargetObjectType(
        TopLevelCodeUnitReportItem report,
        SqlObjectItem info)
    {
        var objectType = CodeUnitMapper.ToObjectType(report.SnowflakeCodeUnit);
        if (objectType != ObjectType.UndefinedType)
            return objectType;

        objectType = CodeUnitMapper.ToObjectType(report.CodeUnit);
        if (objectType != ObjectType.UndefinedType)
            return objectType;

        // This last fallback can still give UndefinedType.
        return CodeUnitMapper.ToObjectType(info.SQLObjectType);
    }

    private static string? CoalesceTargetIdentity(string? reportValue, string? sourceValue)
        => SourceNameNormalizer.Normalize(
            string.IsNullOrEmpty(reportValue) ? sourceValue : reportValue);

    /// <summary>
    /// No normalization is applied here beyond SourceNameNormalizer. The object type comes from the
    /// item's own type string.
    /// </summary>
    private static Target BuildTargetFromItem(SqlObjectItem info)
    {
        return new Target
        {
            Database = SourceNameNormalizer.Normalize(info.SourceDatabase),
            Schema = SourceNameNormalizer.Normalize(info.SourceSchema),
            Name = SourceNameNormalizer.Normalize(info.SourceName) ?? string.Empty,
            ObjectType = ParseObjectType(info.SQLObjectType),
            Format = info.TargetFormat
        };
    }
}
