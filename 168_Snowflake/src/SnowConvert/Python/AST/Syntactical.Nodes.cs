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
    /// Represents an *Abstract* node of the FuncTypeComment type.
    /// </summary>
    public abstract class PyFuncTypeComment: PyCompound
    {
        /// <summary>
        /// Represents the PyFuncTypeComment node name.
        /// </summary>
        public const string NodeName = "FuncTypeComment";

#pragma warning disable 169 // field never used
        /// <summary>
        /// The type comment of this node.
        /// </summary>
        private PyTypeComment TypeComment;
#pragma warning restore 169 // field never used

        /// <summary>
        /// Gets the type name of the node.
        /// </summary>
        /// <returns>Returns the type name of the node as string.</returns>
        public string GetTypeName() => "NotSupportedYet";

        //
        // Constructors
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncTypeComment" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated method from ASTBuilder.")]
        protected PyFuncTypeComment(int __filler)
            : base(0)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncTypeComment" /> class.
        /// </summary>
        /// <param name="locationInfo">The node location info.</param>
        /// <param name="isError">true if this node represent a parsing/translation error.</param>
        [ExcludeFromCodeCoverage]
        protected PyFuncTypeComment(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncTypeComment" /> class with the specified issue text.
        /// </summary>
        /// <param name="text">The text that describes the issue found when trying to parse this node.</param>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated method from ASTBuilder.")]
        protected PyFuncTypeComment(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncTypeComment" /> class with an error.
        /// </summary>
        /// <param name="locationInfo">The node location info.</param>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated method from ASTBuilder.")]
        protected PyFuncTypeComment(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncTypeComment" /> class from a token node.
        /// </summary>
        /// <param name="node">The token node to create the node from.</param>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated method from ASTBuilder.")]
        protected PyFuncTypeComment(PlainAtom node)
            : base(node)
        { }
    }
}
