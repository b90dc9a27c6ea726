using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
#if Non_Deterministic_Unit_Test
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    [SuppressMessage("ReSharper", "ArrangeStaticMemberQualifier")]
    [SuppressMessage("ReSharper", "RedundantNameQualifierForLocalVariable")]
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    [SuppressMessage("ReSharper", "NotResolvedInText")]
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    [SuppressMessage("ReSharper", "ArrangeThisQualifier")]
    [SuppressMessage("ReSharper", "ConvertIfStatementToNullCoalescingExpression")]
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeEvident")]
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeNotEvident")]
    [SuppressMessage("ReSharper", "ArrangeNamespaceBody")]
#endif
    public abstract class SqlFetchStatementAction : SqlCompound
    {
        public const string NodeName = "FetchStatementAction";

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementAction(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementAction(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementAction(PlainAtom node)
            : base(node)
        {
        }
    }
}
