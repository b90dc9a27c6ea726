/*
 * Gives each signed numeric literal that sits in a select body under a CREATE TABLE or CREATE VIEW
 * an explicit quoted alias equal to its text. Counts kept per literal text in the context's
 * NumericLiteralsInSelect dictionary keep repeats distinct. For example, the first 5 is aliased
 * "5", the second "5_2" and the third "5_3".
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Sql = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNumericLiteralInSelectReplacer : TdSingleReplaceAstDelegate<SqlSignedNumericLiteral, SqlExprAlias, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlSignedNumericLiteral node, T12ToSnowReplacerContext context)
    {
        var parents = context.GetParents();
        // The first parent entry must be a TdSelectBody, while the CREATE TABLE or CREATE VIEW may
        // be any entry in the parent list.
        return parents[0] is TdSelectBody && parents.Any(context, (context, parent) => parent is SqlCreateTable or SqlCreateView);
    }

    protected override SqlExprAlias NewNode(SqlSignedNumericLiteral node, T12ToSnowReplacerContext ctx)
    {
        // Counting must come first, because GetAlias reads the dictionary with its indexer, which
        // throws for a literal not yet added.
        AddNumericLiteral(node.Literal.Text, ctx.NumericLiteralsInSelect);
        var alias = GetAlias(node.Literal.Text, ctx.NumericLiteralsInSelect);
        return Sql.ExprAlias(node, Sql.AsClause(Sql.SimpleName(alias), true));
    }

    private string GetAlias(string newNumericLiteral, Dictionary<string, int> existingNumericLiterals)
    {
        var literalTimesAdded = existingNumericLiterals[newNumericLiteral];
        return literalTimesAdded > 1
            ? $"\"{newNumericLiteral}_{literalTimesAdded}\""
            : $"\"{newNumericLiteral}\"";
    }

    private void AddNumericLiteral(string newNumericLiteral, Dictionary<string, int> existingNumericLiterals)
    {
        if (existingNumericLiterals.TryGetValue(newNumericLiteral, out int value))
            existingNumericLiterals[newNumericLiteral] = ++value;
        else
            existingNumericLiterals.Add(newNumericLiteral, 1);
    }
}
