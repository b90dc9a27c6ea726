/*
 * Abstract base for the nodes that can sit between the brackets of an array step, which here are
 * the integer sequence and the pointer forms. It adds no members of its own and only forwards each
 * construction route to OraCompound. Subclasses can build a plain node, a located node with an
 * error flag, or an error node from text or a location.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

#endregion

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// A base class for all AST nodes which correspond to the "Ora.ArrayStepElement" grammar rule.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class OraArrayStepElement : OraCompound
    {
        #region CONSTRUCTORS

        [ExcludeFromCodeCoverage]
        protected OraArrayStepElement(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStepElement(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStepElement(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// The location-only form always marks the node as an error by passing isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraArrayStepElement(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStepElement(PlainAtom node) : base(node)
        {
        }
        #endregion

        public const string NodeName = "ArrayStepElement";
    }
}
