/*
 * Abstract base for XML node kinds such as text. It adds only a node name to XmCompound and passes
 * each constructor form straight to it.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Xml.AST
{
    /// <summary>
    /// Represents an Xml node.
    /// </summary>
    public abstract class XmNode : XmCompound
    {
        #region fields declaration
        public const string NodeName = "Node";
        #endregion

        #region Constructors
        [ExcludeFromCodeCoverage]
        protected XmNode(int __filler) : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected XmNode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected XmNode(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Builds an error node that keeps its location and sets isError to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected XmNode(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected XmNode(PlainAtom node) : base(node)
        { }
        #endregion
    }
}
