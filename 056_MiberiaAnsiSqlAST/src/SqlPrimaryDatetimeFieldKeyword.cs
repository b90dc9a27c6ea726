/*
 * Abstract base for primary datetime field keywords in the SQL syntax tree. It adds no children of
 * its own and only forwards each constructor to SqlExtractFieldKeyword. Copying goes through one
 * abstract hook, so a caller holding this base type gets back a copy of the concrete derived node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Definition of a Sql Primary Datetime Field Keyword
    /// </summary>
    /// <heirarchy>
    /// SqlAtom
    ///  |SqlKeyword
    ///   |SqlExtractFieldKeyword
    ///    |SqlPrimaryDatetimeFieldKeyword
    /// </heirarchy>
    public abstract class SqlPrimaryDatetimeFieldKeyword : SqlExtractFieldKeyword
    {
        /// <summary>
        /// The node name of the SqlPrimaryDatetimeFieldKeyword.
        /// </summary>
        public const string NodeName="PrimaryDatetimeFieldKeyword";
		
		[ExcludeFromCodeCoverage]
        protected abstract SqlPrimaryDatetimeFieldKeyword CopyPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource);
		
		/// <summary>
		/// Public entry point for copying. It does no work itself and returns whatever the derived
		/// class's CopyPrimaryDatetimeFieldKeyword produces, with a null token source when none is
		/// given.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public SqlPrimaryDatetimeFieldKeyword Copy(ICopyTrackerTokenSource trackerTokenSource= null)
        {
            return CopyPrimaryDatetimeFieldKeyword(trackerTokenSource);
        }
        /// <summary>
        /// The int argument is ignored and 0 is passed on, so the value a caller chooses has no
        /// effect.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPrimaryDatetimeFieldKeyword(SqlKeyword  keyword, int __filler) : 
                base (keyword, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlPrimaryDatetimeFieldKeyword(ref LocationInfo locationInfo, SqlKeyword  keyword) : 
                base (ref locationInfo, keyword)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlPrimaryDatetimeFieldKeyword(ref LocationInfo locationInfo, bool isError) : 
                base (ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlPrimaryDatetimeFieldKeyword(Sequence<PlainAtom> text) : 
                base (text)
        {
        }
        /// <summary>
        /// Shorthand that always marks the node as an error node by passing true for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPrimaryDatetimeFieldKeyword(ref LocationInfo locationInfo) :
                base (ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlPrimaryDatetimeFieldKeyword(PlainAtom node) :
                base (node)
        {
        }
    }
}
