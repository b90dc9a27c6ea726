/*
 * Abstract base for the data-type attributes of a column definition in the syntax tree. It
 * supplies the constructor forms that subclasses chain to: a plain one, located ones with or
 * without an error flag, and error ones built from raw text or a single atom. Its static
 * constructor reads TdLanguageServices.InitToken, which runs that type's static initialization
 * before any attribute node is made.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;

    public abstract partial class TdDataTypeAttribute : TdCompound, ISqlColumnDefinitionOption
    {
        public const string NodeName = "DataTypeAttribute";


        /// <summary>
        /// The int argument is never read; it only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataTypeAttribute(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataTypeAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataTypeAttribute(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, so a node built this way is an error node at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataTypeAttribute(ref LocationInfo locationInfo) :
                            base(locationInfo: ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataTypeAttribute(PlainAtom node) :
                        base(node: node)
        {
        }

        private static readonly Zenletia.Common.Nil InitToken;

        static TdDataTypeAttribute() => InitToken = TdLanguageServices.InitToken;
    }
}
