/*
 * Shared helpers for SQL code-unit builders. They build a normalized Source from an
 * ISqlCodeUnitItem, create an in-progress assessment that carries the item's commit flag, and map
 * type strings to ObjectType through CodeUnitMapper.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Miberia.Snow.Assessment.Mapping;

namespace Miberia.Snow.Assessment.Providers;

public abstract class SqlObjectCodeUnitBuilderProvider : CodeUnitBuilderProvider<SqlObjectItem>
{
    protected virtual Source BuildSource(
        CodeUnitBuildContext context,
        ISqlCodeUnitItem item,
        ObjectType? objectType = null)
    {
        // The bindable formatter is applied only when an objectType is given. With no formatter,
        // or when Format returns null, the raw source database is used.
        var sourceDatabase = objectType is null
            ? item.SourceDatabase
            : context.SourceDatabaseBindable?.Format(item.SourceDatabase) ?? item.SourceDatabase;
        var source = new Source
        {
            Database = SourceNameNormalizer.Normalize(sourceDatabase),
            Schema = SourceNameNormalizer.Normalize(item.SourceSchema),
            Name = item.SourceName,
            CanonicalName = (item as SqlObjectItem)?.GetCanonicalName(),
            Platform = context.SourceLanguage!.ToSourcePlatform(),
            Format = item.FileExtension.ToSourceFormat()
        };

        // ObjectType is set only when supplied, so callers that omit it keep the Source default.
        if (objectType is not null)
        {
            source.ObjectType = objectType.Value;
        }

        // Package members also record their normalized package name.
        if (item is PackageMemberItem packageMember)
        {
            source.Package = SourceNameNormalizer.Normalize(packageMember.PackageName);
        }

        return source;
    }

    protected virtual Snowflake.SnowConvert.CodeUnitRegistry.Assessment InProgressAssessment(ISqlCodeUnitItem item)
    {
        return new Snowflake.SnowConvert.CodeUnitRegistry.Assessment
        {
            Status = OperationStatus.InProgress,
            ContainsCommit = item.ContainsCommit
        };
    }

    /// <summary>
    /// Whatever CodeUnitMapper gives for an unknown string, UndefinedType per the resolver above,
    /// passes through unchanged.
    /// </summary>
    protected static ObjectType ParseObjectType(string sqlObjectType)
        => CodeUnitMapper.ToObjectType(sqlObjectType);
}
