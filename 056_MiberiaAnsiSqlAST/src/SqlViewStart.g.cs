using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlViewStart: SqlCompound, IPartialGrammarElement
    {
		public const string NodeName = "ViewStart";

        public virtual string GetPartialGrammarElement(IElementsContext context) =>
            "CREATE VIEW";

        [ExcludeFromCodeCoverage]
		protected SqlViewStart(int __filler) : base(0)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlViewStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlViewStart(Sequence<PlainAtom> text) : base(text)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlViewStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlViewStart(PlainAtom node) : base(node)
		{

		}
    }
}
