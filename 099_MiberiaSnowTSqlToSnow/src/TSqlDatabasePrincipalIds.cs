/*
 * Maps the names of built-in database principals and schemas to fixed numeric ids. It also offers
 * helpers that remove a leading schema qualifier from a name, returning it either as text or
 * rebuilt as a simple SQL name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Fixed ids of well-known database principals and schemas.</summary>
public static class TSqlDatabasePrincipalIds
{
    public const string Dbo = "dbo";
    public const string Public = "public";

    /// <summary>
    /// Keys compare ordinally, so case must match exactly: "dbo" gives 1 while "DBO" finds nothing.
    /// </summary>
    private static readonly ImmutableDictionary<string, int> FixedIds = new Dictionary<string, int>(StringComparer.Ordinal)
    {
        [Public] = 0,
        [Dbo] = 1,
        ["guest"] = 2,
        ["INFORMATION_SCHEMA"] = 3,
        ["sys"] = 4,
        ["db_owner"] = 16384,
        ["db_accessadmin"] = 16385,
        ["db_securityadmin"] = 16386,
        ["db_ddladmin"] = 16387,
        ["db_backupoperator"] = 16389,
        ["db_datareader"] = 16390,
        ["db_datawriter"] = 16391,
        ["db_denydatareader"] = 16392,
        ["db_denydatawriter"] = 16393
    }.ToImmutableDictionary(StringComparer.Ordinal);

    public static bool TryGetFixedId(string name, out int id)
    {
        id = 0;

        if (string.IsNullOrEmpty(name))
            return false;

        // Only trailing spaces are trimmed, so "sys  " yields 4 but " sys" fails. On a miss, or on
        // null or empty input, the method returns false and id is 0.
        return FixedIds.TryGetValue(name.TrimEnd(' '), out id);
    }

    public static string StripAppliedSchemaQualifier(string name, string schema)
    {
        return CommonUtils.StripLeadingSchemaQualifier(name, schema);
    }

    public static SqlName StripAppliedSchemaQualifierAsName(ISqlName name, string schema)
    {
        return SqlEmit.Instance.SimpleName((SqlIdent)StripAppliedSchemaQualifier(name.GetName(NameFormat.Full), schema));
    }
}
