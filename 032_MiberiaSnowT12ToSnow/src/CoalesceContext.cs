using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
	/// Struct to hold the list of SqlType of a COALESCE function call.
	/// </summary>
    public struct CoalesceContext
    {
        /// <summary>
        /// List of symbols/values to be returned by the COALESCE expression replacement.
        /// </summary>
        /// <value> Order is kept in case casting to multiple types is required. </value>
        public IList<SqlType> Symbols { get; set; }
    }
}
