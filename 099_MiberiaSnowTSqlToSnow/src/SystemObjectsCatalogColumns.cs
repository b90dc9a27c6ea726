/*
 * Names one INFORMATION_SCHEMA view and its object-describing columns as constants, along with a
 * single case-insensitive check that singles out the LAST_ALTERED column.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class SystemObjectsCatalogColumns
{
    public const string SurfaceView = "INFORMATION_SCHEMA.OBJECT_PRIVILEGES";
    public const string Catalog = "OBJECT_CATALOG";
    public const string Schema = "OBJECT_SCHEMA";
    public const string Name = "OBJECT_NAME";
    public const string Type = "OBJECT_TYPE";
    public const string CreateDate = "CREATED";
    public const string ModifyDate = "LAST_ALTERED";

    /// <summary>
    /// True only for ModifyDate, ignoring case: "last_altered" gives true, while "CREATED" gives
    /// false.
    /// </summary>
    public static bool OnlyStandInProjects(string targetColumn)
    {
        return ModifyDate.Equals(targetColumn, StringComparison.OrdinalIgnoreCase);
    }
}
