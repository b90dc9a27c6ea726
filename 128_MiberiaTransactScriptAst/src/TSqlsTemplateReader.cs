/*
 * Supplies the template reader with T-SQL node-type constants grouped under category names, on top
 * of the ANSI SQL reader.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast;

[ExcludeFromCodeCoverage]
public class TSqlsTemplateReader : SqlTemplateReader
{
    protected override Dictionary<string, int[]> Setup()
    {
        var ret = new Dictionary<string, int[]>();
        ret.Add("Atom", [
            TSqlsConstants.Ident, 
            TSqlsConstants.Keyword, 
            TSqlsConstants.Punctuator, 
            TSqlsConstants.StatementTermination]);
        // Go is listed under both Command and Compound, and the Stat group covers both statement
        // forms.
        ret.Add("Command", [
            TSqlsConstants.Go]);
        ret.Add("Compound", [
            TSqlsConstants.Batch, 
            TSqlsConstants.EmptyStat, 
            TSqlsConstants.Go, 
            TSqlsConstants.Stat, 
            TSqlsConstants.Unit]);
        ret.Add("Stat", [
            TSqlsConstants.Stat,
            TSqlsConstants.EmptyStat]);
        return ret;
    }
}
