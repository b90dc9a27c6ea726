/*
 * Extends the DB2 SQL parser in two ways. The first half is factory methods that wrap raw tokens
 * into AST atoms with ToAtom and build DB2 nodes: TREAT/XMLCAST casts, ARRAY fullselects, PREVIOUS
 * VALUE FOR, LONG types, and tablespace or index storage options such as PRIQTY, SECQTY, STOGROUP,
 * GBPCACHE and PIECESIZE. The second half overrides grammar rules of SqlParser. Each override
 * tries DB2-only alternatives on a cursor allocated from the incoming fragment, guarded by
 * Save/Rollback/Commit. A match is synced back to the parent, and anything else falls through to
 * the base rule. The recovery follow set is also widened with DB2 statement starters.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.DB2.Sql.Parser;

public partial class Db2Parser : SqlParser
{
    /// <summary>
    /// The function token becomes a keyword mapped through the TreatXmlcastKeywords enum rather
    /// than a plain atom. Every other token goes through ToAtom with the keyword or punctuator it
    /// is expected to be.
    /// </summary>
    protected virtual Db2FunctionCastExpr CreateFunctionCastExpr(Token function, Token lpar, SqlExpr expr, Token aas, SqlDataType type, Token rpar)
    {
        return new Db2FunctionCastExpr(CreateTreatXmlCastKeyword(function), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
            expr, ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), type, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
    }

    private Db2TreatXmlcastKeyword CreateTreatXmlCastKeyword(Token token)
    {
        // An absent token yields a null keyword instead of reaching the mapper, so callers can
        // pass optional tokens straight through.
        if (token == null) return null;

        string enumName = typeof(TreatXmlcastKeywords).Name;
        AtomMetadata atmd;
        // CreateAtomMetadata fills the local atmd from the token, and the result is handed by
        // reference to the keyword constructor alongside the token text and the mapped enum value.
        return new Db2TreatXmlcastKeyword(token.val, mapper.GetKeyword<TreatXmlcastKeywords>(token, enumName),
            ref CreateAtomMetadata(token, out atmd));
    }

    protected virtual Db2ArrayFullSelect CreateArrayFullSelect(Token arraytk, Token lb, ISqlStatement query, Token rb)
    {
        return new Db2ArrayFullSelect(ToAtom(arraytk,Miberia.AnsiSql.AST.Keyword.Array), ToAtom(lb,Miberia.AnsiSql.AST.Punctuator.Lbracket), query, ToAtom(rb,Miberia.AnsiSql.AST.Punctuator.Rbracket));
    }

    protected virtual Db2PreviousValueExpr CreatePreviousValueForExpr(Token prev, Token value, Token fortk, SqlName name)
    {
        return new Db2PreviousValueExpr(ToAtom(prev, Ast.Keyword.PREVIOUS),ToAtom(value,Miberia.AnsiSql.AST.Keyword.Value),
            ToAtom(fortk,Miberia.AnsiSql.AST.Keyword.For), name);
    }

    protected virtual Db2LongDataType CreateLongDataType(Token tklong, SqlDataType types)
    {
        return new Db2LongDataType(ToAtom(tklong, Miberia.AnsiSql.AST.Keyword.Long), types);
    }

    protected virtual Db2VcatCatalogName CreateVcatCatalogName(Token tkvcat, SqlName catalogName)
    {
        return new Db2VcatCatalogName(ToAtom(tkvcat,Ast.Keyword.VCAT), catalogName);
    }

    protected virtual Db2Priqty CreatePriqty(Token tkpriqty, SqlExpr expr)
    {
        return new Db2Priqty(ToAtom(tkpriqty, Ast.Keyword.PRIQTY), expr);
    }

    protected virtual Db2Secqty CreateSecqty(Token tksecqty, SqlExpr expr)
    {
        return new Db2Secqty(ToAtom(tksecqty, Ast.Keyword.SECQTY), expr);
    }

    protected virtual Db2EraseYesNo CreateEraseYesNo(Token tkerase, Token tk)
    {
        return new Db2EraseYesNo(ToAtom(tkerase, Ast.Keyword.ERASE), CreateYesNoKeywordAST(tk));
    }

    protected virtual Db2UsingStogroup CreateUsingStogroup(Token tkstogroup, SqlName stogroupName, IList<Db2UsingStogroupElement> elements)
    {
        // The parsed element list is converted with ToSeq into the sequence form the node stores.
        return new Db2UsingStogroup(ToAtom(tkstogroup, Ast.Keyword.STOGROUP), stogroupName, elements.ToSeq());
    }

    protected virtual Db2UsingSpecification CreateUsingSpecification(Token tkusing, Db2UsingSpecificationValue value)
    {
        return new Db2UsingSpecification(ToAtom(tkusing,Miberia.AnsiSql.AST.Keyword.Using), value);
    }

    protected virtual Db2FreePage CreateFreePage(Token tkfreepage, SqlExpr value)
    {
        return new Db2FreePage(ToAtom(tkfreepage, Ast.Keyword.FREEPAGE), value);
    }

    /// <summary>
    /// Follows the same pattern as CreateTreatXmlCastKeyword, but maps the token against the
    /// ChangedAll enum.
    /// </summary>
    private Db2ChangedAllKeyword CreateChangedAllKeyword(Token token)
    {
        if (token == null) return null;

        string enumName = typeof(ChangedAll).Name;
        AtomMetadata atmd;
        return new Db2ChangedAllKeyword(token.val, mapper.GetKeyword<ChangedAll>(token, enumName),
            ref CreateAtomMetadata(token, out atmd));
    }

    protected virtual Db2Gbpcache CreateGbpcache(Token tkgbp, Token tk)
    {
        // The GBPCACHE value is mapped through ChangedAll, not the yes/no helper used by ERASE,
        // CLOSE, COPY and DEFER.
        return new Db2Gbpcache(ToAtom(tkgbp, Ast.Keyword.GBPCACHE), CreateChangedAllKeyword(tk));
    }

    protected virtual Db2CloseYesNo CreateCloseYesNo(Token tkclose, Token tk)
    {
        return new Db2CloseYesNo(ToAtom(tkclose, Miberia.AnsiSql.AST.Keyword.Close), CreateYesNoKeywordAST(tk));
    }

    protected virtual Db2CopyYesNo CreateCopyYesNo(Token tkcopy, Token tk)
    {
        return new Db2CopyYesNo(ToAtom(tkcopy, Miberia.AnsiSql.AST.Keyword.Copy_), CreateYesNoKeywordAST(tk));
    }

    protected virtual Db2PiecesizeInteger CreatePiecesizeInteger(Token tkpiecesize, SqlExpr value, Token sizeKind)
    {
        // The optional size unit after the PIECESIZE number is turned into a keyword by
        // CreateSizeKindKeyword.
        return new Db2PiecesizeInteger(ToAtom(tkpiecesize, Ast.Keyword.PIECESIZE), value, CreateSizeKindKeyword(sizeKind));
    }

    protected virtual Db2NoneIndexOption CreateNoneIndexOption(Token tknone)
    {
        return new Db2NoneIndexOption(ToAtom(tknone,Miberia.AnsiSql.AST.Keyword.None));
    }

    protected virtual Db2DeferYesNo CreateDeferYesNo(Token tkdefer, Token tk)
    {
        return new Db2DeferYesNo(ToAtom(tkdefer,Ast.Keyword.DEFER), CreateYesNoKeywordAST(tk));
    }

    protected virtual Db2Padded CreatePadded(Token tknot, Token tkpadded)
    {
        return new Db2Padded(ToAtom(tknot,Miberia.AnsiSql.AST.Keyword.Not), ToAtom(tkpadded,Ast.Keyword.PADDED));
    }

    protected virtual Db2PartitionByIndexElement CreatePartitionByIndexElement(Token tkpartition, SqlExpr integerValue,
       Db2BoundarySpec value, IList<IDb2PartitionByIndexElementOption> indexOptions)
    {
        return new Db2PartitionByIndexElement(ToAtom(tkpartition,Miberia.AnsiSql.AST.Keyword.Partition), integerValue, value,
            indexOptions.ToSeq());
    }

    protected virtual Db2PartitionByIndexOption CreatePartitionByIndexOption(Token tkpartition, Token tkby, Token tkrange, Token tklpar, 
        IList<Db2PartitionByIndexElement> items, 
        IList<Token> commas, Token tkrpar)
    {
        // ToCommaSeq pairs each partition element with the comma that separates it from the next,
        // so the source punctuation is kept in the tree.
        return new Db2PartitionByIndexOption(ToAtom(tkpartition,Miberia.AnsiSql.AST.Keyword.Partition), ToAtom(tkby, Miberia.AnsiSql.AST.Keyword.By),
            ToAtom(tkrange,Miberia.AnsiSql.AST.Keyword.Range), ToAtom(tklpar,Miberia.AnsiSql.AST.Punctuator.Lpar),
            ToCommaSeq(items, commas), ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
    }

    protected override SqlIndexElement CreateIndexElement(SqlExpr value, IList<ISqlIndexElementOption> options)
    {
        // When neither an expression nor an option list was parsed, no element node is built and
        // null is returned; any other combination is passed on to the base implementation.
        if (value == null && options == null) return null;
        return base.CreateIndexElement(value, options);
    }

    protected virtual Db2RandomOption CreateRandomOption(Token tkrandom)
    {
        return new Db2RandomOption(ToAtom(tkrandom, Ast.Keyword.RANDOM));
    }

    protected virtual Db2NullCall CreateNullCall(Token notTk, Token nulltk, Token calltk)
    {
        return new Db2NullCall(ToAtom(notTk, Miberia.AnsiSql.AST.Keyword.Not), ToAtom(nulltk, Miberia.AnsiSql.AST.Keyword.Null), ToAtom(calltk, Miberia.AnsiSql.AST.Keyword.Call));
    }

    #region Common Parser Overrides

    /// <summary>
    /// Tokens that can begin a DB2-specific statement. A new set is built on every access.
    /// </summary>
    protected static FollowSet Db2InitializerTokens
    {
        get
        {
            return new FollowSet.Builder
            {
                Tokens._EXPLAIN,
                Tokens._FREE,
                Sql.Parser.Tokens._GET,
                Sql.Parser.Tokens._GRANT,
                Sql.Parser.Tokens._HOLD,
                Sql.Parser.Tokens._INCLUDE,
                Tokens._LOCK,
                Sql.Parser.Tokens._REFRESH,
                Sql.Parser.Tokens._SAVEPOINT,
                Sql.Parser.Tokens._SIGNAL,
                Sql.Parser.Tokens._VALUES,
                Tokens._WHENEVER,
                Sql.Parser.Tokens._LPAR,
            };
        }
    }

    protected override FollowSet OptionalsLastRecovery
    {
        get
        {
            // Adds the DB2 statement starters to the base recovery set, so recovery after optional
            // clauses can also resume at tokens such as EXPLAIN, LOCK or WHENEVER.
            return Db2InitializerTokens + base.OptionalsLastRecovery;
        }
    }

    /// <summary>
    /// Alternatives are tried in order: CREATE TABLESPACE, then ALTER NICKNAME, then the base DDL
    /// rules. For each one, Save marks the cursor and the sub-rule runs on a child fragment. A
    /// failure is undone with Rollback, while a success is synced, committed and pushed to the
    /// parent with SyncParent before returning.
    /// </summary>
    protected override ISqlDdl Ddl(in Fragment<Token> s, bool isNested)
    {
        if(s.MλAlloc(out var c))
        {
            var root = c.c.RootIndex;
            c.c.Save();
            var x = CreateTablespace(c.c.CreateFragment());
            if (x.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();c.c.Commit();
                c.c.SyncParent();
                return  x ;
            }
            // Reached only after a failed attempt. It returns the cursor to the recorded root so
            // the next alternative starts at the same token.
            c.c.Reset(root);
        }

        if(s.MλAlloc(out c))
        {
            var root = c.c.RootIndex;
            c.c.Save();
            var x = AlterNicknameStatement(c.c.CreateFragment());
            if (x.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();c.c.Commit();
                c.c.SyncParent();
                return  x ;
            }

            c.c.Reset(root);
        }

        return base.Ddl(s, isNested);
    }

    /// <summary>
    /// COMMENT ON is tried before any base statement. This matters because the base rules would
    /// otherwise get the first chance at these tokens.
    /// </summary>
    protected override ISqlTopLevelStatement Statement(in Fragment<Token> s, bool isNested)
    {
        if (s.MλAlloc(out var c))
        {
            var root = c.c.RootIndex;
            c.c.Save();
            var comment_on_statement = CommentOnStatement(c.c.CreateFragment());
            if (comment_on_statement.MλIsFail()) 
                c.c.Rollback();
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return comment_on_statement;
            }

            c.c.Reset(root);
        }

        return base.Statement(s, isNested);
    }

    /// <summary>
    /// One token is consumed and checked against COLUMN, FUNCTION, PROCEDURE or TABLE; if it
    /// matches, a Name must follow. For example, TABLE T1 produces CreateCommentOnObjectName(TABLE,
    /// T1), while VIEW V1 does not match here and goes to the base rule.
    /// </summary>
    protected override ISqlCommentType CommentObject(in Fragment<Token> s)
    {
        if (s.MλAlloc(out var c))
        {
            var root = c.c.RootIndex;
            if(c.c.MoveNext())
            {
                // Marks the state before the object-kind token, and the Rollback after the if
                // undoes it. On a failed Name, the inner Save at the Name is undone first.
                c.c.Save();
                // (COLUMN | FUNCTION | PROCEDURE | TABLE) .Name
                if(Tokens._COLUMN.MλMatch(c.c.Value, this) || Tokens._FUNCTION.MλMatch(c.c.Value, this) ||
                   Tokens._PROCEDURE.MλMatch(c.c.Value, this) || Tokens._TABLE.MλMatch(c.c.Value, this))
                {
                    var objectKind = c.c.Value;
                    c.c.Save();
                    var name = Name(c.c.CreateFragment());
                    if(name.MλIsFail()) c.c.Rollback();
                    else
                    {
                        c.c.Sync();c.c.Commit();
                        c.c.SyncParent();
                        return CreateCommentOnObjectName(objectKind, name);
                    }
                }

                // Undoes the outer Save whenever no comment object was returned, then Reset
                // rewinds the cursor to the root before the base rule runs.
                c.c.Rollback();
                c.c.Reset(root);
            }
        }

        return base.CommentObject(s);
    }

    /// <summary>
    /// Only the exact sequence DISTINCT TYPE after CREATE is handled here. Any other follow-up,
    /// such as DISTINCT without TYPE, resets to the root and is parsed by the base TypeStart.
    /// </summary>
    protected override SqlCreateTypeStart TypeStart(Token create,in Fragment<Token> s)
    {
        if (s.MλAlloc(out var c))
        {
            var root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                Token distinct = null, type = null;
                if(Tokens._DISTINCT.MλMatch(c.c.Value, this))
                {
                    distinct = c.c.Value;
                    if(c.c.MoveNext())
                    {
                        if(Tokens._TYPE.MλMatch(c.c.Value, this))
                        {
                            type = c.c.Value;
                            // These tokens are matched one by one without Save or Commit, so
                            // SyncParent alone reports the consumed position.
                            c.c.SyncParent();
                            return CreateDb2DistinctTypeStart(create, distinct, type);
                        }
                    }
                }
            }

            c.c.Reset(root);
        }

        return base.TypeStart(create, s);
    }

    /// <summary>
    /// Handles AS datatype WITH COMPARISONS. For example, AS INTEGER WITH COMPARISONS builds a DB2
    /// body node, but AS INTEGER alone resets to the root and the base TypeBody reparses it from
    /// the start.
    /// </summary>
    protected override SqlCreateTypeBaseBody TypeBody(in Fragment<Token> s)
    {
        if (s.MλAlloc(out var c))
        {
            var root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                Token ast, with, comparison;

                if(Tokens._AS.MλMatch(c.c.Value, this))
                {
                    ast = c.c.Value;
                    c.c.Save();
                    var type = Type(c.c.CreateFragment());
                    
                    if(type.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();c.c.Commit();
                        // The successful Type result is converted to SqlDataType before the
                        // optional WITH COMPARISONS tokens are read.
                        SqlDataType dataType = type;
                        // with comparisons
                        if (c.c.MoveNext())
                        {
                            if(Tokens._WITH.MλMatch(c.c.Value, this))
                            {
                                with = c.c.Value;
                                if(c.c.MoveNext())
                                {
                                    if (Tokens._COMPARISONS.MλMatch(c.c.Value, this))
                                    {
                                        comparison = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateDb2TypeBodyWithComparisons(ast, dataType, with, comparison);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This rewind discards even a committed data type, because a body counts as
            // DB2-specific only when the whole WITH COMPARISONS suffix is present.
            c.c.Reset(root);
        }

        return base.TypeBody(s);
    }

    #endregion

}
