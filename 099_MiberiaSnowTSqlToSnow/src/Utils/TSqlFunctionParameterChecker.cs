/*
 * Collects, for one T-SQL function definition, its declared parameter names and the non-@ name
 * expressions used in its body. Analyze fills ParameterNames first, then BodyIdentifiers; neither
 * collection is cleared, so repeated calls add to earlier results.
 */
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    public class TSqlFunctionParameterChecker : IFunctionParameterChecker
    {
        /// <summary>
        /// Gets the set of identifiers found in the function body.
        /// </summary>
        public HashSet<string> BodyIdentifiers { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets the ordered list of parameter names declared in the function signature.
        /// </summary>
        public List<string> ParameterNames { get; } = new();

        public void Analyze(SqlCreateFunction node)
        {
            CollectParameterNames(node);

            // With no body or no parameters the body scan is skipped, so BodyIdentifiers gets
            // nothing new.
            if (!node.Body.HasValue || ParameterNames.Count == 0)
            {
                return;
            }

            // Names in the @-prefixed form are left out, and only the remaining name expressions
            // are normalized.
            foreach (var identifier in node.Body.Value.DescendentCompounds(false).OfType<SqlExprName>().Where(name => name is not TSqlAtNameExpr).Select(TSqlParameterNameUtils.Normalize))
            {
                if (!string.IsNullOrEmpty(identifier))
                {
                    BodyIdentifiers.Add(identifier);
                }
            }
        }

        private void CollectParameterNames(SqlCreateFunction node)
        {
            if (!node.ParameterList.HasValue)
            {
                return;
            }

            foreach (var parameter in node.ParameterList.Value.ParametersDeclarionList)
            {
                if (parameter.Name.HasValue)
                {
                    // Parameter names are stored upper-cased and in declaration order, and
                    // duplicates are kept.
                    ParameterNames.Add(parameter.Name.Value.GetName(NameFormat.UpperCase));
                }
            }
        }

    }
}
