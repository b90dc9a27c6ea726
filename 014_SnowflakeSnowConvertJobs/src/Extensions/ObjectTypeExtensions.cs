using System;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Jobs.Extensions;

/// <summary>
/// Bridges the CodeUnitRegistry object type taxonomy to the database
/// abstraction's top-level object type.
/// </summary>
public static class ObjectTypeExtensions
{
    /// <summary>
    /// Translates a registry ObjectType into the TopLevelObjectType enum
    /// consumed by the database plugins. Every known value has a defined mapping;
    /// any other value throws.
    /// </summary>
    public static TopLevelObjectType ToTopLevelObjectType(this ObjectType objectType) => objectType switch
    {
        ObjectType.Table => TopLevelObjectType.TABLE,
        ObjectType.View => TopLevelObjectType.VIEW,
        ObjectType.Udf => TopLevelObjectType.FUNCTION,
        ObjectType.Procedure => TopLevelObjectType.PROCEDURE,
        ObjectType.ProcedureMacro => TopLevelObjectType.PROCEDURE_MACRO,
        ObjectType.CreateFunction => TopLevelObjectType.STORED_PROCEDURE,
        ObjectType.Udt => TopLevelObjectType.TYPE,
        ObjectType.TableType => TopLevelObjectType.TABLE_TYPE,
        ObjectType.Macro => TopLevelObjectType.MACRO,
        ObjectType.Sequence => TopLevelObjectType.SEQUENCE,
        ObjectType.TableFunction => TopLevelObjectType.TABLE_FUNCTION,
        ObjectType.InlineFunction => TopLevelObjectType.INLINE_FUNCTION,
        ObjectType.Schema => TopLevelObjectType.SCHEMA,
        ObjectType.Expression => TopLevelObjectType.SNOWCONVERT_VIRTUAL,
        ObjectType.Trigger => TopLevelObjectType.TASK,
        ObjectType.HashIndex => TopLevelObjectType.HASH_INDEX,
        ObjectType.BtreeIndex => TopLevelObjectType.BTREE_INDEX,
        ObjectType.GistIndex => TopLevelObjectType.GIST_INDEX,
        ObjectType.BrinIndex => TopLevelObjectType.BRIN_INDEX,
        ObjectType.GinIndex => TopLevelObjectType.GIN_INDEX,
        ObjectType.SequenceColumn => TopLevelObjectType.SEQUENCE_COLUMN,
        ObjectType.Pipe => TopLevelObjectType.PIPE,
        ObjectType.Stage => TopLevelObjectType.STAGE,
        ObjectType.Database => TopLevelObjectType.DATABASE,
        ObjectType.Materialization => TopLevelObjectType.MATERIALIZATION,
        ObjectType.RedshiftExternalSchema => TopLevelObjectType.REDSHIFT_EXTERNAL_SCHEMA,
        ObjectType.RedshiftExternalFunction => TopLevelObjectType.REDSHIFT_EXTERNAL_FUNCTION,
        ObjectType.Project => TopLevelObjectType.PROJECT,
        ObjectType.ManuallyApproved => TopLevelObjectType.MANUALLY_APPROVED,
        ObjectType.Folder => TopLevelObjectType.FOLDER,
        ObjectType.Index => TopLevelObjectType.INDEX,
        ObjectType.Synonym => TopLevelObjectType.SYNONYM,
        ObjectType.Package => TopLevelObjectType.PACKAGE,
        ObjectType.PackageBody => TopLevelObjectType.PACKAGE_BODY,
        ObjectType.MaterializedView => TopLevelObjectType.MATERIALIZED_VIEW,
        ObjectType.ExternalTable => TopLevelObjectType.EXTERNAL_TABLE,
        ObjectType.Domain => TopLevelObjectType.DOMAIN,
        ObjectType.Other => TopLevelObjectType.OTHER,
        ObjectType.Script => TopLevelObjectType.SCRIPT,
        ObjectType.Notebook => TopLevelObjectType.NOTEBOOK,
        ObjectType.DbtModel => TopLevelObjectType.DBT_MODEL,
        ObjectType.WebApp => TopLevelObjectType.WEB_APP,
        ObjectType.DbtProject => TopLevelObjectType.DBT_PROJECT,
        _ => throw new ArgumentOutOfRangeException(nameof(objectType), objectType,
            $"No TopLevelObjectType mapping defined for ObjectType.{objectType}"),
    };
}
