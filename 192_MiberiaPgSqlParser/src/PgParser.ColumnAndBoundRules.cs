// Added: the rules ColumnDefinitionOption (PgParser.PartitionOfAndColumnDefinitionOption.cs), AlterColumnSetStorage/AlterColumnSetCompression
// (PgParser.AlterColumnActions.cs) and ForValues (PgParser.PartitionOfAndColumnDefinitionOption.cs) call but the first commit does not hold. Written from
// their callers and the node factories beside them (CreateColumnStorage, CreateColumnCompression,
// CreateWithOptions, CreateBoundSpecIn/FromTo/FromToBody/With in PGParser.partial.cs), in the form of the
// generated rules of this parser:
//   StorageColumnOption ::= STORAGE (PLAIN | EXTERNAL | EXTENDED | MAIN | DEFAULT)
//   CompressionOption   ::= COMPRESSION name
//   WithOptions         ::= WITH OPTIONS
//   BoundSpec           ::= IN ( expr [, ...] )
//                         | FROM ( bound [, ...] ) TO ( bound [, ...] )
//                         | WITH ( MODULUS literal , REMAINDER literal )
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
    /// <summary>The next token when it is of kind <paramref name="kind"/> (recorded as matched), else null (recorded as failed).</summary>
    private Token NextOf(ref CursorForFragment<Token> c, int kind)
    {
        if (!c.c.MoveNext())
            return null;
        if (c.c.Value != null && c.c.Value.MλMatch(kind, this))
        {
            this.MλMatched(c.c.Value);
            return c.c.Value;
        }
        this.MλFailed(c.c.Value);
        return null;
    }

    protected virtual PgColumnStorage StorageColumnOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        if (!s.MλAlloc(ref c))
            return null;
        int r0 = c.c.RootIndex;
        Token storage = NextOf(ref c, Tokens._STORAGE);
        if (storage != null && c.c.MoveNext() && c.c.Value != null)
        {
            Token kind = c.c.Value;
            PgSetStorageKeyword keyword = CreateSetStorageKeywordAST(kind);
            if (keyword != null)
            {
                this.MλMatched(kind);
                c.c.SyncParent();
                return new PgColumnStorage(ToAtom(storage, Miberia.Pg.Sql.Ast.Keyword.Storage, false), keyword);
            }
            this.MλFailed(kind);
        }
        c.c.Reset(r0);
        return null;
    }

    protected virtual PgColumnCompression CompressionOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        if (!s.MλAlloc(ref c))
            return null;
        int r0 = c.c.RootIndex;
        Token compression = NextOf(ref c, Tokens._COMPRESSION);
        if (compression != null)
        {
            c.c.Save();
            var fragment = c.c.CreateFragment();
            SqlName method = this.Name(fragment, null);
            if (method != null)
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateColumnCompression(compression, method);
            }
            c.c.Rollback();
        }
        c.c.Reset(r0);
        return null;
    }

    protected virtual PgWithOptions WithOptions(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        if (!s.MλAlloc(ref c))
            return null;
        int r0 = c.c.RootIndex;
        Token with = NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._WITH);
        Token options = with != null ? NextOf(ref c, Tokens._OPTIONS) : null;
        if (options != null)
        {
            c.c.SyncParent();
            return CreateWithOptions(with, options);
        }
        c.c.Reset(r0);
        return null;
    }

    protected virtual PgPartitionBoundySpec BoundSpec(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        if (!s.MλAlloc(ref c))
            return null;
        int r0 = c.c.RootIndex;

        // IN ( expr [, ...] )
        Token @in = NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._IN);
        if (@in != null)
        {
            c.c.Save();
            var fragment = c.c.CreateFragment();
            if (this.ValueExpressionPrimary(fragment) is SqlParenthesizedExpr exprs)
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateBoundSpecIn(@in, exprs);
            }
            c.c.Rollback();
        }
        c.c.Reset(r0);

        // FROM ( bound [, ...] ) TO ( bound [, ...] )
        Token from = NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._FROM_);
        if (from != null)
        {
            PgBoundSpecFromToBody body = BoundSpecFromToBody(ref c);
            Token to = body != null ? NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._TO_) : null;
            PgBoundSpecFromToBody body2 = to != null ? BoundSpecFromToBody(ref c) : null;
            if (body2 != null)
            {
                c.c.SyncParent();
                return CreateBoundSpecFromTo(from, body, to, body2);
            }
        }
        c.c.Reset(r0);

        // WITH ( MODULUS literal , REMAINDER literal )
        Token with = NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._WITH);
        Token lpar = with != null ? NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._LPAR) : null;
        Token modulus = lpar != null ? NextOf(ref c, Tokens._MODULUS) : null;
        SqlLiteralExpr modulusValue = modulus != null ? LiteralOf(ref c) : null;
        Token comma = modulusValue != null ? NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._COMMA) : null;
        Token remainder = comma != null ? NextOf(ref c, Tokens._REMAINDER) : null;
        SqlLiteralExpr remainderValue = remainder != null ? LiteralOf(ref c) : null;
        Token rpar = remainderValue != null ? NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._RPAR) : null;
        if (rpar != null)
        {
            c.c.SyncParent();
            return CreateBoundSpecWith(with, lpar, modulus, modulusValue, comma, remainder, remainderValue, rpar);
        }
        c.c.Reset(r0);
        return null;
    }

    /// <summary>( bound [, ...] ) of FROM ... TO ...: each bound is MINVALUE, MAXVALUE or an expression.</summary>
    private PgBoundSpecFromToBody BoundSpecFromToBody(ref CursorForFragment<Token> c)
    {
        Token lpar = NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._LPAR);
        if (lpar == null)
            return null;
        var bounds = new List<PgBoundExpr>();
        var commas = new List<Token>();
        while (true)
        {
            c.c.Save();
            var fragment = c.c.CreateFragment();
            PgBoundExpr bound = this.BoundExpr(fragment);
            if (bound == null)
            {
                c.c.Rollback();
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            bounds.Add(bound);
            c.c.Save();
            Token comma = NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._COMMA);
            if (comma == null)
            {
                c.c.Rollback();
                break;
            }
            c.c.Commit();
            commas.Add(comma);
        }
        Token rpar = NextOf(ref c, Miberia.AnsiSql.Parser.Tokens._RPAR);
        return rpar == null ? null : CreateBoundSpecFromToBody(lpar, bounds, commas, rpar);
    }

    /// <summary>A literal (the MODULUS or REMAINDER value).</summary>
    private SqlLiteralExpr LiteralOf(ref CursorForFragment<Token> c)
    {
        c.c.Save();
        var fragment = c.c.CreateFragment();
        if (this.LiteralExpression(fragment) is SqlLiteralExpr literal)
        {
            c.c.Sync();
            c.c.Commit();
            return literal;
        }
        c.c.Rollback();
        return null;
    }
}

public partial class PgParser
{
    /// <summary>
    /// The alias of an UPDATE target: [AS] name, where the name may not be one of the <paramref name="forbidden"/>
    /// token kinds (e.g. SET, which starts the SET clause after the target). Added: PgParser.DeleteReturningAndUpdateStatement.cs and PgParser.SelectBodyOptionsAndInto.cs
    /// call this form, which the first commit does not hold; the name test follows Name(s, forbidden).
    /// </summary>
    protected virtual SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s, HashSet<int> forbidden)
    {
        CursorForFragment<Token> c = default;
        if (!s.MλAlloc(ref c))
            return null;
        int r0 = c.c.RootIndex;
        if (forbidden != null && c.c.MoveNext() && c.c.Value != null)
        {
            Token name = c.c.Value;
            if (name.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this) && c.c.MoveNext())
                name = c.c.Value;
            if (name != null && forbidden.Contains(name.kind))
            {
                this.MλFailed(name);
                c.c.Reset(r0);
                return null;
            }
        }
        c.c.Reset(r0);
        return base.AsCorrelationName(in s);
    }

    /// <summary>
    /// A correlation name of a table factor may not be one of the NamesValidation kinds: as the comment of
    /// NamesValidationList says, in FROM t WHERE x the WHERE ends the name and is not taken as t's alias
    /// (WHERE and the other words of that list are in Idents, so the ANSI rule alone would take them).
    /// </summary>
    protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s)
        => AsCorrelationName(in s, NamesValidation);
}
