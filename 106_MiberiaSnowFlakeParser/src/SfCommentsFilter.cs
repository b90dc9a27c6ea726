/*
 * Walks tokens starting at tk, adding each _LINECOMMENTDS token to the current section as a line
 * comment and handing every other token to the base ProcessCommentsTokens; returns true when that
 * call does, and false when the scanner has no more tokens.
 */
using Zenletia.Common.Tools.Parser;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;

namespace Miberia.SnowFlake.Parser
{
    public class SfCommentsFilter : Miberia.AnsiSql.Parser.CommentsFilter
	{
		public SfCommentsFilter(Miberia.AnsiSql.Parser.SqlParser parser) : base(parser) { }

		protected override bool FilterTokens(ref Zenletia.Parsers.Coco.Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
		{
			// Starts null and is passed by ref on every pass, so the base method can keep one list
			// across tokens.
			List<(string val, LocationInfo location)> comments = null;
			LocationInfo location = default;
			do
			{
				// Handle line comments
				if (tk.kind == Tokens._LINECOMMENTDS)
				{
					currentSection!.AddComment(CreateLineComment(tk.val, ref base.CreateLocationInfo(tk, ref location, false)));
				}
				// Handle block comments
				else
				{
					if (base.ProcessCommentsTokens(ref tk, scanner, ref comments))
					{
						return true;
					}
				}
			}
			while (scanner.Next(ref tk));
			return false;
		}
	}
}
