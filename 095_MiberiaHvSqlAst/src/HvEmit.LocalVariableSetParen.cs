/*
 * Builds a parenthesized multi-variable assignment: optional parentheses around a name list, an
 * Assign operator, and optional parentheses around a comma-separated expression list. All tokens
 * come from SqlEmit with the same comments, and the internal Create method only calls the
 * constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvLocalVariableSetParen LocalVariableSetParen(bool? lpar = null, SqlNameList? variablesNames = null, bool? rpar = null, bool? lpar2 = null, Sequence<SqlExpr, SqlComma>? variablesExpre = null, bool? rpar2 = null, Comments comments = default)
        {
            // Each of the four parentheses has its own flag and field: a null lpar, rpar, lpar2 or
            // rpar2 falls back to localVariableSetParenLparDefaultValue,
            // localVariableSetParenRparDefaultValue, localVariableSetParenLpar2DefaultValue or
            // localVariableSetParenRpar2DefaultValue respectively. With all fields false,
            // LocalVariableSetParen(lpar: true, rpar: true) parenthesizes only the names. A null
            // name list becomes NameList(), and a null expression list becomes an empty sequence.
            return CreateLocalVariableSetParen
            (
                lpar: (lpar ?? this.localVariableSetParenLparDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    : Option<SqlPunctuator>.Empty,
                variablesNames: variablesNames ?? SqlEmit.Instance.NameList(),
                rpar: (rpar ?? this.localVariableSetParenRparDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    : Option<SqlPunctuator>.Empty,
                assign: SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Assign, comments),
                lpar2: (lpar2 ?? this.localVariableSetParenLpar2DefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    : Option<SqlPunctuator>.Empty,
                variablesExpre: variablesExpre is null ? Sequence<SqlExpr, SqlComma>.Empty : variablesExpre,
                rpar2: (rpar2 ?? this.localVariableSetParenRpar2DefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    : Option<SqlPunctuator>.Empty
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvLocalVariableSetParen CreateLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator assign, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2)
        {
            return new HvLocalVariableSetParen
            (
                lpar: lpar,
                variablesNames: variablesNames,
                rpar: rpar,
                assign: assign,
                lpar2: lpar2,
                variablesExpre: variablesExpre,
                rpar2: rpar2
            );
        }
    }
}
