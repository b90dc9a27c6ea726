using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using SnowFlake.Common.VirtualLocation;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow;

[Export("Greenplum", typeof(IObjectDefinition))]
public class GPObjectDefinition : PgObjectDefinition
{
    public override string SourceLanguage => "Greenplum";

    /// <summary>
    /// Recomputed on each access, so callers get a fresh set every time.
    /// </summary>
    public override HashSet<string> RootType => new HashSet<string>() { nameof(Miberia.GP.Script.Ast.GPsUnit)};

    /// <summary>
    /// Maps simple node type names to top-level object kinds; Postgres-specific nodes appear
    /// because Greenplum parses them too.
    /// </summary>
    public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new()
    {
        { nameof(Miberia.GP.Sql.Ast.GPAlterExternalTable), TopLevelType.AlterExternalTable },
        { nameof(Miberia.Pg.Sql.Ast.PgCreateAggregateStatement), TopLevelType.CreateAggregate }, //Pg
        { nameof(Miberia.Pg.Sql.Ast.PgCreateFunction), TopLevelType.CreateFunction }, //Pg
        { nameof(Miberia.Pg.Sql.Ast.PgCreateIndex), TopLevelType.CreateIndex }, //Pg
        { nameof(Miberia.Pg.Sql.Ast.PgCreateProcedure), TopLevelType.CreateProcedure }, //Pg
        { nameof(Miberia.AnsiSql.AST.SqlCreateExternalTable), TopLevelType.CreateExternalTable },
        { nameof(Miberia.AnsiSql.AST.SqlCreateFunction), TopLevelType.CreateFunction},
        { nameof(Miberia.AnsiSql.AST.SqlCreateIndex), TopLevelType.CreateIndex},
        { nameof(Miberia.AnsiSql.AST.SqlCreateMaterializedView), TopLevelType.CreateMaterializedView},
        { nameof(Miberia.AnsiSql.AST.SqlCreateProcedure), TopLevelType.CreateProcedure},
        { nameof(Miberia.AnsiSql.AST.SqlCreateTable), TopLevelType.CreateTable},
        { nameof(Miberia.AnsiSql.AST.SqlCreateType), TopLevelType.CreateCustomType},
        { nameof(Miberia.AnsiSql.AST.SqlCreateView), TopLevelType.CreateView},
        { nameof(Miberia.AnsiSql.AST.SqlSequenceGeneratorDefinition), TopLevelType.CreateSequence }
    };
}
