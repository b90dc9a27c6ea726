/*
 * Abstract base for case-option nodes. It forwards each constructor form to SqlCompound and
 * requires subclasses to report their Precedence.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
        
    public abstract class SqlCaseOption : SqlCompound, ISqlCompound
    {
        #region Constants
        
        public new const string NodeName = "CaseOption";
        #endregion
        
        /// <summary>
        /// The int parameter only selects the base constructor without a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseOption(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCaseOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCaseOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error form with no children; it always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCaseOption(PlainAtom node) : base(node)
        {
        }

        protected abstract Precedence Precedence { get; }
    }
}
