/*
 * Abstract base for the QUERY_LOGGING ON/OFF setting, holding only the On keyword; subclasses do
 * the copying in CopyQueryLoggingOn, which the public Copy calls.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// QueryLoggingOn = Node kind for "{QUERY_LOGGING | QUERYLOG} [SET] {OFF | ON}"
    /// </summary>
    public abstract class TdQueryLoggingOn : TdCompound
    {
        /// <summary>
        /// The set [{OFF | ON}] of node's members.
        /// </summary>
        public readonly SqlKeyword On;
        
        public const string NodeName = "QueryLoggingOn";
        /// <summary>
        /// Each subclass builds its own copy here, since this base knows only the On member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract TdQueryLoggingOn CopyQueryLoggingOn(ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// None of these constructors checks On for null, and the error and text forms leave it
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOn(SqlKeyword on, int __filler) : base(0)
        {
            this.On = on;
        }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOn(ref LocationInfo locationInfo, SqlKeyword on) : base(ref locationInfo, false)
        {
            this.On = on;
        }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOn(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOn(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdQueryLoggingOn(PlainAtom node) : base(node) { }
        
        /// <summary>
        /// Passes the token source unchanged to the subclass's CopyQueryLoggingOn.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdQueryLoggingOn Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyQueryLoggingOn(trackerTokenSource);
        }
    }

}
