/*
 * Builds a SqlOrder from an Order keyword and an optional preceding No keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        /// <summary>
        /// A null no falls back to the field orderNoDefaultValue. When the result is true a No
        /// keyword is added with the comments; otherwise Option&lt;SqlKeyword&gt;.Empty is passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOrder Order(bool? no = null, Comments comments = default) => CreateOrder((no ?? orderNoDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Order, comments));

        [ExcludeFromCodeCoverage]
        internal SqlOrder CreateOrder(Option<SqlKeyword> no, SqlKeyword order)
            => new SqlOrder(no, order);
    }
}
