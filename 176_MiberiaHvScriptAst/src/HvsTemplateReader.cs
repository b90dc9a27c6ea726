// Added: HvsTemplateReader of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Script.Ast;

/// <summary>
/// Template Reader for PG.net.
/// </summary>
[ExcludeFromCodeCoverage]
public class HvsTemplateReader : SqlTemplateReader
{
    /// <inheritdoc />
    protected override Dictionary<string, int[]> Setup()
    {
        // Each entry names a node set and lists the node type constants that belong to it; the
        // pretty-printer template can refer to these set names.
        Dictionary<string, int[]> sets = [];

        sets.Add("Punctuator", [HvsConstants.Comma]);

        sets.Add("Atom", [
            HvsConstants.Punctuator,
            HvsConstants.Comma,
            HvsConstants.Ident,
            HvsConstants.Keyword,
            HvsConstants.Literal,
            HvsConstants.Operator
        ]);

        // Compound lists every tree node kind that has child properties, and it matches the four
        // matchers registered in MatcherProcessor.
        sets.Add("Compound", [
            HvsConstants.CommandOption,
            HvsConstants.EmtpyStat,
            HvsConstants.StatWithTermination,
            HvsConstants.Unit
        ]);

        // Stat is a subset of Compound, so each node in it must also appear in the Compound set
        // above.
        sets.Add("Stat", 
        [
            HvsConstants.EmtpyStat,
            HvsConstants.StatWithTermination
        ]);
        
        return sets;
    }
}
