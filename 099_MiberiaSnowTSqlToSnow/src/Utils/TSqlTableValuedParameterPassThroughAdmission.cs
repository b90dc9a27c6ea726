/*
 * Collects the name nodes passed as arguments to resolved calls where the name's declared table
 * type matches a user-defined type parameter of the callee, ignoring case. Output arguments are
 * excluded. Names whose declared type is not in the map are never collected. The result is a set
 * of the matching name nodes from the node's descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    public static class TSqlTableValuedParameterPassThroughAdmission
    {
        public static ISet<ISqlName> Collect(
            ICompound node,
            IReadOnlyDictionary<string, string> declaredTypeByParameterName,
            IAnsiSymbolResolver symbolResolver)
        {
            var admitted = new HashSet<ISqlName>();
            // A missing resolver or empty type map admits nothing.
            if (symbolResolver == null || declaredTypeByParameterName.Count == 0)
            {
                return admitted;
            }

            foreach (ISqlNodeWithSignatureCall call in node.Descendants(false).OfType<ISqlNodeWithSignatureCall>())
            {
                // Calls whose signature does not resolve are skipped.
                SignatureSymbol callee = symbolResolver.GetSymbol<SignatureSymbol>(call.GetName(), true);
                if (callee == null)
                {
                    continue;
                }

                foreach (IParameterExpression argument in call.GetParameterExpressions())
                {
                    // The match is against any parameter of the callee, not the one at the
                    // argument's position.
                    if (argument.GetExpr() is ISqlName name
                        && declaredTypeByParameterName.TryGetValue(name.GetName((NameFormat)15), out var typeName)
                        && !IsOutputArgument(argument)
                        && DeclaresParameterOfType(callee, typeName))
                    {
                        admitted.Add(name);
                    }
                }
            }

            return admitted;
        }

        private static bool IsOutputArgument(IParameterExpression argument)
        {
            // An EXEC argument marked OUTPUT is never admitted.
            return argument is TSqlExecuteProcedureArg executeArgument && executeArgument.Output.HasValue;
        }

        private static bool DeclaresParameterOfType(SignatureSymbol callee, string typeName)
        {
            foreach (IParameterSymbol parameter in callee.Parameters)
            {
                // Only user-defined parameter types are compared, and their names are matched
                // ordinally without case.
                if (parameter.Type is SqlUserDefinedSymbolType userType
                    && string.Equals(userType.Name, typeName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
