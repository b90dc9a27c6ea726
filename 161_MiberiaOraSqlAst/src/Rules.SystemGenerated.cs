using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: SystemGenerated
        #region Core factory methods

        /*
         * Production:
         *      SystemGenerated
         * 
         * Summary:
         *       | "system" "generated"
         * 
         * Structure:
         *      SqlKeyword                                  "system"
         *      SqlKeyword                                  "generated"
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraSystemGenerated
        /// class.
        /// </summary>
        /// <param name="system">
        /// The ANSI SQL keyword, SYSTEM.
        /// </param>
        /// <param name="generated">
        /// The ANSI SQL keyword, GENERATED.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraSystemGenerated SystemGenerated
        (
            Comments comments = null
        )
        {
            // Both words come from the ANSI keyword set, not the Oracle one, and share the same
            // comments instance.
            return this.CreateSystemGenerated
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.System, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Generated, comments)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraSystemGenerated
        /// class.
        /// </summary>
        /// <param name="system">
        /// The ANSI SQL keyword, SYSTEM.
        /// </param>
        /// <param name="generated">
        /// The ANSI SQL keyword, GENERATED.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraSystemGenerated CreateSystemGenerated
        (
            SqlKeyword system,
            SqlKeyword generated
        )
        {
            // system precedes generated, and both are SqlKeyword, so the argument order alone
            // fixes the word order.
            return new OraSystemGenerated
            (
                system,
                generated
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: SystemGenerated
    }
}
