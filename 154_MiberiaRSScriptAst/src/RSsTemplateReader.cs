// Added: the template reader of the Redshift script AST (RSsLanguageServices.GetTemplateReader) is not held
// by the first commit; written on the pattern of its twin PgsTemplateReader of 048_MiberiaPgScriptAst.
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Script.Ast;

/// <summary>
/// Template Reader for Redshift script.
/// </summary>
[ExcludeFromCodeCoverage]
public class RSsTemplateReader : SqlTemplateReader
{
    /// <inheritdoc />
    protected override Dictionary<string, int[]> Setup()
    {
        // Each entry names a node set and lists the node type constants that belong to it; the
        // pretty-printer template can refer to these set names.
        Dictionary<string, int[]> sets = [];

        sets.Add("Punctuator", [RSsConstants.Comma]);

        sets.Add("Atom", [
            RSsConstants.Punctuator,
            RSsConstants.Comma,
            RSsConstants.Ident,
            RSsConstants.Keyword,
            RSsConstants.Literal,
            RSsConstants.Operator
        ]);

        // Compound lists every tree node kind that has child properties.
        sets.Add("Compound", [
            RSsConstants.EmtpyStat,
            RSsConstants.StatWithTermination,
            RSsConstants.Unit
        ]);

        // Stat is a subset of Compound, so each node in it must also appear in the Compound set
        // above.
        sets.Add("Stat", 
        [
            RSsConstants.EmtpyStat,
            RSsConstants.StatWithTermination
        ]);
        
        return sets;
    }
}
