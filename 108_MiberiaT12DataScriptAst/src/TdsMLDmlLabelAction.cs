/*
 * Abstract syntax-tree base that holds a single Rows keyword for its subclasses. The public Copy
 * defers to the abstract CopyMLDmlLabelAction, so each subclass returns a copy of its own concrete
 * type. The error and text constructors leave Rows null.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using text = Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public abstract class TdsMLDmlLabelAction : TdsCompound, IMLoadAst
    {
        /// <summary>
        /// The name of this node, "MLDmlLabelAction".
        /// </summary>
        public const string NodeName = "MLDmlLabelAction";




        /// <summary>
        /// Rows
        /// </summary>
        public readonly TdsKeyword Rows;

        /// <summary>
        /// __filler only tells this overload apart from the others; the base receives 0 and no
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelAction(TdsKeyword rows, int __filler) : base(0)
        {
            this.Rows = rows;
        }

        /// <summary>
        /// Passes false, so a node built with a location and Rows is not flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelAction(ref LocationInfo locationInfo, TdsKeyword rows) : base(ref locationInfo, false)
        {
            this.Rows = rows;
        }

        /// <summary>
        /// Rows stays null; isError is passed straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelAction(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always flags the base as an error and leaves Rows null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelAction(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Makes a copy of this node.
        /// </summary>
        /// <returns>
        /// A new instance of TdsMLDmlLabelAction with the specified changes
        /// </returns>
        [ExcludeFromCodeCoverage]
        public TdsMLDmlLabelAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the token source, null by default, straight to the subclass's copy.
            return this.CopyMLDmlLabelAction(
                trackerTokenSource: trackerTokenSource
            );
        }

        [ExcludeFromCodeCoverage]
        protected abstract TdsMLDmlLabelAction CopyMLDmlLabelAction(ICopyTrackerTokenSource trackerTokenSource);
    }
}
