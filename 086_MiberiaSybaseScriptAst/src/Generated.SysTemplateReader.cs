/*
 * Tells the template reader which node kinds each template category name covers. Setup does not
 * call the base method, so the returned table holds only this language's entries.
 */
#pragma warning disable 108
#pragma warning disable 0164
#pragma warning disable 0219
#pragma warning disable 162
#pragma warning disable 114
#pragma warning disable 1591
#pragma warning disable 0472
namespace Miberia.Sybase.Script.Ast
{
	using System.Collections.Generic;
	using Zenletia.Common.AST;
	using Zenletia.Common;
	using Zenletia.Common.Text;
	using Zenletia.Common.Tools.PrettyPrinter;
	using System.Diagnostics.CodeAnalysis;
	
	[ExcludeFromCodeCoverage]
	public class SysTemplateReader : Miberia.Transact.Script.Ast.TSqlsTemplateReader
	{
		
		protected override Dictionary<string, int[]> Setup()
		{
			var result = new Dictionary<string, int[]>();
			result.Add("Punctuator", new int[]{
				SysConstants.Comma
			});
			result.Add("Atom", new int[]{
				SysConstants.Punctuator,
				SysConstants.Comma,
				SysConstants.Ident,
				SysConstants.Keyword,
				SysConstants.Literal,
				SysConstants.Operator
			});
			// Compound and Stat list the same two statement kinds here.
			result.Add("Compound", new int[]{
				SysConstants.EmptyStat,
				SysConstants.StatWithTermination
			});
			result.Add("Stat", new int[]{
				SysConstants.EmptyStat,
				SysConstants.StatWithTermination
			});
			return result;
		}
	}
}
