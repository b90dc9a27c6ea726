using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: unusableEditionsClause
        #region Core factory methods

        /*
         * Production:
         *      unusableEditionsClause
         * 
         * Summary:
         *       | unusableBefore ["unusableBeginningWith"]
         *       | unusableBeginningWith
         * 
         * Structure:
         *      Option<OraUnusableBefore>                   unusableBefore
         *      Option<OraUnusableBeginningWith>            unusableBeginningWith
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraUnusableEditionsClause
        /// class.
        /// </summary>
        /// <param name="unusableBefore">
        /// The UnusableBefore node.
        /// </param>
        /// <param name="unusableBeginningWith">
        /// The UnusableBeginningWith node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraUnusableEditionsClause UnusableEditionsClause
        (
            OraUnusableBefore unusableBefore = null,
            OraUnusableBeginningWith unusableBeginningWith = null
        )
        {
            // Either part may be null and is wrapped as an empty option. Unlike the Unusable*
            // factories, no default node is substituted, so both can end up empty.
            return this.CreateUnusableEditionsClause
            (
                Option.New(unusableBefore),
                Option.New(unusableBeginningWith)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraUnusableEditionsClause
        /// class.
        /// </summary>
        /// <param name="unusableBefore">
        /// The UnusableBefore node.
        /// </param>
        /// <param name="unusableBeginningWith">
        /// The UnusableBeginningWith node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraUnusableEditionsClause CreateUnusableEditionsClause
        (
            Option<OraUnusableBefore> unusableBefore,
            Option<OraUnusableBeginningWith> unusableBeginningWith
        )
        {
            // When neither part is present, a different constructor overload is used that takes a
            // LocationInfo by reference. This way an empty clause still gets a location object
            // even though there is no child to derive one from.
            if (!unusableBefore.HasValue && !unusableBeginningWith.HasValue)
            {
                // A default-constructed LocationInfo is used here, so no source position is
                // carried for the empty clause.
                LocationInfo location = new LocationInfo();
                return new OraUnusableEditionsClause(unusableBefore, unusableBeginningWith, ref location);
            }
            else { return new OraUnusableEditionsClause(unusableBefore, unusableBeginningWith); }
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: unusableEditionsClause
    }
}
