/*
 * Adds a LineComment extension to SqlEmit that builds a line comment through the SQL language
 * services singleton.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public static class LineCommentExt
	{
		public static Zenletia.Common.AST.LineComment LineComment(this SqlEmit emit, string text) { return Zenletia.Common.AST.LineComment.Emit(text, (Zenletia.Common.AST.LanguageServices)SqlLanguageServices.Instance); }
	}
}
