/*
 * Decides whether an SSIS destination component writes to a fixed, literal table name, using its
 * AccessMode property to choose where the name comes from. Modes 0 and 3 read OpenRowset directly,
 * and mode 1 looks up the variable named by OpenRowsetVariable. Mode 2 (a SQL command) and any
 * other value are rejected. On failure literalTable stays null and detail holds a short reason
 * code; on success detail is empty.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace
{
    public static class SsisDestinationTableResolver
    {
        public static bool TryResolveLiteralTable(DtsxComponent component, IReadOnlyList<EtlVariableDefinition> definitions, out string literalTable, out string detail)
        {
            ArgumentNullException.ThrowIfNull(component);
            ArgumentNullException.ThrowIfNull(definitions);

            literalTable = null;
            // Property names match regardless of case, and the first match wins. A missing
            // AccessMode reads as null and falls through to UnsupportedAccessMode.
            var accessMode = ReadProperty(component, "AccessMode");

            if (accessMode == "2")
            {
                detail = "SqlCommandAccessMode";
                return false;
            }

            if (accessMode == "0" || accessMode == "3")
            {
                var value = ReadProperty(component, "OpenRowset");
                if (string.IsNullOrWhiteSpace(value) || LooksDynamic(value))
                {
                    detail = "OpenRowsetNotLiteral";
                    return false;
                }
                literalTable = value;
                detail = string.Empty;
                return true;
            }

            if (accessMode == "1")
            {
                var variableName = ReadProperty(component, "OpenRowsetVariable");
                var definition = SsisVariableLookup.Find(definitions, variableName);
                // The variable must exist, have no expression and hold a string without a variable
                // reference. For example, a value dbo.Sales passes, while @[User::Tbl] is
                // rejected.
                if (definition == null || definition.HasExpression || definition.Value is not string value || LooksDynamic(value))
                {
                    detail = "TableVariableNotLiteral";
                    return false;
                }
                literalTable = value;
                detail = string.Empty;
                return true;
            }

            detail = "UnsupportedAccessMode";
            return false;
        }

        private static string ReadProperty(DtsxComponent component, string name)
        {
            foreach (var property in component.Properties)
            {
                if (string.Equals(property.Name.Value.AsString(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return property.TextContents.Value.AsString();
                }
            }
            return null;
        }

        /// <summary>
        /// Any embedded @[ counts as a variable reference, which makes the value non-literal.
        /// </summary>
        private static bool LooksDynamic(string value) => value.Contains("@[", StringComparison.Ordinal);
    }
}
