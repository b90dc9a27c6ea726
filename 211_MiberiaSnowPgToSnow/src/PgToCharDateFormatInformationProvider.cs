/*
 * Adjusts the inherited ANSI-to-char format tables for PostgreSQL date and time format strings.
 * The constructor runs the base constructor first and then five update steps. Each step adds to or
 * overwrites entries in the dictionaries and sets the base class exposes, so a base entry with the
 * same key is replaced. Elements end up mapped to replacement text, routed to a named function,
 * matched through a disambiguating regex, marked case-sensitive or marked unsupported. The case
 * override takes the output case of dotted elements from their first letter.
 */
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.PgToSnow
{
    public class PgToCharDateFormatInformationProvider : AnsiToCharFormatTransformationInformationProvider
    {
        const string DayOfWeek = "DAY_OF_WEEK_UDF";
        const string EraIndicators = "ERA_INDICATORS_UDF";
        const string EraIndicatorsWithPoints = "ERA_INDICATORS_WITH_POINTS_UDF";
        const string MeridianIndicators = "MERIDIAN_INDICATORS_UDF";
        const string MeridianIndicatorsWithPoints = "MERIDIAN_INDICATORS_WITH_POINTS_UDF";
        const string DayNameShort = "DAYNAME_SHORT_UDF";
        const string WeekNumber = "WEEK_NUMBER_UDF";

        public PgToCharDateFormatInformationProvider() : base()
        {
            UpdateDirectFormatMappings();
            UpdateFormatElementsToFunctionMappings();
            UpdateAmbiguousFormatElementsMatchingRegex();
            UpdateCaseSensitiveFormatElements();
            UpdateUnsupportedFormatElements();
        }

        /// <summary>
        /// Get the case of the result of the format transformation.
        /// </summary>
        /// <param name="formatElement">The element to transform.</param>
        /// <returns>The case of the result of the transformation.</returns>
        public override string GetCaseSensitiveFormatElementResultCase(string formatElement)
        {
            // A period in the second position marks a dotted element such as "A.M." or "b.c.",
            // whose case follows its first letter: "A.M." gives "uppercase" and "a.m." gives
            // "lowercase". Other elements fall back to the base rule. The element must have at
            // least two characters, or the index throws.
            if(formatElement[1].Equals('.'))
            {
                return char.IsUpper(formatElement[0]) ? "uppercase" : "lowercase";
            }
            return base.GetCaseSensitiveFormatElementResultCase(formatElement);
        }

        void UpdateDirectFormatMappings()
        {
            DirectFormatMappings["MS"] = "FF3";
            DirectFormatMappings["US"] = "FF6";
            // Offset and zone elements become fixed text, and SP and FX get an empty replacement.
            DirectFormatMappings["OF"] = "+00";
            DirectFormatMappings["TZ"] = "UTC";
            DirectFormatMappings["SP"] = string.Empty;
            DirectFormatMappings["FX"] = string.Empty;
        }

        void UpdateFormatElementsToFunctionMappings()
        {
            FormatElementsToFunctionMappings["BC"] = EraIndicators;
            FormatElementsToFunctionMappings["AD"] = EraIndicators;
            FormatElementsToFunctionMappings["B.C."] = EraIndicatorsWithPoints;
            FormatElementsToFunctionMappings["A.D."] = EraIndicatorsWithPoints;
            FormatElementsToFunctionMappings["AM"] = MeridianIndicators;
            FormatElementsToFunctionMappings["PM"] = MeridianIndicators;
            FormatElementsToFunctionMappings["A.M."] = MeridianIndicatorsWithPoints;
            FormatElementsToFunctionMappings["P.M."] = MeridianIndicatorsWithPoints;
            FormatElementsToFunctionMappings["SSSS"] = "SECONDS_PAST_MIDNIGHT_UDF";
            FormatElementsToFunctionMappings["DY"] = DayNameShort;
            FormatElementsToFunctionMappings["IDDD"] = "DAY_OF_YEAR_ISO_UDF";
            FormatElementsToFunctionMappings["ID"] = "DAYOFWEEKISO";
            FormatElementsToFunctionMappings["WW"] = WeekNumber;
            FormatElementsToFunctionMappings["D"] = DayOfWeek;
        }

        void UpdateAmbiguousFormatElementsMatchingRegex()
        {
            AmbiguousFormatElementsMatchingRegex["DDD"] = "(?<!I)DDD";
            AmbiguousFormatElementsMatchingRegex["ID"] = "ID(?!D)";
            AmbiguousFormatElementsMatchingRegex["I"] = "(?<!M)I(?![YD])";
            // FM and TM match only when whitespace does not follow them, and TH only when neither
            // N nor whitespace comes before it.
            AmbiguousFormatElementsMatchingRegex["FM"] = "FM(?!\\s)";
            AmbiguousFormatElementsMatchingRegex["TH"] = "(?<![N\\s])TH";
            AmbiguousFormatElementsMatchingRegex["TM"] = "TM(?!\\s)";
            AmbiguousFormatElementsMatchingRegex["TZ"] = "TZ(?![HM])";
        }

        void UpdateCaseSensitiveFormatElements()
        {
            CaseSensitiveFormatElements.UnionWith(new[] { "DY", "RM", "AD", "A.D.", "BC", "B.C.", "AM", "A.M.", "PM", "P.M.", "TZ" });
        }

        void UpdateUnsupportedFormatElements()
        {
            UnsupportedFormatElements.UnionWith(new[] { "FM", "TH", "TM" });
        }
    }
}
