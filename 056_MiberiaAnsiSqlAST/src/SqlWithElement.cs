/*
 * An abstract base for the entries of a WITH list, such as the elements of SqlWithCte.CTEs. Each
 * subclass must supply GetName. The constructors pass the normal, error, location and text forms
 * straight to SqlCompound, and the __filler overload calls base(0).
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlWithElement : SqlCompound
    {
        public const string NodeName = "WithElement";

        public abstract string GetName();

        [ExcludeFromCodeCoverage]
        protected SqlWithElement(int __filler) : base(0) { }

        [ExcludeFromCodeCoverage]
        protected SqlWithElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlWithElement(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected SqlWithElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWithElement(PlainAtom node) : base(node) { }
    }
}
