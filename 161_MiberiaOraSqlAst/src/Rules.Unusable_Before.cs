using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: Unusable_Before
        #region Core factory methods

        /*
         * Production:
         *      Unusable_Before
         * 
         * Summary:
         *       | "unusable" "before" evaluationEditionOption
         * 
         * Structure:
         *      OraKeyword                                  "unusable"
         *      SqlKeyword                                  "before"
         *      OraEvaluationEditionOption                  evaluationEditionOption
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraUnusableBefore
        /// class.
        /// </summary>
        /// <param name="unusable">
        /// The Oracle keyword, UNUSABLE.
        /// </param>
        /// <param name="before">
        /// The ANSI SQL keyword, BEFORE.
        /// </param>
        /// <param name="edition">
        /// The EvaluationEditionOption node.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraUnusableBefore UnusableBefore
        (
            OraEvaluationEditionOption edition = null,
            Comments comments = null
        )
        {
            // A null edition is never kept. It is replaced by a freshly built default
            // EvaluationEditionOption, so the node always carries an edition part. UNUSABLE is an
            // Oracle keyword, while BEFORE is an ANSI one.
            return this.CreateUnusableBefore
            (
                Instance.Keyword(Ast.Keyword.Unusable, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Before, comments),
                edition ?? Instance.EvaluationEditionOption()
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraUnusableBefore
        /// class.
        /// </summary>
        /// <param name="unusable">
        /// The Oracle keyword, UNUSABLE.
        /// </param>
        /// <param name="before">
        /// The ANSI SQL keyword, BEFORE.
        /// </param>
        /// <param name="edition">
        /// The EvaluationEditionOption node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraUnusableBefore CreateUnusableBefore
        (
            OraKeyword unusable,
            SqlKeyword before,
            OraEvaluationEditionOption edition
        )
        {
            // The three parts are stored in grammar order, unusable, before, then edition.
            return new OraUnusableBefore
            (
                unusable,
                before,
                edition
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: Unusable_Before
    }
}
