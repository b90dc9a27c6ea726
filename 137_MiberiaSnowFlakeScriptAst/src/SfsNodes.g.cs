#pragma warning disable 1591
namespace Miberia.SnowFlake.Script.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using _ = Zenletia.Common.Nil;

    public abstract class SfsComment : CustomComment, ISfsComment
    {
        private static readonly _ InitToken = SfsLanguageServices.InitToken;

        internal SfsComment(string spaces, ref LocationInfo loc) : base(spaces, ref loc)
        {
        }

        protected SfsComment()
        {
        }
    }
    
    public abstract class SfsCompound : Compound, ISfsCompound
    {
        public const string NodeName = "Compound";
        private static readonly _ InitToken = SfsLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected SfsCompound(int __filler) : base(0)
        {
            var checkOnlyInTestRuns = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfsCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var checkOnlyInTestRuns = InitToken;
        }

        [ExcludeFromCodeCoverage] protected SfsCompound(Sequence<PlainAtom> text) : base(text)
        {
            var checkOnlyInTestRuns = InitToken;
        }
        
        [ExcludeFromCodeCoverage] protected SfsCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var checkOnlyInTestRuns = InitToken;
        }
        
        [ExcludeFromCodeCoverage] protected SfsCompound(PlainAtom node) : base(node)
        {
            var checkOnlyInTestRuns = InitToken;
        }

        [ExcludeFromCodeCoverage] public override LanguageServices Services => SfsLanguageServices.Instance;
    }
}
