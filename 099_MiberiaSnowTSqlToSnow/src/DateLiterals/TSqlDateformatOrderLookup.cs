using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

/// <summary>
/// Maps a <c>SET DATEFORMAT</c> parameter to the session value it establishes and to the
/// input format Snowflake records for it. Names are ASCII, so an ordinal comparison holds
/// under either culture sensitivity.
/// </summary>
public static class TSqlDateformatOrderLookup
{
    /// <summary>
    /// Case-insensitive, so SET DATEFORMAT DMY and dmy both resolve.
    /// </summary>
    private static readonly Dictionary<string, (TSqlDateformatSession Session, string DateInputFormat)> Known =
        new Dictionary<string, (TSqlDateformatSession, string)>(StringComparer.OrdinalIgnoreCase)
        {
            ["mdy"] = (TSqlDateformatSession.Mdy, "MM/DD/YYYY"),
            ["dmy"] = (TSqlDateformatSession.Dmy, "DD/MM/YYYY"),
            ["ymd"] = (TSqlDateformatSession.Ymd, "YYYY/MM/DD"),
            ["ydm"] = (TSqlDateformatSession.Ydm, "YYYY/DD/MM"),
            ["myd"] = (TSqlDateformatSession.Myd, "MM/YYYY/DD"),
            ["dym"] = (TSqlDateformatSession.Dym, "DD/YYYY/MM"),
        };

    public static bool TryGet(string name, out TSqlDateformatSession session, out string dateInputFormat)
    {
        // A null name would throw here.
        if (Known.TryGetValue(name, out var entry))
        {
            session = entry.Session;
            dateInputFormat = entry.DateInputFormat;
            return true;
        }

        // An unknown name yields Unknown and an empty format, never a guessed order.
        session = TSqlDateformatSession.Unknown;
        dateInputFormat = string.Empty;
        return false;
    }
}
