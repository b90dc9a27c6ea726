/*
 * Abstract base shared by simple value specification nodes, such as the host-parameter variant. It
 * holds no members and only forwards each constructor form to SqlCompound.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    public abstract class SqlSimpleValueSpecification : SqlCompound
    {
        public const string NodeName = "SimpleValueSpecification";
        #region Constructors

        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecification(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecification(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlSimpleValueSpecification(PlainAtom node) : base(node)
        { }

        #endregion
    }
}
