/*
 * Models the DELETE action of a MERGE statement as an AST node that adds one required child, the
 * DELETE keyword.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [Compound("MergeDeleteSpecification")]
    [Factory(typeof(Factory<SqlMergeDeleteSpecification, SqlMergeDeleteSpecification.Builder>))]
    public partial class SqlMergeDeleteSpecification : SqlMergeQuerySpecification
    {
        [Child, NotNull]
        public readonly SqlKeyword Delete;

        /// <summary>
        /// A constant per subclass, so callers can tell merge actions apart by Type.
        /// </summary>
        public override MergeAction Type => MergeAction.DELETE;
    }
}
