using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: optionalHierarchiesClause
        #region Core factory methods

        /*
         * Production:
         *      optionalHierarchiesClause
         * 
         * Summary:
         *       | [hierarchies]
         * 
         * Structure:
         *      Option<OraHierarchiesClause>                hierarchies
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraOptionalHierarchiesClause
        /// class.
        /// </summary>
        /// <param name="hierarchies">
        /// The HierarchiesClause node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraOptionalHierarchiesClause OptionalHierarchiesClause
        (
            OraHierarchiesClause hierarchies = null
        )
        {
            // Although the grammar marks the part as optional, a null argument is replaced by a
            // default HierarchiesClause. This means the node never receives null here.
            return this.CreateOptionalHierarchiesClause
            (
                hierarchies ?? Instance.HierarchiesClause()
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraOptionalHierarchiesClause
        /// class.
        /// </summary>
        /// <param name="hierarchies">
        /// The HierarchiesClause node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraOptionalHierarchiesClause CreateOptionalHierarchiesClause
        (
            OraHierarchiesClause hierarchies
        )
        {
            // The constructor receives the clause directly rather than as an Option.
            return new OraOptionalHierarchiesClause
            (
                hierarchies
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: optionalHierarchiesClause
    }
}
