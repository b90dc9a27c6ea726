/*
 * Holds names for the SYSFOREIGNKEYS catalog view: the view itself, a set of upper-case column
 * names and the view's own source columns. It also recognizes a reference to the view by name.
 */
namespace Miberia.Snow.TSqlToSnow;

using System;
using System.Collections.Generic;

public static class TSqlSysforeignkeysCatalog
{
    public const string QualifiedViewName = "SYS.SYSFOREIGNKEYS";
    public const string UnqualifiedViewName = "SYSFOREIGNKEYS";

    /// <summary>
    /// These upper-case names are separate from the Source* names read from the view.
    /// </summary>
    public const string ConstraintNameColumn = "CONSTRAINT_NAME";
    public const string TableNameColumn = "TABLE_NAME";
    public const string ColumnNameColumn = "COLUMN_NAME";
    public const string ReferencedTableNameColumn = "REFERENCED_TABLE_NAME";
    public const string ReferencedColumnNameColumn = "REFERENCED_COLUMN_NAME";
    public const string KeynoColumn = "KEYNO";

    // SQL Server's documented catalog column names for this view.
    public const string SourceConstIdColumn = "CONSTID";
    public const string SourceFkeyIdColumn = "FKEYID";
    public const string SourceFkeyColumn = "FKEY";
    public const string SourceRkeyIdColumn = "RKEYID";
    public const string SourceRkeyColumn = "RKEY";

    private static readonly HashSet<string> SourceViewNames = new(StringComparer.OrdinalIgnoreCase)
    {
        QualifiedViewName,
        UnqualifiedViewName,
    };

    /// <summary>
    /// Matching ignores case but accepts only the exact qualified or bare name. sys.sysforeignkeys
    /// matches, while dbo.sysforeignkeys and delimited forms do not, and null never matches.
    /// </summary>
    public static bool IsSysforeignkeysView(string? objectName)
        => objectName is not null && SourceViewNames.Contains(objectName);
}
