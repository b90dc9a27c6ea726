using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment.Mapping
{
    /// <summary>
    /// Maps a Code Unit's parser <c>ObjectType</c> string to its typed registry value. Parsing is
    /// case-insensitive so any casing resolves the same way; a blank or unrecognized type resolves to
    /// <c>UndefinedType</c>.
    /// </summary>
    internal static class CodeUnitMapper
    {
        // The parser labels that don't survive a plain enum Parse -- the space-containing names plus the
        // label whose enum name differs from the label.
        private static readonly FrozenDictionary<string, ObjectType> KnownTypes = new Dictionary<string, ObjectType>(StringComparer.OrdinalIgnoreCase)
        {
            ["PACKAGE BODY"] = ObjectType.PackageBody,
            ["MATERIALIZED VIEW"] = ObjectType.MaterializedView,
            ["JOIN INDEX"] = ObjectType.JoinIndex,
            ["EXTERNAL TABLE"] = ObjectType.ExternalTable,
            ["TYPE BODY"] = ObjectType.TypeBody,
            ["DQL"] = ObjectType.Query,
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Blank or whitespace input resolves to UndefinedType before any lookup, so a null never
        /// reaches the dictionary or Enum.TryParse.
        /// </summary>
        public static ObjectType ToObjectType(string? sqlObjectType)
        {
            if (string.IsNullOrWhiteSpace(sqlObjectType))
            {
                return ObjectType.UndefinedType;
            }

            // The table goes first because labels such as "PACKAGE BODY" hold a space, and "DQL"
            // maps to Query, a differently named member, so a plain parse misses both.
            if (KnownTypes.TryGetValue(sqlObjectType, out var known))
            {
                return known;
            }

            // Enum.TryParse also accepts numeric strings, so "3" resolves to whichever member
            // holds that value rather than to UndefinedType.
            return Enum.TryParse(sqlObjectType, ignoreCase: true, out ObjectType parsed) ? parsed : ObjectType.UndefinedType;
        }
    }
}
