/*
 * Abstract base for date and time type nodes that implements IType. Subclasses supply GetSize and
 * may override Value; SqlDate overrides it to SqlType.Date and returns null from GetSize.
 */
using System;
using System.Diagnostics.CodeAnalysis;


using PlainAtom = Zenletia.Common.AST.PlainAtom;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlDateTime : SqlCompound,IType
    {
        public const string NodeName = "DateTime";

        public abstract ITypeSize GetSize();

        /// <summary>
        /// Default type reported by subclasses that do not override it with a more specific type.
        /// </summary>
        public virtual SqlType Value => SqlType.Datetime;

        [ExcludeFromCodeCoverage]
        protected SqlDateTime(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTime(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTime(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTime(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTime(PlainAtom node)
            : base(node)
        {
        }
    }
}
