/*
 * Turns TopLevelType values into display names. A fixed set of members map to spaced names, and
 * all others use the enum's ToString. The result can be pluralized with simple English suffix
 * rules and is uppercased by default.
 */
using System.Text.RegularExpressions;

namespace Miberia.Snow.Assessment;

public static class TopLevelTypeExtensions
{
    /// <summary>
    /// These spaced names replace the enum text: DbLink becomes "Database Link" and PBody becomes
    /// "Package Body".
    /// </summary>
    private const string AlterSession = "Alter Session";
    private const string AlterTable = "Alter Table";
    private const string DatabaseLink = "Database Link";
    private const string PackageBody = "Package Body";
    private const string WithCte = "With Cte";
    private const string JoinIndex = "Join Index";
    private const string PackageProcedure = "Package Procedure";
    private const string PackageFunction = "Package Function";
    private const string MaterializedView = "Materialized View";

    public static string GetFriendlyName(this TopLevelType topLevelType, bool uppercase = true, bool pluralize = false)
    {
        var name = topLevelType.GetTopLevelTypeName();

        // A trailing run of y becomes "ies", a trailing x adds "es", and anything else adds "s".
        // So "Package Body" gives "PACKAGE BODIES" and "Join Index" gives "JOIN INDEXES".
        if (pluralize)
            name = name.EndsWith('y')
                ? Regex.Replace(name, "[y]+$", "ies")
                : name.EndsWith('x')
                    ? name + "es"
                    : name + "s";

        if (uppercase)
            name = name.ToUpper();

        return name;
    }

    // Known exceptions must be hardcoded from TopLevelType.ToString()
    private static string GetTopLevelTypeName(this TopLevelType topLevelType)
        => topLevelType switch
        {
            TopLevelType.AlterSession => AlterSession,
            TopLevelType.AlterTable => AlterTable,
            TopLevelType.DbLink => DatabaseLink,
            TopLevelType.PBody => PackageBody,
            TopLevelType.WithCte => WithCte,
            TopLevelType.JoinIndex => JoinIndex,
            TopLevelType.FunctionInsidePackage => PackageFunction,
            TopLevelType.ProcedureInsidePackage => PackageProcedure,
            TopLevelType.MaterializedView => MaterializedView,
            _ => topLevelType.ToString()
        };
}
