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
        ObjectType.Table => TopLevelObjectType.Table,
        ObjectType.View => TopLevelObjectType.View,
        ObjectType.Function => TopLevelObjectType.Function,
        ObjectType.Udf => TopLevelObjectType.Function,
        ObjectType.Procedure => TopLevelObjectType.Procedure,
        ObjectType.ProcedureMacro => TopLevelObjectType.Macro,
        ObjectType.CreateFunction => TopLevelObjectType.Procedure,
        ObjectType.Udt => TopLevelObjectType.UserType,
        ObjectType.TableType => TopLevelObjectType.TableType,
        ObjectType.Macro => TopLevelObjectType.Macro,
        ObjectType.Sequence => TopLevelObjectType.Sequence,
        ObjectType.TableFunction => TopLevelObjectType.Function,
        ObjectType.InlineFunction => TopLevelObjectType.Function,
        ObjectType.Schema => TopLevelObjectType.Schema,
        ObjectType.Expression => TopLevelObjectType.Other,
        ObjectType.Trigger => TopLevelObjectType.Task,
        ObjectType.HashIndex => TopLevelObjectType.Index,
        ObjectType.BtreeIndex => TopLevelObjectType.Index,
        ObjectType.GistIndex => TopLevelObjectType.Index,
        ObjectType.BrinIndex => TopLevelObjectType.Index,
        ObjectType.GinIndex => TopLevelObjectType.Index,
        ObjectType.SequenceColumn => TopLevelObjectType.Sequence,
        ObjectType.Pipe => TopLevelObjectType.Pipe,
        ObjectType.Stage => TopLevelObjectType.Stage,
        ObjectType.Database => TopLevelObjectType.Database,
        ObjectType.Materialization => TopLevelObjectType.Other,
        ObjectType.RedshiftExternalSchema => TopLevelObjectType.Schema,
        ObjectType.RedshiftExternalFunction => TopLevelObjectType.Function,
        ObjectType.Project => TopLevelObjectType.Other,
        ObjectType.ManuallyApproved => TopLevelObjectType.Other,
        ObjectType.Folder => TopLevelObjectType.Other,
        ObjectType.Index => TopLevelObjectType.Index,
        ObjectType.Synonym => TopLevelObjectType.Synonym,
        ObjectType.Package => TopLevelObjectType.Package,
        ObjectType.PackageBody => TopLevelObjectType.PackageBody,
        ObjectType.MaterializedView => TopLevelObjectType.MaterializedView,
        ObjectType.ExternalTable => TopLevelObjectType.ExternalTable,
        ObjectType.Domain => TopLevelObjectType.UserType,
        ObjectType.Other => TopLevelObjectType.Other,
        ObjectType.Script => TopLevelObjectType.Other,
        ObjectType.Notebook => TopLevelObjectType.Other,
        ObjectType.DbtModel => TopLevelObjectType.Other,
        ObjectType.WebApp => TopLevelObjectType.Other,
        ObjectType.DbtProject => TopLevelObjectType.Other,
        _ => throw new ArgumentOutOfRangeException(nameof(objectType), objectType,
            $"No TopLevelObjectType mapping defined for ObjectType.{objectType}"),
    };
}
