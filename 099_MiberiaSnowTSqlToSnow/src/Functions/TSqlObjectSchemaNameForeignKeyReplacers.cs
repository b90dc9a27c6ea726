/*
 * Two OBJECT_SCHEMA_NAME replacers that differ only in the settings they give their shared
 * foreign-key base class. One answers an argument on the object_id column from CONSTRAINT_SCHEMA,
 * and the other answers parent_object_id from TABLE_SCHEMA.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlObjectSchemaNameForeignKeyObjectIdReplacer : TSqlForeignKeyRowFunctionReplacer
{
    [ImportingConstructor]
    public TSqlObjectSchemaNameForeignKeyObjectIdReplacer(ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    /// <summary>
    /// Of the two replacers, only this one raises its priority to First.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.First;

    protected override object SelectionKey => "OBJECT_SCHEMA_NAME";

    protected override string IdColumn => "object_id";

    protected override string RowColumn => "CONSTRAINT_SCHEMA";
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlObjectSchemaNameForeignKeyParentReplacer : TSqlForeignKeyRowFunctionReplacer
{
    [ImportingConstructor]
    public TSqlObjectSchemaNameForeignKeyParentReplacer(ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    protected override object SelectionKey => "OBJECT_SCHEMA_NAME";

    /// <summary>
    /// The parent table's id is answered by the schema of the table that owns the constraint.
    /// </summary>
    protected override string IdColumn => "parent_object_id";

    protected override string RowColumn => "TABLE_SCHEMA";
}
