/*
 * Maps the set names used by templates to arrays of node-type constants for the SqlTemplateReader
 * base. The Atom, Compound and Stat sets list the same types as the group sets in the language
 * setup.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Script.Ast;

/// <summary>
/// Template Reader for PG.net.
/// </summary>
[ExcludeFromCodeCoverage]
public class PgsTemplateReader : SqlTemplateReader
{
    /// <inheritdoc />
    protected override Dictionary<string, int[]> Setup()
    {
        Dictionary<string, int[]> sets = [];

        // This Punctuator set holds only Comma, while the Atom set below lists Punctuator and
        // Comma as separate entries.
        sets.Add("Punctuator", [PgsConstants.Comma]);

        sets.Add("Atom", [
            PgsConstants.Punctuator,
            PgsConstants.Comma,
            PgsConstants.Ident,
            PgsConstants.Keyword,
            PgsConstants.Literal,
            PgsConstants.Operator
        ]);

        sets.Add("Compound", [
            PgsConstants.CommandOption,
            PgsConstants.EmtpyStat,
            PgsConstants.StatWithTermination,
            PgsConstants.Unit
        ]);

        sets.Add("Stat", 
        [
            PgsConstants.EmtpyStat,
            PgsConstants.StatWithTermination
        ]);
        
        return sets;
    }
}
