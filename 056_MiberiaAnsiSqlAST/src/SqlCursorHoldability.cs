/*
 * Holds the shared state of a cursor holdability option: two keywords, with Hold being the second.
 * Concrete variants derive from this abstract node, and Copy returns their own type through the
 * abstract CopyCursorHoldability.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlCursorHoldability : SqlCursorOption
    {
        public readonly SqlKeyword Keyword;
        public readonly SqlKeyword Hold;
        public const string NodeName = "CursorHoldability";

        [ExcludeFromCodeCoverage]
        protected SqlCursorHoldability(SqlKeyword keyword, SqlKeyword hold,  int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            Hold = hold;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCursorHoldability(ref LocationInfo locationInfo, SqlKeyword keyword, SqlKeyword hold)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            Hold = hold;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCursorHoldability(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected SqlCursorHoldability(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected SqlCursorHoldability(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlCursorHoldability(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        public SqlCursorHoldability Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Delegates to the subclass, which creates a copy of its own concrete type and handles
            // the tracker token.
            return CopyCursorHoldability(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract SqlCursorHoldability CopyCursorHoldability(ICopyTrackerTokenSource trackerTokenSource);
    }
}
