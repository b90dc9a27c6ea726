/*
 * Abstract base for begin-query-logging option nodes that adds only a NodeName constant to
 * TdCompound. Its protected constructors pass each building mode (filler, location with error
 * flag, raw text, location alone, wrapped atom) straight to the base.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using global::Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;

    public abstract class TdBeginQueryLoggingOption : TdCompound
    {
        public const string NodeName = "BeginQueryLoggingOption";
        [ExcludeFromCodeCoverage]
        protected TdBeginQueryLoggingOption(int __filler) : base(0) {}
        [ExcludeFromCodeCoverage]
        protected TdBeginQueryLoggingOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected TdBeginQueryLoggingOption(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// The location-only form always marks the node as an error by passing true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBeginQueryLoggingOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdBeginQueryLoggingOption(PlainAtom node) : base(node) { }
    }
}
