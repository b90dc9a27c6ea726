/*
 * Represents a MERGE insert body written as DEFAULT VALUES, carrying that clause as its one child.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    [Compound("MergeInsertDefaultValuesBody")]
    [Factory(typeof(Factory<SqlMergeInsertDefaultValuesBody, SqlMergeInsertDefaultValuesBody.Builder>))]
    public partial class SqlMergeInsertDefaultValuesBody : SqlMergeInsertBaseBody
    {
        /// <summary>
        /// Attributed as a non-null child, and it is the only member this class declares.
        /// </summary>
        [Child, NotNull]
        public readonly SqlInsertValuesDefaultValues DefaultValues;
    }
}
