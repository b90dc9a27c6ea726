/*
 * Declares an abstract syntax-node base for custom elements of a CREATE TYPE statement, with no
 * members of its own. Its constructors only forward to SqlCompound: the int overload passes 0, the
 * location-only overload always marks the node as an error, and the others pass isError, raw text
 * or a PlainAtom through.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlCreateTypeCustomElement : SqlCompound
    {
        public const string NodeName = "CreateTypeCustomElement";

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeCustomElement(int __filler)
            : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeCustomElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeCustomElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeCustomElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeCustomElement(PlainAtom node)
            : base(node)
        {
        }
    }
}
