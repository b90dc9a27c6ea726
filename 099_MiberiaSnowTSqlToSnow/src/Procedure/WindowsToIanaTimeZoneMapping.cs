using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    /// <summary>
    /// The Windows time zone names SQL Server's AT TIME ZONE takes, with the IANA zone Snowflake names each by, read
    /// from the runtime's time zone data (TimeZoneInfo's Windows/IANA conversion). Written from its caller,
    /// TSqlAtTimeZoneReplacer: TryGetIana for a literal zone, Entries for the CASE lookup of a zone known at run time.
    /// </summary>
    public static class WindowsToIanaTimeZoneMapping
    {
        private static readonly Lazy<IReadOnlyList<KeyValuePair<string, string>>> entries = new(BuildEntries);

        /// <summary>
        /// Every Windows zone the runtime knows, once each, with its IANA zone, ordered by Windows name.
        /// </summary>
        public static IReadOnlyList<KeyValuePair<string, string>> Entries => entries.Value;

        /// <summary>
        /// The IANA zone of a Windows zone name; false when the name is not a Windows zone.
        /// </summary>
        public static bool TryGetIana(string windowsName, out string iana)
        {
            iana = null;
            return !string.IsNullOrWhiteSpace(windowsName)
                && TimeZoneInfo.TryConvertWindowsIdToIanaId(windowsName, out iana);
        }

        private static IReadOnlyList<KeyValuePair<string, string>> BuildEntries()
        {
            var windowsNames = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var zone in TimeZoneInfo.GetSystemTimeZones())
            {
                // On Windows the ids are Windows names already; elsewhere they are IANA ids that map back to one.
                if (TimeZoneInfo.TryConvertIanaIdToWindowsId(zone.Id, out var windowsName))
                    windowsNames.Add(windowsName);
                else if (TimeZoneInfo.TryConvertWindowsIdToIanaId(zone.Id, out _))
                    windowsNames.Add(zone.Id);
            }
            return windowsNames
                .Select(name => TryGetIana(name, out var iana) ? new KeyValuePair<string, string>(name, iana) : default)
                .Where(pair => pair.Key != null)
                .ToList();
        }
    }
}
