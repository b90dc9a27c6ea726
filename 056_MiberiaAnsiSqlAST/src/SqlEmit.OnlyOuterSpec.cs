/*
 * Builds a keyword-and-parenthesised-name specification. The public method turns the
 * OnlyOuterKeyword enum into its keyword node and creates both parentheses, all with the same
 * comments. It then passes them, with the required table or query name between the parentheses, to
 * the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlOnlyOuterSpec OnlyOuterSpec(OnlyOuterKeyword keyword, SqlName tableOrQueryName, Comments comments = default)
    {
        return CreateOnlyOuterSpec(Instance.OnlyOuterKeyword(keyword, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), tableOrQueryName, Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlOnlyOuterSpec CreateOnlyOuterSpec(SqlOnlyOuterKeyword keyword, SqlPunctuator lpar, SqlName tableOrQueryName, SqlPunctuator rpar)
    {
        return new SqlOnlyOuterSpec(keyword, lpar, tableOrQueryName, rpar);
    }
}
