using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: Shards_
        #region Core factory methods

        /*
         * Production:
         *      Shards_
         * 
         * Summary:
         *       | "shards" "(" name {tableFactorOption} ")"
         * 
         * Structure:
         *      OraKeyword                                  "shards"
         *      SqlPunctuator                               "("
         *      SqlName                                     name
         *      Sequence<ISqlTableFactorOption>             options
         *      SqlPunctuator                               ")"
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraShardsClause
        /// class.
        /// </summary>
        /// <param name="shards">
        /// The Oracle keyword, SHARDS.
        /// </param>
        /// <param name="lpar">
        /// The ANSI SQL punctuator, Left Paren {"("}.
        /// </param>
        /// <param name="name">
        /// The SqlName node.
        /// </param>
        /// <param name="options">
        /// The Sequence of ISqlTableFactorOption nodes.
        /// </param>
        /// <param name="rpar">
        /// The ANSI SQL punctuator, Right Paren {")"}.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraShardsClause ShardsClause
        (
            SqlName name,
            Sequence<ISqlTableFactorOption> options = null,
            Comments comments = null
        )
        {
            // The arguments follow CreateShardsClause's parameter order, where rpar comes before
            // options. This differs from the grammar order, in which the options sit inside the
            // parentheses. A null options list becomes an empty sequence.
            return CreateShardsClause
            (
                Instance.Keyword(Ast.Keyword.Shards, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                name,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                options ?? Sequence<ISqlTableFactorOption>.Empty
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraShardsClause
        /// class.
        /// </summary>
        /// <param name="lpar">
        /// The ANSI SQL punctuator, Left Paren {"("}.
        /// </param>
        /// <param name="name">
        /// The SqlName node.
        /// </param>
        /// <param name="options">
        /// The Sequence of ISqlTableFactorOption nodes.
        /// </param>
        /// <param name="rpar">
        /// The ANSI SQL punctuator, Right Paren {")"}.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraShardsClause CreateShardsClause
        (
            OraKeyword shards,
            SqlPunctuator lpar,
            SqlName name,
            SqlPunctuator rpar,
            Sequence<ISqlTableFactorOption> options
        )
        {
            // The node constructor receives rpar before options too. If any of these signatures is
            // reordered to follow the grammar, every call site must change together, or the
            // sequence and the punctuator would land in the wrong slots.
            return new OraShardsClause
            (
                shards, 
                lpar,
                name,
                rpar,
                options
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: Shards_
    }
}
