/*
 * Declares the abstract base for the body of a CREATE TYPE definition, the type of
 * SqlCreateTypeDefinition.DefinitionBody, from which concrete body kinds derive. It adds no
 * members. Each constructor forwards to SqlCompound: the int overload passes 0, and the
 * location-only overload always marks the node as an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlCreateTypeDefinitionBody : SqlCompound
    {
        public const string NodeName = "CreateTypeDefinitionBody";

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinitionBody(int __filler)
            : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinitionBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinitionBody(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinitionBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeDefinitionBody(PlainAtom node)
            : base(node)
        {
        }
    }
}
