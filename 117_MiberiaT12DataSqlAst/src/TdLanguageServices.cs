using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.Common.Text;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdLanguageServices : LanguageServices
	{
		protected override string InitName {
			get {
				return "T12";
			}
		}
		
		protected override ImmutableArray<string> InitLineCommentMarks ()
		{
			return ImmutableArray.Create(new string[]{"--"});
		}
		
		protected override ImmutableArray<(string, string)> InitBlockCommentMarks ()
		{
			return ImmutableArray.Create(new (string, string)[]{ ("/*", "*/")});
		}
		
		protected override (string, string, string) InitCommentedAstMarks ()
		{
			return ("--", "--", null);
		}
		
		protected override EolFinder CreateEolFinder ()
		{
			// Besides CR and LF, Unicode next-line (U+0085), line separator (U+2028) and paragraph
			// separator (U+2029) also end a line.
			return new EolFinder(true, true, new char[]{'\r', '\n', '\x0085', '\x2028', '\x2029'});
		}
	}
}
