/*
 * Abstract base for nodes that carry a single date expression, which its storing constructors put
 * in Date. Copy is the public entry point: it hands the new date and the tracker source to
 * CopyStartWithNextElement, which each subclass implements to create a node of its own type.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>AST Node used to represent a <c>StartWithNextElement</c>.</summary>
    [Target(typeof(OraCompound))]
    public abstract class OraStartWithNextElement : OraCompound
    {
        /// <summary>
        /// Expression set by the storing constructors; the error-recovery constructors leave it
        /// null.
        /// </summary>
        public readonly SqlExpr Date;

        public const string NodeName = "StartWithNextElement";

        [ExcludeFromCodeCoverage]
        protected OraStartWithNextElement(SqlExpr date, int __filler) : base(0)
        {
            this.Date = date;
        }

        /// <summary>Initializes an instance with location info and members.</summary>
        [ExcludeFromCodeCoverage]
        protected OraStartWithNextElement(ref LocationInfo locationInfo, SqlExpr date) : base(ref locationInfo, false)
        {
            this.Date = date;
        }

        /// <summary>Initializes a new instance of the <c>OraStartWithNextElement</c> class for error recovery.</summary>
        [ExcludeFromCodeCoverage]
        protected OraStartWithNextElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraStartWithNextElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraStartWithNextElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraStartWithNextElement(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// A null date is passed through unchanged, and the subclass's CopyStartWithNextElement
        /// decides what it means.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraStartWithNextElement Copy(SqlExpr date = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyStartWithNextElement(date, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract OraStartWithNextElement CopyStartWithNextElement(SqlExpr date, ICopyTrackerTokenSource trackerTokenSource);
    }
}
