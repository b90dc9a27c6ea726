/*
 * Builds a parenthesised, comma-separated list of column names for a join. Both parentheses are
 * created with the same comments, and a null list becomes the empty sequence. So the default call
 * yields the two parentheses with no names between them.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlJoinColumnReferenceList JoinColumnReferenceList(Sequence<SqlName, SqlComma> columnsReference = null, Comments comments = default)
    {
        return CreateJoinColumnReferenceList(Instance.Punctuator(AST.Punctuator.Lpar, comments), columnsReference ?? Sequence<SqlName, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlJoinColumnReferenceList CreateJoinColumnReferenceList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnsReference, SqlPunctuator rpar)
    {
        return new SqlJoinColumnReferenceList(lpar, columnsReference, rpar);
    }
}
