/*
 * Holds names for the SYS.ALL_PARAMETERS and SYS.PARAMETERS catalog views, a helper object in the
 * PUBLIC schema, upper-case column names and the lower-case source columns. It also recognizes
 * either view by name.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlSystemParametersCatalog
{
    public const string AllParametersViewName = "SYS.ALL_PARAMETERS";
    public const string ParametersViewName = "SYS.PARAMETERS";
    public const string HelperName = "ALL_PARAMETERS_VIEW";
    /// <summary>
    /// Built from HelperName by constant interpolation, giving PUBLIC.ALL_PARAMETERS_VIEW.
    /// </summary>
    public const string HelperTargetObject = $"PUBLIC.{HelperName}";

    public const string ObjectIdColumn = "OBJECT_ID";
    public const string ObjectCatalogColumn = "OBJECT_CATALOG";
    public const string ObjectSchemaColumn = "OBJECT_SCHEMA";
    public const string ObjectNameColumn = "OBJECT_NAME";
    public const string ParameterNameColumn = "NAME";
    public const string ParameterIdColumn = "PARAMETER_ID";
    public const string DataTypeColumn = "DATA_TYPE";

    /// <summary>
    /// Lower-case names of the columns read from the source views, kept apart from the upper-case
    /// set above.
    /// </summary>
    public const string SourceNameColumn = "name";
    public const string SourceParameterIdColumn = "parameter_id";
    public const string SourceObjectIdColumn = "object_id";

    private static readonly HashSet<string> ParameterViewNames = new(StringComparer.OrdinalIgnoreCase)
    {
        AllParametersViewName,
        ParametersViewName,
    };

    /// <summary>
    /// Both views match ignoring case, but only in qualified form; a bare PARAMETERS or a null name
    /// returns false.
    /// </summary>
    public static bool IsParametersView(string? qualifiedObjectName)
        => qualifiedObjectName is not null && ParameterViewNames.Contains(qualifiedObjectName);
}
