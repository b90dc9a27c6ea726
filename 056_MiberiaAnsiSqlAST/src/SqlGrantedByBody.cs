/*
 * Abstract base for the body of a granted-by clause; it declares no members of its own, and its
 * constructors only pass normal, error, text and atom construction through to SqlCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST
{
    public abstract class SqlGrantedByBody : SqlCompound
    {
        public const string NodeName = "GrantedByBody";

        [ExcludeFromCodeCoverage]
        protected SqlGrantedByBody(int __filler) : base(0)
        {}

        /// <summary>
        /// The isError flag marks the node as an error node, and the location-only constructor
        /// below always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGrantedByBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlGrantedByBody(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected SqlGrantedByBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlGrantedByBody(PlainAtom node) : base(node) { }

    }
}
