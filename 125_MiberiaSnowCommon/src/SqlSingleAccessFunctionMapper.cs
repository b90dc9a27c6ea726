/*
 * Maps function names to equivalent names through a case-insensitive table, which starts with
 * three current date/time names mapped to themselves. Subclasses change the table by overriding
 * the add and remove hooks. The constructor calls add before remove, so a removal can drop a
 * seeded or newly added entry.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Common
{
    public class SqlSingleAccessFunctionMapper
    {
        private readonly Dictionary<string, string> functionsMapping = new(StringComparer.OrdinalIgnoreCase)
        {
            {"CURRENT_DATE", "CURRENT_DATE"},
            {"CURRENT_TIME", "CURRENT_TIME"},
            {"CURRENT_TIMESTAMP", "CURRENT_TIMESTAMP"},
        };

        public SqlSingleAccessFunctionMapper()
        {
            // These virtual hooks run inside the base constructor, before any derived constructor
            // body, so overrides must not depend on state that a derived constructor sets.
            AddFunctions();
            RemoveFunctions();
        }

        public bool IsValidSingleAccessFunction(string originalFunction)
        {
            return functionsMapping.ContainsKey(originalFunction);
        }

        public string GetEquivalentFunctionName(string originalFunction)
        {
            // An unknown name yields null rather than throwing. Because the lookup ignores case,
            // current_date returns CURRENT_DATE.
            if (!IsValidSingleAccessFunction(originalFunction))
            {
                return null;
            }
            return functionsMapping[originalFunction];
        }

        protected virtual void AddFunctions(IDictionary<string, string> functions)
        {
        }

        protected virtual void RemoveFunctions(IDictionary<string, string> functions)
        {
        }

        private void AddFunctions()
        {
            AddFunctions(functionsMapping);
        }

        private void RemoveFunctions()
        {
            RemoveFunctions(functionsMapping);
        }
    }
}
