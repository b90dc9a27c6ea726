/*
 * Abstract base for value-expression nodes. It adds only a node name, and each constructor passes
 * straight through to TdsExpr, so subclasses choose a normal, location-carrying, error or raw-text
 * form.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Base class for AST nodes of Tpt subtype TdsTptValueExpression
    /// </summary>
    public abstract class TdsTptValueExpression : TdsExpr, ITptAst
    {
        public const string NodeName = "TptValueExpression";

        /// <summary>
        /// The argument is ignored; 0 is always passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpression(int __filler) : base(0)
        {
        }


        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpression(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpression(PlainAtom node) : base(node)
        {
        }


    }
}
