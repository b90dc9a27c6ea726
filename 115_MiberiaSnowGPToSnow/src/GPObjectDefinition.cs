/*
 * Object definition for Greenplum. It names GPsUnit as the root node type and maps node type names
 * to top-level object kinds. The mapping mixes GP, Pg and ANSI AST nodes, since Greenplum scripts
 * can contain all three.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow;

[Export("Greenplum", typeof(IObjectDefinition))]
public class GPObjectDefinition : PgObjectDefinition
{
    public override string SourceLanguage => "Greenplum";

    /// <summary>
    /// A new set is built on each access, so callers changing it do not affect later reads.
    /// </summary>
    public override HashSet<string> RootType => new HashSet<string>() { nameof(Miberia.GP.Script.Ast.GPsUnit)};

    /// <summary>
    /// Keys are simple type names taken with nameof, so lookups must use a node's type name. Pg and
    /// ANSI variants of function, index and procedure map to the same kind.
    /// </summary>
    public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new()
    {
        { nameof(Miberia.GP.Sql.Ast.GPAlterExternalTable), TopLevelType.AlterExternalTable },
        { nameof(Miberia.Pg.Sql.Ast.PgCreateAggregateStatement), TopLevelType.Aggregate }, //Pg
        { nameof(Miberia.Pg.Sql.Ast.PgCreateFunction), TopLevelType.Function }, //Pg
        { nameof(Miberia.Pg.Sql.Ast.PgCreateIndex), TopLevelType.Index }, //Pg
        { nameof(Miberia.Pg.Sql.Ast.PgCreateProcedure), TopLevelType.Procedure }, //Pg
        { nameof(Miberia.AnsiSql.AST.SqlCreateExternalTable), TopLevelType.ExternalTable },
        { nameof(Miberia.AnsiSql.AST.SqlCreateFunction), TopLevelType.Function},
        { nameof(Miberia.AnsiSql.AST.SqlCreateIndex), TopLevelType.Index},
        { nameof(Miberia.AnsiSql.AST.SqlCreateMaterializedView), TopLevelType.MaterializedView},
        { nameof(Miberia.AnsiSql.AST.SqlCreateProcedure), TopLevelType.Procedure},
        { nameof(Miberia.AnsiSql.AST.SqlCreateTable), TopLevelType.Table},
        { nameof(Miberia.AnsiSql.AST.SqlCreateType), TopLevelType.Type},
        { nameof(Miberia.AnsiSql.AST.SqlCreateView), TopLevelType.View},
        { nameof(Miberia.AnsiSql.AST.SqlSequenceGeneratorDefinition), TopLevelType.Sequence }
    };
}
