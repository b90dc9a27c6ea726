/*
 * Predicts the dbt relation alias that a destination table name will produce, then checks a
 * generated mart query against that prediction. Predict keeps the last segment of the qualified
 * name and strips one pair of brackets or double quotes from it. Confirms compares the result,
 * ignoring case, with the alias of a query that declares no schema.
 */
using System;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace
{
    public static class SsisDbtOutputRelationResolver
    {
        public static SsisResolvedOutputRelationIdentity Predict(string literalTable)
        {
            if (string.IsNullOrWhiteSpace(literalTable)) return null;
            var segments = SsisNameUtilities.SplitQualifiedName(literalTable);
            // Only the last segment is kept, so a final segment '[Orders]' gives the alias Orders.
            // A final segment '[]' unquotes to an empty name, and Predict returns null.
            var simpleName = Unquote(segments[^1]);
            if (string.IsNullOrEmpty(simpleName)) return null;
            return new SsisResolvedOutputRelationIdentity(simpleName);
        }

        /// <summary>
        /// True when the query has an alias equal to the predicted alias and declares no schema,
        /// so its relation is identified solely by that alias.
        /// </summary>
        public static bool Confirms(SsisResolvedOutputRelationIdentity predicted, MartQueryForDbt query)
        {
            ArgumentNullException.ThrowIfNull(predicted);
            ArgumentNullException.ThrowIfNull(query);

            if (string.IsNullOrEmpty(query.Alias))
            {
                return false;
            }

            if (query.Metadata.TargetSchema != null || query.Metadata.SchemaVar != null)
            {
                return false;
            }

            // Case is ignored, so a query alias ORDERS confirms a predicted alias of Orders.
            return string.Equals(predicted.Alias, query.Alias, StringComparison.OrdinalIgnoreCase);
        }

        private static string Unquote(string value)
        {
            var name = value.Trim();
            // The value is trimmed first, so surrounding spaces do not block the check. Only one
            // outer pair is stripped, and only when both ends match, so '[a' is returned
            // unchanged.
            if (name.Length >= 2 && name.StartsWith('[') && name.EndsWith(']')) return name[1..^1];
            if (name.Length >= 2 && name.StartsWith('"') && name.EndsWith('"')) return name[1..^1];
            return name;
        }
    }
}
