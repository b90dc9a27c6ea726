/*
 * Builds a cursor declaration: an optional DECLARE, the cursor name, optional cursor properties,
 * an optional FOR, an optional AS-or-IS keyword, a query or name, an expression and an
 * updatability clause. Only DECLARE and FOR are created here, both from SqlEmit. Every other part
 * is supplied by the caller, and the internal Create method only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvCursorDeclare CursorDeclare(SqlName cursorName, bool? declare = null, SqlCursorProperties? cursorProperties = null, bool? @for = null, SqlAsIsKeyword? asOrIs = null, SqlCursorSetQueryOrName? setQueryOrName = null, SqlExpr? expr = null, SqlUpdatabilityClause? updatabilityClause = null, Comments comments = default)
        {
            // declare and @for are decided separately: a null declare falls back to
            // cursorDeclareDeclareDefaultValue and a null @for to cursorDeclareForDefaultValue.
            // With both fields false, CursorDeclare(c) has neither keyword, while CursorDeclare(c,
            // declare: true, @for: true) gets both, carrying the same comments.
            return CreateCursorDeclare
            (
                declare: (declare ?? this.cursorDeclareDeclareDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Declare, comments)
                    : Option<SqlKeyword>.Empty,
                cursorName: cursorName,
                cursorProperties: Option.New(cursorProperties),
                @for: (@for ?? this.cursorDeclareForDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments)
                    : Option<SqlKeyword>.Empty,
                asOrIs: Option.New(asOrIs),
                setQueryOrName: Option.New(setQueryOrName),
                expr: Option.New(expr),
                updatabilityClause: Option.New(updatabilityClause)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvCursorDeclare CreateCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlAsIsKeyword> asOrIs, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlExpr> expr, Option<SqlUpdatabilityClause> updatabilityClause)
        {
            return new HvCursorDeclare
            (
                declare: declare,
                cursorName: cursorName,
                cursorProperties: cursorProperties,
                @for: @for,
                asOrIs: asOrIs,
                setQueryOrName: setQueryOrName,
                expr: expr,
                updatabilityClause: updatabilityClause
            );
        }
    }
}
