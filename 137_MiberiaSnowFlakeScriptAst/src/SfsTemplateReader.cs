// Added: SfsLanguageServices.GetTemplateReader creates this reader, which the first commit does not hold;
// written like the other languages' template readers (CalsTemplateReader, PgsTemplateReader): the node
// sets the pretty-printer template may name, as SfsLanguageServices.CreateLanguageSetup lists them.
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.SnowFlake.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfsTemplateReader : TemplateReader
    {
        protected override Dictionary<string, int[]> Setup()
        {
            var map = new Dictionary<string, int[]>();
            map.Add("Atom", new[] { SfsConstants.Ident, SfsConstants.Keyword, SfsConstants.Punctuator, SfsConstants.StatementTermination, SfsConstants.TextArgument });
            map.Add("TextComment", new int[0]);
            map.Add("Comment", new int[0]);
            map.Add("Compound", new[] { SfsConstants.EmptyStat, SfsConstants.StatWithTermination, SfsConstants.Unit, SfsConstants.AssignmentStatement, SfsConstants.ScriptStatement, SfsConstants.Define, SfsConstants.Load, SfsConstants.Options, SfsConstants.Print, SfsConstants.Set, SfsConstants.Spool, SfsConstants.System });
            map.Add("Stat", new[] { SfsConstants.EmptyStat, SfsConstants.StatWithTermination, SfsConstants.ScriptStatement, SfsConstants.Define, SfsConstants.Load, SfsConstants.Options, SfsConstants.Print, SfsConstants.Set, SfsConstants.Spool, SfsConstants.System });
            return map;
        }
    }
}
