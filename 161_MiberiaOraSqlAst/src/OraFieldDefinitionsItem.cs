/*
 * Abstract base for the entries of an OraFieldDefinitions sequence, such as
 * OraFieldDefinitionReject; it adds no members and passes each constructor form on to OraCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraFieldDefinitionsItem : OraCompound
    {
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionsItem(int __filler)
            : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionsItem(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionsItem(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// This single-location form always creates an error node by passing true as the flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionsItem(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionsItem(PlainAtom node)
            : base(node)
        { }

        public const string NodeName = "FieldDefinitionsItem";
    }
}
