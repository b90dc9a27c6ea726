/*
 * Recognises a table-function clause (TABLE, a parenthesised expression with options, an alias and
 * optional column names), its options, column name and type lists, and a choice among four JSON
 * function forms. Each rule takes a token fragment, opens a cursor on it, and either builds a node
 * through a Create… factory or resets the cursor to its starting root index and returns null. A
 * sub-rule is called on a fragment cut from the current cursor after Save. A failed result is
 * undone with Rollback, and a success is kept with Sync and Commit, with SyncParent run just
 * before a successful return. Alternatives are tried in written order and the first that succeeds
 * wins.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser: SqlParser
    {
        /// <summary>
        /// Matches TABLE, LPAR, a unary expression, zero or more options, RPAR and a required
        /// as-clause, then an optional column-name sequence. Any failure before the optional part
        /// breaks out of the do-while, resets to the root index and yields null.
        /// </summary>
        protected TdTableFunction TableFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default;
            // Bit 0 records whether the empty branch of the optional column-name sequence has
            // already been taken, so the fallback below runs at most once.
            uint __di_setOption = 0;
            int i = 0;
            Token _TABLE = null;
            Token _LPAR = null;
            SqlExpr tableExp = null;
            SqlExpr functionParameter = null;
            ITdTableFunctionOption _ITdTableFunctionOption = null;
            IList<ITdTableFunctionOption> options = null;
            Token _RPAR = null;
            SqlAsClause asClause = null;
            SqlAsClause asAlias = null;
            TdColumnNamesSequence namesSequence = null;
            TdColumnNamesSequence columnNames = null;
            // Holds columnNames as it was before the optional sequence is tried, so the fallback
            // can put that value back.
            TdColumnNamesSequence _TdColumnNamesSequence = columnNames;
            int optionsCount = 0;
            do
            {
                if(s.MλAlloc(ref cs))
                {
                    // i keeps the root index that every failure path resets the cursor to.
                    i = cs.c.RootIndex;
                    if(!cs.c.MoveNext())
                        break;
                    // A null token, as at the end of the fragment, counts as a mismatch, and
                    // MλFailed is told of it before the break.
                    if(cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default))
                        MλMatched(cs.c.Value);
                    else
                    {
                        MλFailed(cs.c.Value);
                        break;
                    }
                    _TABLE = cs.c.Value;
                    if(!cs.c.MoveNext())
                        break;
                    if(cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
                        MλMatched(cs.c.Value);
                    else
                    {
                        MλFailed(cs.c.Value);
                        break;
                    }
                    _LPAR = cs.c.Value;
                    // Save marks a point that Rollback returns to if UnaryExpression fails. On
                    // success, Sync and Commit keep the tokens the sub-rule consumed.
                    cs.c.Save();
                    if((tableExp = UnaryExpression(cs.c.CreateFragment())).MλIsFail())
                    {
                        cs.c.Rollback();
                        break;
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                    }
                    functionParameter = tableExp;
                    // options is still null here, so optionsCount starts at zero. It is refreshed
                    // after every binding so it matches the number of options kept.
                    optionsCount = options is not null ? options.Count : 0;
                    // Options repeat until one fails, and the failed attempt is rolled back, so
                    // the loop takes no input without adding an option. With a ReturnsNameOrList
                    // option and a HashBy option before RPAR, two passes succeed, the third fails
                    // at RPAR, and optionsCount ends at 2.
                    while (true)
                    {
                        cs.c.Save();
                        if((_ITdTableFunctionOption = TableFunctionOption(cs.c.CreateFragment())).MλIsFail())
                        {
                            cs.c.Rollback();
                            break;
                        }
                        else
                        {
                            cs.c.Sync();
                            cs.c.Commit();
                        }
                        // options is passed by ref because it starts out null and is updated
                        // through the call.
                        MatcherOps.AddBinding<ITdTableFunctionOption, ITdTableFunctionOption>(ref options, _ITdTableFunctionOption);
                        optionsCount = options is not null ? options.Count : 0;
                    }
                    MatcherOps.SetLength(options, optionsCount);
                    if(!cs.c.MoveNext())
                        break;
                    if(cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
                        MλMatched(cs.c.Value);
                    else
                    {
                        MλFailed(cs.c.Value);
                        break;
                    }
                    _RPAR = cs.c.Value;
                    cs.c.Save();
                    // The as-clause is not optional here: if AsClause fails, the whole table
                    // function fails.
                    if((asClause = this.AsClause(cs.c.CreateFragment())).MλIsFail())
                    {
                        cs.c.Rollback();
                        break;
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                    }
                    asAlias = asClause;
                    // This outer Save is the point the fallback's Restore returns to when no
                    // column-name sequence follows. The inner Save before the attempt is the one
                    // that Rollback undoes.
                    cs.c.Save();
                    __di_setOption &= ~1u;
                    _TdColumnNamesSequence = columnNames;
                    cs.c.Save();
                    // When a sequence follows, it becomes columnNames and the rule jumps to the
                    // success label. When none follows, the attempt is rolled back and control
                    // falls out of the if to the fallback below.
                    if((namesSequence = ColumnNamesSequence(cs.c.CreateFragment())).MλIsFail())
                        cs.c.Rollback();
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                        columnNames = namesSequence;
                        goto NonTerminal;
                    }
                }
                // On first arrival the empty branch is taken. The bit is set, the cursor goes back
                // to the saved point, and columnNames returns to its earlier value, null, so the
                // node is built without column names.
                if((__di_setOption & 1u) == 0u)
                {
                    __di_setOption |= 1u;
                    cs.c.Restore();
                    columnNames = _TdColumnNamesSequence;
                    goto NonTerminal;
                }
                cs.c.Rollback();
            }
            while(false);
            // Every failing path ends here. The cursor goes back to the root index taken at the
            // start, and null tells the caller, which tests the result with MλIsFail, that nothing
            // matched.
            cs.c.Reset(i);
            return null;
        // The success label is shared by the with-names and without-names paths. SyncParent runs
        // before the node is built.
        NonTerminal:
            cs.c.SyncParent();
            return CreateTableFunction(
                 _TABLE
                ,_LPAR
                ,functionParameter
                ,options
                ,_RPAR
                ,asAlias
                ,columnNames
            );
        }

        /// <summary>
        /// Tries ReturnsNameOrList, then LocalOrderBy, then HashBy, and returns the first that
        /// parses. A null result, when none match, is what ends the option loop in TableFunction.
        /// </summary>
        protected ITdTableFunctionOption TableFunctionOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default;
            int i = 0;
            TdReturnsNameOrList returns = null;
            TdReturnsNameOrList _TdReturnsNameOrList = null;
            if(s.MλAlloc(ref cs))
            {
                i = cs.c.RootIndex;
                cs.c.Save();
                if((returns = ReturnsNameOrList(cs.c.CreateFragment())).MλIsFail())
                    cs.c.Rollback();
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    _TdReturnsNameOrList = returns;
                    cs.c.SyncParent();
                    return _TdReturnsNameOrList;
                }
            }
            // Rewinds to the root index whether or not the attempt above ran, so the next
            // alternative sees the same input.
            cs.c.Reset(i);
            TdLocalOrderBy tdLocalOrderBy = null;
            TdLocalOrderBy _TdLocalOrderBy = null;
            if(s.MλAlloc(ref cs))
            {
                i = cs.c.RootIndex;
                cs.c.Save();
                if((tdLocalOrderBy = LocalOrderBy(cs.c.CreateFragment())).MλIsFail())
                    cs.c.Rollback();
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    _TdLocalOrderBy = tdLocalOrderBy;
                    cs.c.SyncParent();
                    return _TdLocalOrderBy;
                }
            }
            cs.c.Reset(i);
            TdHashBy tdHashBy = null;
            TdHashBy _TdHashBy = null;
            if(s.MλAlloc(ref cs))
            {
                i = cs.c.RootIndex;
                cs.c.Save();
                if((tdHashBy = HashBy(cs.c.CreateFragment())).MλIsFail())
                    cs.c.Rollback();
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    _TdHashBy = tdHashBy;
                    cs.c.SyncParent();
                    return _TdHashBy;
                }
            }
            cs.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Two alternatives both begin with RETURNS: a name form, tried first, and a parenthesised
        /// column name/type list. When Name fails after RETURNS, the first branch breaks out,
        /// Reset(i) rewinds past the consumed RETURNS token, and the second branch matches it again
        /// before trying the list.
        /// </summary>
        protected TdReturnsNameOrList ReturnsNameOrList(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default;
            int i = 0;
            Token _RETURNS0 = null;
            SqlName sqlName = null;
            SqlName identifier = null;
            do
            {
                if(s.MλAlloc(ref cs))
                {
                    i = cs.c.RootIndex;
                    if(!cs.c.MoveNext())
                        break;
                    if(cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._RETURNS, this, default))
                        MλMatched(cs.c.Value);
                    else
                    {
                        MλFailed(cs.c.Value);
                        break;
                    }
                    _RETURNS0 = cs.c.Value;
                    cs.c.Save();
                    if((sqlName = this.Name(cs.c.CreateFragment())).MλIsFail())
                    {
                        cs.c.Rollback();
                        break;
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                    }
                    identifier = sqlName;
                    cs.c.SyncParent();
                    // Only one of the last two arguments is filled in: the name here, and the list
                    // in the second branch.
                    return CreateReturnsNameOrList(
                         _RETURNS0
                        ,identifier
                        ,null
                    );
                }
            }
            while(false);
            cs.c.Reset(i);
            Token _RETURNS1 = null;
            TdColumnNameDataTypeList tdColumnNameDataList = null;
            TdColumnNameDataTypeList _TdColumnNameDataTypeList = null;
            do
            {
                if(s.MλAlloc(ref cs))
                {
                    i = cs.c.RootIndex;
                    if(!cs.c.MoveNext())
                        break;
                    if(cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._RETURNS, this, default))
                        MλMatched(cs.c.Value);
                    else
                    {
                        MλFailed(cs.c.Value);
                        break;
                    }
                    _RETURNS1 = cs.c.Value;
                    cs.c.Save();
                    if((tdColumnNameDataList = ColumnNameDataTypeList(cs.c.CreateFragment())).MλIsFail())
                    {
                        cs.c.Rollback();
                        break;
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                    }
                    _TdColumnNameDataTypeList = tdColumnNameDataList;
                    cs.c.SyncParent();
                    return CreateReturnsNameOrList(
                         _RETURNS1
                        ,null
                        ,_TdColumnNameDataTypeList
                    );
                }
            }
            while(false);
            cs.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Matches LPAR, one or more comma-separated column name/type pairs and RPAR. The pairs and
        /// the commas between them are handed to the factory as separate lists.
        /// </summary>
        protected TdColumnNameDataTypeList ColumnNameDataTypeList(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default;
            int i = 0;
            Token _LPAR0 = null;
            IList<TdColumnNameDataType> tdColumnNameDataType = null;
            IList<Token> _COMMATdColumnNameDataType = null;
            Token _RPAR1 = null;
            do
            {
                if(s.MλAlloc(ref cs))
                {
                    i = cs.c.RootIndex;
                    if(!cs.c.MoveNext())
                        break;
                    if(cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
                        MλMatched(cs.c.Value);
                    else
                    {
                        MλFailed(cs.c.Value);
                        break;
                    }
                    _LPAR0 = cs.c.Value;
                    cs.c.Save();
                    var fragment = cs.c.CreateFragment();
                    // Seq parses ColumnNameDataType items separated by COMMA tokens, with the 1
                    // and int.MaxValue arguments bounding the item count. It collects items in
                    // tdColumnNameDataType and separators in _COMMATdColumnNameDataType, so (a
                    // INT, b CHAR(5)) gives two items and one comma.
                    if(Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<TdColumnNameDataType, TdParser>(this, ref fragment, (p, s2) => p.ColumnNameDataType(in s2), Tokens._COMMA, ref tdColumnNameDataType, ref _COMMATdColumnNameDataType, false, 1, int.MaxValue)))
                    {
                        cs.c.Rollback();
                        break;
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                    }
                    if(!cs.c.MoveNext())
                        break;
                    if(cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
                        MλMatched(cs.c.Value);
                    else
                    {
                        MλFailed(cs.c.Value);
                        break;
                    }
                    _RPAR1 = cs.c.Value;
                    cs.c.SyncParent();
                    return CreateColumnNameDataTypeList(
                         _LPAR0
                        ,tdColumnNameDataType
                        ,_COMMATdColumnNameDataType
                        ,_RPAR1
                    );
                }
            }
            while(false);
            cs.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Matches a name, a data type and an optional CharacterSetPhrase. It uses the same
        /// one-shot fallback as TableFunction for the optional part.
        /// </summary>
        protected override TdColumnNameDataType ColumnNameDataType(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default;
            uint __di_setOption = 0;
            int i = 0;
            SqlName sqlName = null;
            SqlName name = null;
            SqlDataType sqlDataType = null;
            SqlDataType type = null;
            TdAbstractCharacterDataType charSet = null;
            // Snapshot of charSet taken before the optional phrase, used to restore it when the
            // phrase is absent.
            TdAbstractCharacterDataType _TdAbstractCharacterDataTypeInTdAbstractCharacterDataTypeInstance = charSet;
            do
            {
                if(s.MλAlloc(ref cs))
                {
                    i = cs.c.RootIndex;
                    cs.c.Save();
                    if((sqlName = this.Name(cs.c.CreateFragment())).MλIsFail())
                    {
                        cs.c.Rollback();
                        break;
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                    }
                    name = sqlName;
                    cs.c.Save();
                    if((sqlDataType = this.Type(cs.c.CreateFragment())).MλIsFail())
                    {
                        cs.c.Rollback();
                        break;
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                    }
                    type = sqlDataType;
                    cs.c.Save();
                    __di_setOption &= ~1u;
                    _TdAbstractCharacterDataTypeInTdAbstractCharacterDataTypeInstance = charSet;
                    cs.c.Save();
                    // When CharacterSetPhrase fails, charSet briefly holds that failed result. The
                    // fallback then overwrites it from the snapshot so no failed value reaches the
                    // factory.
                    if((charSet = CharacterSetPhrase(cs.c.CreateFragment())).MλIsFail())
                        cs.c.Rollback();
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                        goto NonTerminal;
                    }
                }
                // Phrase absent: set the bit so this branch runs once, go back to the Save before
                // the attempt, and build the column with charSet null.
                if((__di_setOption & 1u) == 0u)
                {
                    __di_setOption |= 1u;
                    cs.c.Restore();
                    charSet = (_TdAbstractCharacterDataTypeInTdAbstractCharacterDataTypeInstance);
                    goto NonTerminal;
                }
                cs.c.Rollback();
            }
            while(false);
            cs.c.Reset(i);
            return null;
        NonTerminal:
            cs.c.SyncParent();
            return CreateColumnNameDataType(
                 name
                ,type
                ,charSet
            );
        }


        /// <summary>
        /// Tries JsonAggOrCompose, JsonGetValueFunction, JsonPublish and JsonShredBatchFunction in
        /// that order and returns the first expression that parses. An earlier alternative that
        /// succeeds therefore hides any later one that would also match. Returns null after all
        /// four fail.
        /// </summary>
        protected SqlExpr T12JsonFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default;
            int i = 0;
            SqlExpr jsonAggOrCompose = null;
            SqlExpr _JsonAggOrCompose = null;
            if(s.MλAlloc(ref cs))
            {
                i = cs.c.RootIndex;
                cs.c.Save();
                if((jsonAggOrCompose = JsonAggOrCompose(cs.c.CreateFragment())).MλIsFail())
                    cs.c.Rollback();
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    _JsonAggOrCompose = jsonAggOrCompose;
                    cs.c.SyncParent();
                    return _JsonAggOrCompose;
                }
            }
            cs.c.Reset(i);
            SqlExpr jsonGetValue = null;
            SqlExpr _JsonGetValue = null;
            if(s.MλAlloc(ref cs))
            {
                i = cs.c.RootIndex;
                cs.c.Save();
                if((jsonGetValue = JsonGetValueFunction(cs.c.CreateFragment())).MλIsFail())
                    cs.c.Rollback();
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    _JsonGetValue = jsonGetValue;
                    cs.c.SyncParent();
                    return _JsonGetValue;
                }
            }
            cs.c.Reset(i);
            SqlExpr jsonPublish = null;
            SqlExpr _JsonPublish = null;
            if(s.MλAlloc(ref cs))
            {
                i = cs.c.RootIndex;
                cs.c.Save();
                if((jsonPublish = JsonPublish(cs.c.CreateFragment())).MλIsFail())
                    cs.c.Rollback();
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    _JsonPublish = jsonPublish;
                    cs.c.SyncParent();
                    return _JsonPublish;
                }
            }
            cs.c.Reset(i);
            SqlExpr jsonShredBatch = null;
            SqlExpr _JsonShredBatch = null;
            if(s.MλAlloc(ref cs))
            {
                i = cs.c.RootIndex;
                cs.c.Save();
                if((jsonShredBatch = JsonShredBatchFunction(cs.c.CreateFragment())).MλIsFail())
                    cs.c.Rollback();
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    _JsonShredBatch = jsonShredBatch;
                    cs.c.SyncParent();
                    return _JsonShredBatch;
                }
            }
            // i still holds the root index from the last attempt, so this final Reset leaves the
            // cursor where the caller started it before null reports failure.
            cs.c.Reset(i);
            return null;
        }
    }
}
