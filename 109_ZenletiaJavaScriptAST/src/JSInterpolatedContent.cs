/*
 * Abstract base for the pieces that make up a template literal's content, which JSTemplateLiteral
 * holds as a sequence. It adds no members and only forwards each construction form (plain,
 * located, error and raw text) to JSCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Represents the content inside of a template literal.
    /// </summary>
    public abstract partial class JSInterpolatedContent : JSCompound
    {
        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "InterpolatedContent";

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedContent(int __filler)
            : base(0)
        { /* Nothing to do */ }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedContent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedContent(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error form at a location: always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSInterpolatedContent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedContent(PlainAtom node)
            : base(node)
        { }
    }
}
