/*
 * Parenthesized query node: an opening punctuator, the inner query and a closing punctuator,
 * wrapped around the set-query clauses that come from SqlSetQuery.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlNestedQuery : 
        SqlSetQuery,
        ISqlNestedQuery
    {
        [Zenletia.Common.AST.Compound.First]
        public readonly SqlPunctuator Lpar;

        [Zenletia.Common.AST.Compound.After(nameof(Lpar))]
        public readonly ISqlQuery Select;

        /// <summary>
        /// Ordered after the inherited FetchFirstClause, so the closing parenthesis follows every
        /// clause.
        /// </summary>
        [Zenletia.Common.AST.Compound.After(nameof(FetchFirstClause))]
        public readonly SqlPunctuator Rpar;

        public ISqlQuery GetInnerQuery()
        {
            return Select;
        }
    }
}
