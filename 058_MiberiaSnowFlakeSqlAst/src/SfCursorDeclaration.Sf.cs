/*
 * Builds a cursor declaration node of the form name CURSOR [arguments] FOR
 * query-or-resultset-name.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit : Zenletia.Common.AST.Emit
    {
        #region Factories

        /// <summary>
        /// Initializes a new <see cref="SfCursorDeclaration"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfCursorDeclaration CursorDeclaration(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlCursorSetQueryOrName queryOrResultsetName, Miberia.AnsiSql.AST.SqlArgumentList arguments = default, Zenletia.Common.AST.Comments comments = default)
        {
            // CURSOR and FOR both receive the supplied comments. The argument list is wrapped with
            // Option.New and placed between them, matching the order passed to
            // CreateCursorDeclaration.
            return this.CreateCursorDeclaration(name, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cursor, comments), Zenletia.Common.AST.Option.New(arguments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), queryOrResultsetName);
        }

        #endregion
    }
}
