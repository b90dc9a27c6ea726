/*
 * Abstract base for the TdHash and TdValues nodes in these files. It adds no fields or slots and
 * only forwards each constructor variant to TdCompound.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using AnsiSql = Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;

    using static TdConstants;

    public abstract class TdValuesHash : TdCompound
    {
        public const string NodeName = "ValuesHash";

        [ExcludeFromCodeCoverage]
        protected TdValuesHash(int __filler)
            : base(0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdValuesHash(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdValuesHash(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        /// <summary>
        /// A node built from a location alone is always an error node, because isError is fixed to
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdValuesHash(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdValuesHash(PlainAtom node) : base(node)
        {
        }
    }
}
