using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Helper for out parameter processing in Postgres
    /// </summary>
    [Export(typeof(PgOutParameterHelper))]
    public class PgOutParameterHelper : OutParameterHelper
    {
        /// <summary>
        /// Gets the transformed variable name.
        /// </summary>
        /// <param name="defaultName">The default name.</param>
        /// <returns></returns>
        public override string GetTransformedVariableName(string defaultName)
        {
            // Names beginning with '$' are positional references, which get the generated name
            // that the unnamed parameter received; every other name passes through unchanged.
            if (defaultName.StartsWith('$'))
            {
                return NamelessParamaterHelper.GetGeneratedName(defaultName);
            }
            return defaultName;
        }

        /// <summary>
        /// Builds the return statement.
        /// </summary>
        /// <param name="procedureParameters">The procedure parameters.</param>
        /// <returns></returns>
        public override SqlReturnStatement BuildReturnStatement(IEnumerable<IParameterSymbol> procedureParameters)
        {
            // Only the number of out parameters matters here; the object itself is built from the
            // full parameter list.
            var outParametersCount = procedureParameters.Where(base.IsOutParameter).Count();
            // With no out parameters the routine returns NULL, so every generated routine still
            // ends in a return statement.
            SqlExpr dmlReturnValue = sql.LiteralExpr(sql.Literal(LiteralValue.Null));
            if (outParametersCount >= 1)
            {
                dmlReturnValue = GenerateObjectConstruct(procedureParameters);
            }
            var returnStatement = sql.ReturnStatement(dmlReturnValue);
            return returnStatement;
        }
    }
}
