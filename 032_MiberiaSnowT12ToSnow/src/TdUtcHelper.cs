/*
 * Translates time zone names and numeric UTC offsets into IANA-style zone names. It uses two
 * lookup tables: one keyed by source zone names and one keyed by signed hour and minute pairs for
 * offsets that are not whole hours. Whole-hour offsets become Etc/GMT strings with the sign
 * flipped. Fractional offsets first try the pair table. If that fails, they fall back through
 * FindNearestValidTimeZone, which also tells the caller that the result is approximate.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class TdUtcHelper
    {
        public const string GmtTimeZone = "Etc/GMT";
        public const string Utc = "UTC";
        private const string ZeroOffset = "0";
        private const int FortyFiveMinutes = 45;
        /// <summary>
        /// These constants are the signed hour parts of the keys in UtcOffsetMappings. Several keys
        /// share an hour, such as 5 for both the 30- and 45-minute entries.
        /// </summary>
        private const int AsiaTehranTimeZone = 3;
        private const int AsiaKabulTimeZone = 4;
        private const int AustraliaLordHoweTimeZone = 10;
        private const int ThirtyMinutes = 30;
        private const int PacificMarquesasTimeZone = -9;
        private const int AmericaStJohnsTimeZone = -3;
        private const int AsiaColomboTimeZone = 5;
        private const int AsiaKathmanduTimeZone = 5;
        private const int AsiaYangonTimeZone = 6;
        private const int AustraliaEuclaTimeZone = 8;
        private const int AustraliaDarwinTimeZone = 9;
        private const int PacificChathamTimeZone = 12;
        /// <summary>
        /// This hour is the one negative offset that MoveFromMiddleToClosestTimeZone will not push
        /// further from zero.
        /// </summary>
        private const int EastMostTimeZone = -12;

        /// <summary>
        /// Keys are compared case-insensitively, so "asia iran" matches "Asia Iran". The GMT-style
        /// keys map to Etc names with the opposite sign.
        /// </summary>
        private static Dictionary<string, string> UtcMapping { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
            {"Africa Egypt", "Africa/Cairo"},
            {"Africa Morocco", "Africa/Abidjan"},
            {"Africa Namibia", "Africa/Windhoek"},
            {"America Alaska", "America/Anchorage"},
            {"America Aleutian", "America/Atka"},
            {"America Argentina", "America/Argentina/Buenos_Aires"},
            {"America Atlantic", "America/Moncton"},
            {"America Brazil", "America/Sao_Paulo"},
            {"America Central", "America/Costa_Rica"},
            {"America Chile", "America/Santiago"},
            {"America Cuba", "America/Havana"},
            {"America Eastern", "America/Indiana/Indianapolis"},
            {"America Mountain", "America/Hermosillo"},
            {"America Newfoundland", "America/St_Johns"},
            {"America Pacific", "America/Tijuana"},
            {"America Paraguay", "America/Asuncion"},
            {"America Uruguay", "America/Montevideo"},
            {"Asia Gaza", "Asia/Gaza"},
            {"Asia Iran", "Asia/Tehran"},
            {"Asia Iraq", "Asia/Baghdad"},
            {"Asia Irkutsk", "Asia/Irkutsk"},
            {"Asia Israel", "Asia/Jerusalem"},
            {"Asia Jordan", "Asia/Amman"},
            {"Asia Kamchatka", "Asia/Kamchatka"},
            {"Asia Krasnoyarsk", "Asia/Krasnoyarsk"},
            {"Asia Lebanon", "Asia/Beirut"},
            {"Asia Magadan", "Asia/Magadan"},
            {"Asia Omsk", "Asia/Omsk"},
            {"Asia Syria", "Asia/Damascus"},
            {"Asia Vladivostok", "Asia/Vladivostok"},
            {"Asia West Bank", "Asia/Hebron"},
            {"Asia Yakutsk", "Asia/Yakutsk"},
            {"Asia Yekaterinburg", "Asia/Yekaterinburg"},
            {"Australia Central", "Australia/Adelaide"},
            {"Australia Western", "Australia/Perth"},
            {"Australia Eastern", "Australia/Sydney"},
            {"Europe Central", "Europe/Prague"},
            {"Europe Eastern", "Europe/Moscow"},
            {"Europe Kaliningrad", "Europe/Kaliningrad"},
            {"Europe Moscow", "Europe/Moscow"},
            {"Europe Samara", "Europe/Samara"},
            {"Europe Western", "Europe/London"},
            {"Indian Mauritius", "Indian/Mauritius"},
            {"Mexico Central", "America/Mexico_City"},
            {"Mexico Northwest", "America/Tijuana"},
            {"Mexico Pacific", "America/Hermosillo"},
            {"Pacific New Zealand", "Pacific/Auckland"},
            {"Pacific Samoa", "Pacific/Samoa"},
            {"GMT-11", "Etc/GMT+11"},
            {"GMT-10", "Etc/GMT+10"},
            {"GMT-8", "Etc/GMT+8"},
            {"GMT-7", "Etc/GMT+7"},
            {"GMT-6:30", "Etc/GMT+7"},
            {"GMT-6", "Etc/GMT+6"},
            {"GMT-5", "Etc/GMT+5"},
            {"GMT-4", "Etc/GMT+4"},
            {"GMT-3", "Etc/GMT+3"},
            {"GMT-2", "Etc/GMT+2"},
            {"GMT-1", "Etc/GMT+1"},
            {"GMT", "Etc/GMT0"},
            {"GMT+1", "Etc/GMT-1"},
            {"GMT+2", "Etc/GMT-2"},
            {"GMT+3", "Etc/GMT-3"},
            {"GMT+4", "Etc/GMT-4"},
            {"GMT+5", "Etc/GMT-5"},
            {"GMT+6", "Etc/GMT-6"},
            {"GMT+7", "Etc/GMT-7"},
            {"GMT+8", "Etc/GMT-8"},
            {"GMT+9", "Etc/GMT-9"},
            {"GMT+10", "Etc/GMT-10"},
            {"GMT+11", "Etc/GMT-11"},
            {"GMT+12", "Etc/GMT-12"},
            {"GMT+13", "Etc/GMT-13"},
            {"GMT+14", "Etc/GMT-14"},
            {"GMT+3:30", "Iran"},
            {"GMT+4:30", "Asia/Kabul"},
            {"GMT+5:30", "Asia/Kolkata"},
            {"GMT+5:45", "Asia/Kathmandu"},
            {"GMT+6:30", "Asia/Rangoon"},
            {"GMT+8:45", "Australia/Eucla"},
            {"GMT+9:30", "Australia/Darwin"}
        };

        /// <summary>
        /// Keys are (signed hours, minutes), with the sign carried only by the hours. For example,
        /// -3:30 is stored as (-3, 30).
        /// </summary>
        private static Dictionary<(int hours, int minutes), string> UtcOffsetMappings { get; } = new()
        {
            { (PacificMarquesasTimeZone, ThirtyMinutes), "Pacific/Marquesas" },
            { (AmericaStJohnsTimeZone, ThirtyMinutes), "America/St_Johns" },
            { (AsiaTehranTimeZone, ThirtyMinutes), "Asia/Tehran" },
            { (AsiaKabulTimeZone, ThirtyMinutes), "Asia/Kabul" },
            { (AsiaColomboTimeZone, ThirtyMinutes), "Asia/Colombo" },
            { (AsiaKathmanduTimeZone, FortyFiveMinutes), "Asia/Kathmandu" },
            { (AsiaYangonTimeZone, ThirtyMinutes), "Asia/Yangon" },
            { (AustraliaEuclaTimeZone, FortyFiveMinutes), "Australia/Eucla" },
            { (AustraliaDarwinTimeZone, ThirtyMinutes), "Australia/Darwin" },
            { (AustraliaLordHoweTimeZone, ThirtyMinutes), "Australia/Lord_Howe" },
            { (PacificChathamTimeZone, FortyFiveMinutes), "Pacific/Chatham" },
        };

        /// <summary>
        /// The returned flag is false for exact results, meaning whole hours or a table hit, and
        /// true only for the nearest-zone fallback.
        /// </summary>
        public static (string timeZone, bool hasDisruptionOccurred) GetTimeZoneFromUtcOffset(int hours, int minutes,
            bool isNegativeOffset)
        {
            // The sign is moved onto hours here so the pair table can be searched with signed
            // keys. For example, 9, 30, negative becomes (-9, 30), which is Pacific/Marquesas.
            hours = isNegativeOffset ? -hours : hours;

            if (minutes == 0)
            {
                // Whole hours never touch the tables. For example, 5, 0, negative gives
                // "Etc/GMT+5", and 0, 0, positive gives "Etc/GMT-0".
                return ($"{GmtTimeZone}{GetGmtTimeZoneSign(isNegativeOffset)}{Math.Abs(hours)}", false);
            }

            if (TryGetUtcOffsetMappings(hours, minutes, out var mapping))
            {
                return (mapping, false);
            }

            //if value (time zone mapping) is not found - we will use GMT Time zone format and will add EWI.
            return (FindNearestValidTimeZone(hours, minutes, isNegativeOffset), true);
        }

        /// <summary>
        /// Etc/GMT names use the inverted sign convention, so a negative UTC offset is written with
        /// '+', and a positive or zero offset with '-'.
        /// </summary>
        public static char GetGmtTimeZoneSign(bool isNegativeOffset) => isNegativeOffset ? '+' : '-';

        /// <summary>
        /// Single quotes are stripped first and whitespace second, so "' 0 '" becomes "0" and
        /// matches. A null input yields a null comparison and returns false.
        /// </summary>
        public static bool IsZeroOffsetDisplacement(string displacement)
        {
            return string.Equals(displacement?
                .Trim('\'')
                .Trim(), ZeroOffset, StringComparison.Ordinal);
        }

        public static bool TryGetTimeZoneMap(string oldTimeZone, out string resultTimezone)
        {
            var hasTimeZoneEquivalent = UtcMapping.TryGetValue(oldTimeZone, out var timezone);
            // On a miss the out value is an empty string rather than null, so callers must rely on
            // the returned bool.
            resultTimezone = timezone ?? string.Empty;
            return hasTimeZoneEquivalent;
        }

        private static bool TryGetUtcOffsetMappings(int hours, int minutes, out string mapping)
        {
            var hasTimeZoneEquivalent = UtcOffsetMappings.TryGetValue((hours, minutes), out var tsSqlValue);

            mapping = tsSqlValue ?? string.Empty;
            return hasTimeZoneEquivalent;
        }

        /// <summary>
        /// Both 30- and 45-minute entries for the same signed hour are tried, whatever the input
        /// minutes are. For example, 5:10 resolves to Asia/Colombo, because the 30-minute entry is
        /// checked before the 45-minute one.
        /// </summary>
        private static string FindNearestValidTimeZone(int hours, int minutes, bool isNegativeOffset)
        {
            if (TryGetUtcOffsetMappings(hours, ThirtyMinutes, out var mapping))
            {
                return mapping;
            }

            if (TryGetUtcOffsetMappings(hours, FortyFiveMinutes, out mapping))
            {
                return mapping;
            }

            // Minutes below 30 keep the current hour. For example, 2:10 positive with no table
            // entry gives "Etc/GMT-2", while 2:50 moves to 3 and gives "Etc/GMT-3".
            if (minutes >= ThirtyMinutes)
            {
                //we take the next or previous hour since hour + 45, 30 or hour - 45, 30 doesn't exist in the mappings
                //we only take the someValue:30 or someValue:45 scenarios since these are the middle times between one hour and the next one
                //i.e: hours = -4, minutes = 40, it will transform into hours = -5, minutes = 0
                //we have decided to move the middle timezones to the closest hour and set the GMT timezone
                hours = MoveFromMiddleToClosestTimeZone(hours, isNegativeOffset);
            }

            // Math.Abs is needed because hours may still be negative here, and the sign is
            // supplied separately by GetGmtTimeZoneSign.
            return $"{GmtTimeZone}{GetGmtTimeZoneSign(isNegativeOffset)}{Math.Abs(hours)}";
        }

        /// <summary>
        /// Returns the hours representing the closest valid timezone depending on the input sign
        /// ej: -9:30 --> -10 && 9:30 --> 10
        /// Exception: East Most Timezone - 12:00
        /// </summary>
        /// <param name="hours">The hours of the timezone</param>
        /// <param name="isNegativeOffset">The timezone sign</param>
        /// <returns>The closest valid timezone</returns>
        private static int MoveFromMiddleToClosestTimeZone(int hours, bool isNegativeOffset)
        {
            if (isNegativeOffset && hours == EastMostTimeZone) return hours; //no need to increment since this value (-12:45) doesn't exist
            return !isNegativeOffset ? hours + 1 : hours - 1;
        }
    }
}
