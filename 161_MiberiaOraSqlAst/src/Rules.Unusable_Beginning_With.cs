using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: Unusable_Beginning_With
        #region Core factory methods

        /*
         * Production:
         *      Unusable_Beginning_With
         * 
         * Summary:
         *       | "unusable" "beginning" "with" evaluationEditionOption
         * 
         * Structure:
         *      OraKeyword                                  "unusable"
         *      OraKeyword                                  "beginning"
         *      SqlKeyword                                  "with"
         *      OraEvaluationEditionOption                  evaluationEditionOption
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraUnusableBeginningWith
        /// class.
        /// </summary>
        /// <param name="unusable">
        /// The Oracle keyword, UNUSABLE.
        /// </param>
        /// <param name="beginning">
        /// The Oracle keyword, BEGINNING.
        /// </param>
        /// <param name="with">
        /// The ANSI SQL keyword, WITH.
        /// </param>
        /// <param name="edition">
        /// The EvaluationEditionOption node.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraUnusableBeginningWith UnusableBeginningWith
        (
            OraEvaluationEditionOption edition = null,
            Comments comments = null
        )
        {
            // As with UnusableBefore, a null edition becomes a new default
            // EvaluationEditionOption. UNUSABLE and BEGINNING come from the Oracle set, while WITH
            // comes from the ANSI set.
            return this.CreateUnusableBeginningWith
            (
                Instance.Keyword(Ast.Keyword.Unusable, comments),
                Instance.Keyword(Ast.Keyword.Beginning, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments),
                edition ?? Instance.EvaluationEditionOption()
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraUnusableBeginningWith
        /// class.
        /// </summary>
        /// <param name="unusable">
        /// The Oracle keyword, UNUSABLE.
        /// </param>
        /// <param name="beginning">
        /// The Oracle keyword, BEGINNING.
        /// </param>
        /// <param name="with">
        /// The ANSI SQL keyword, WITH.
        /// </param>
        /// <param name="edition">
        /// The EvaluationEditionOption node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraUnusableBeginningWith CreateUnusableBeginningWith
        (
            OraKeyword unusable,
            OraKeyword beginning,
            SqlKeyword with,
            OraEvaluationEditionOption edition
        )
        {
            // unusable and beginning are both OraKeyword, so only this ordering keeps UNUSABLE
            // ahead of BEGINNING.
            return new OraUnusableBeginningWith
            (
                unusable,
                beginning,
                with,
                edition
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: Unusable_Beginning_With
    }
}
