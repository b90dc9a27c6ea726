using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Represents an *Abstract* node of the ElifStat type.
    /// </summary>
    public abstract class PyElifStat: PyCompound
    {
        /// <summary>
        /// Gets the elif keyword.
        /// </summary>
        public readonly PyKeyword Elif;
        /// <summary>
        /// Gets the condition expression.
        /// </summary>
        public readonly PyNamedExpr NamedExpr;
        /// <summary>
        /// Gets the colon punctuator.
        /// </summary>
        public readonly PyPunctuator Colon;
        /// <summary>
        /// Gets the statement body.
        /// </summary>
        public readonly PyBlock Block;

        /// <summary>
        /// Initializes a new instance of the <see cref="PyElifStat" /> class.
        /// </summary>
        /// <param name="elif">The value of <see cref="Elif" />.</param>
        /// <param name="namedExpr">The value of <see cref="NamedExpr" />.</param>
        /// <param name="colon">The value of <see cref="Colon" />.</param>
        /// <param name="block">The value of <see cref="Block" />.</param>
        [ExcludeFromCodeCoverage]
        protected PyElifStat(PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, int __filler)
            : base(0)
        {
            // The members are stored as given, with no null checks in this type. This constructor
            // takes no source location.
            Elif = elif;
            NamedExpr = namedExpr;
            Colon = colon;
            Block = block;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyElifStat" /> class.
        /// </summary>
        /// <param name="locationInfo">The node location info.</param>
        /// <param name="elif">The value of <see cref="Elif" />.</param>
        /// <param name="namedExpr">The value of <see cref="NamedExpr" />.</param>
        /// <param name="colon">The value of <see cref="Colon" />.</param>
        /// <param name="block">The value of <see cref="Block" />.</param>
        [ExcludeFromCodeCoverage]
        protected PyElifStat(ref LocationInfo locationInfo, PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block)
            : base(ref locationInfo, isError: false)
        {
            // This stores the members for a parsed, non-error node at the given source location.
            Elif = elif;
            NamedExpr = namedExpr;
            Colon = colon;
            Block = block;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyElifStat" /> class.
        /// </summary>
        /// <param name="locationInfo">The node location info.</param>
        /// <param name="isError">true if this node represent a parsing/translation error.</param>
        [ExcludeFromCodeCoverage]
        protected PyElifStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyElifStat" /> class with the specified issue text.
        /// </summary>
        /// <param name="text">The text that describes the issue found when trying to parse this node.</param>
        [ExcludeFromCodeCoverage]
        protected PyElifStat(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyElifStat" /> class with an error.
        /// </summary>
        /// <param name="locationInfo">The node location info.</param>
        [ExcludeFromCodeCoverage]
        protected PyElifStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyElifStat" /> class from a token node.
        /// </summary>
        /// <param name="node">The token node to create the node from.</param>
        [ExcludeFromCodeCoverage]
        protected PyElifStat(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// Represents the PyElifStat node name.
        /// </summary>
        public const string NodeName = "ElifStat";

        //
        // Methods
        //
        /// <summary>
        /// Constructs a new node with the same data as this node except the specified ones.
        /// </summary>
        /// <param name="namedExpr">A replacement value for the <see cref="NamedExpr" /> or null for reusing the current value.</param>
        /// <param name="block">A replacement value for the <see cref="Block" /> or null for reusing the current value.</param>
        /// <param name="trackerTokenSource">The tracker token source that is used for tracking positional changes if any.</param>
        [ExcludeFromCodeCoverage]
        public PyElifStat Copy(PyNamedExpr namedExpr = null, PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copying is handed to the concrete subtype, which decides how to rebuild itself. A
            // null argument keeps the current value of that member.
            return CopyElifStat(namedExpr: namedExpr, block: block, trackerTokenSource: trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        protected abstract PyElifStat CopyElifStat(PyNamedExpr namedExpr, PyBlock block, ICopyTrackerTokenSource trackerTokenSource);
    }
}
