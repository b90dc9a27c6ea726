/*
 * Abstract base for set-operator nodes: each concrete operator supplies its own text through
 * GetOperatorText. The constructors forward the plain, location, error and text forms to
 * SqlCompound.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    public abstract class SqlSetOperator : SqlCompound
    {
        public const string NodeName = "SetOperator";
        public abstract string GetOperatorText();
        #region Constructors

        [ExcludeFromCodeCoverage]
        protected SqlSetOperator(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSetOperator(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSetOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSetOperator(PlainAtom node) : base(node)
        { }

        #endregion
    }
}
