/*
 * Defines an abstract syntax-tree base with no children or fields of its own; derived clause nodes
 * reach OraCompound through its constructors.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Representation of the OraXMLIndexParameterClause AST node.
    /// </summary>
    public abstract class OraXMLIndexParameterClause : OraCompound
    {
        public const string NodeName = "XMLIndexParameterClause";

        /// <summary>
        /// The int parameter only selects the base constructor that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLIndexParameterClause(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLIndexParameterClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLIndexParameterClause(
          Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error-node form: passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLIndexParameterClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLIndexParameterClause(PlainAtom node)
          : base(node)
        {
        }
    }
}
