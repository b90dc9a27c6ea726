/*
 * Builds the node for RELEASE, an optional DELETED, ROWS, and then optional AND, RESET, LOAD and
 * IDENTITY keywords. The public method resolves each nullable flag into a keyword option, and the
 * internal factory constructs the node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterTableReleaseRows::
    //    RELEASE DELETED? ROWS (AND RESET)? LOAD? IDENTITY?;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterTableReleaseRows AlterTableReleaseRows(bool? deleted = default, bool? and = default, bool? reset = default, bool? load = default, bool? identity = default, Comments comments = default)
        {
            // RELEASE, DELETED, RESET and LOAD come from this class's Instance as TdKeyword
            // tokens, while ROWS, AND and IDENTITY come from SqlEmit. RELEASE and ROWS are always
            // emitted. AND and RESET are resolved separately, each falling back to its own default
            // field when null, so AND RESET appears as a pair only when both resolve true. For
            // example, and: true with reset: false and every other flag false yields RELEASE ROWS
            // AND.
            return CreateAlterTableReleaseRows(
                 Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Release,comments),
                (deleted == null ? alterTableReleaseRowsDeletedDefaultValue : deleted.Value)
                 ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Deleted,comments)
                 : Option<TdKeyword>.Empty,
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows,comments),
                (and == null ? alterTableReleaseRowsAndDefaultValue : and.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And,comments)
                 : Option<SqlKeyword>.Empty,
                (reset == null ? alterTableReleaseRowsResetDefaultValue : reset.Value)
                 ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Reset,comments)
                 : Option<TdKeyword>.Empty,
                (load == null ? alterTableReleaseRowsLoadDefaultValue : load.Value)
                 ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Load,comments)
                 : Option<TdKeyword>.Empty,
                (identity == null ? alterTableReleaseRowsIdentityDefaultValue : identity.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Identity,comments)
                 : Option<SqlKeyword>.Empty
            );
        }
        /// <summary>
        /// Keeps the clause order, mixing TdKeyword and SqlKeyword options, and only calls the
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableReleaseRows CreateAlterTableReleaseRows(TdKeyword release, Option<TdKeyword> deleted, SqlKeyword rows, Option<SqlKeyword> and, Option<TdKeyword> reset, Option<TdKeyword> load, Option<SqlKeyword> identity)
        {
            return new TdAlterTableReleaseRows(release,deleted,rows,and,reset,load,identity);
        }
    }
}
