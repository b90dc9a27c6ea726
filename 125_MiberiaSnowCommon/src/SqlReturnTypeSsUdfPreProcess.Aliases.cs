// Added: the other half of the partial SqlReturnTypeSsUdfPreProcess, which the first commit does not hold;
// written from its callers (HasUnsupportedReturnDataType here, the override in 089's Db2ReturnTypeSsUdfPreProcess,
// which adds to base.UnsupportedAliases).
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    public partial class SqlReturnTypeSsUdfPreProcess<TContext>
    {
        /// <summary>
        /// The return data types (type aliases) a Snowflake Scripting UDF cannot return. The common
        /// preprocess knows none; each dialect adds the aliases of its own types.
        /// </summary>
        protected virtual ImmutableHashSet<SqlType> UnsupportedAliases => ImmutableHashSet<SqlType>.Empty;
    }
}
