namespace Miberia.Ora.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.FailTest.Nullable;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using System.Collections;
    using System.Collections.Immutable;
    using Zenletia.Parsers.Coco;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using global::Miberia.AnsiSql.Parser;

    public partial class OraParser : SqlParser
    {
        protected virtual global::Miberia.Ora.Sql.Ast.OraDropPeriodClause DropPeriodClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var offset = 0;
            global::Zenletia.Parsers.Coco.Token dropToken = default;
            global::Zenletia.Parsers.Coco.Token lparToken = default;
            global::Miberia.AnsiSql.AST.SqlTablePeriodDefinition apDefinition = default;
            global::Miberia.AnsiSql.AST.SqlTablePeriodDefinition definition = default;
            global::Zenletia.Parsers.Coco.Token rparToken = default;
            if (s.MλAlloc(ref c)) // original: DropPeriodClause =
            {
                offset = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType))) // dropToken = _DROP
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        dropToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) // lparToken = _LPAR
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                lparToken = c.c.Value;
                                c.c.Save();
                                // seq
                                {
                                    var slice = c.c.CreateFragment();
                                    apDefinition = TablePeriodDefinition(ref slice);
                                }
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(apDefinition)) // seq
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    definition = apDefinition;
                                    if (c.c.MoveNext())
                                    {
                                        if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) // rparToken = _RPAR
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(c.c.Value);
                                            rparToken = c.c.Value;
                                            goto __Production_DropPeriodClause_DropPeriodClausec1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(offset); // no
            goto __Production_DropPeriodClause_DropPeriodClausec2;

            __Production_DropPeriodClause_DropPeriodClausec1:;
            c.c.SyncParent();
            return CreateDropPeriodClause(dropToken, lparToken, definition, rparToken); // DropPeriodClause

            __Production_DropPeriodClause_DropPeriodClausec2:;
            return null; // DropPeriodClause
        }

        protected virtual global::Miberia.Ora.Sql.Ast.OraDropColumnClause DropColumnClauses(in Fragment<Token> s)
        {
            return default;
        }

        protected virtual global::Miberia.Ora.Sql.Ast.OraModifyColumnClauses ModifyColumnClauses(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var offset = 0;
            global::Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq ParentheziseColVisiblitySeq_ = default;
            global::Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq visibilitySeqResult = default;
            if (s.MλAlloc(ref c)) // original: ModifyColumnClauses =
            {
                offset = c.c.RootIndex;
                c.c.Save();
                // seq
                {
                    var slice = c.c.CreateFragment();
                    ParentheziseColVisiblitySeq_ = ParentheziseColVisiblitySeq(in slice);
                }
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ParentheziseColVisiblitySeq_)) // seq
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    visibilitySeqResult = ParentheziseColVisiblitySeq_;
                    goto __Production_ModifyColumnClauses_ModifyColumnClausesc1;
                }
            }
            c.c.Reset(offset); // no
            goto __Production_ModifyColumnClauses_ModifyColumnClausesc2;

            __Production_ModifyColumnClauses_ModifyColumnClausesc1:;
            c.c.SyncParent();
            return visibilitySeqResult; // ModifyColumnClauses

            __Production_ModifyColumnClauses_ModifyColumnClausesc2:;
            global::Miberia.Ora.Sql.Ast.OraModifyColSubstituable ModifyColSubstitutable_ = default;
            global::Miberia.Ora.Sql.Ast.OraModifyColSubstituable substitutableResult = default;
            if (s.MλAlloc(ref c)) // original: ModifyColumnClauses =
            {
                offset = c.c.RootIndex;
                c.c.Save();
                // seq
                {
                    var slice = c.c.CreateFragment();
                    ModifyColSubstitutable_ = ModifyColSubstitutable(in slice);
                }
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ModifyColSubstitutable_)) // seq
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    substitutableResult = ModifyColSubstitutable_;
                    goto __Production_ModifyColumnClauses_ModifyColumnClausesc3;
                }
            }
            c.c.Reset(offset); // no
            goto __Production_ModifyColumnClauses_ModifyColumnClausesc4;

            __Production_ModifyColumnClauses_ModifyColumnClausesc3:;
            c.c.SyncParent();
            return substitutableResult; // ModifyColumnClauses

            __Production_ModifyColumnClauses_ModifyColumnClausesc4:;
            return null; // ModifyColumnClauses
        }

        protected virtual global::Miberia.Ora.Sql.Ast.OraModifyColSubstituable ModifyColSubstitutable(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var _e = 0U;
            var offset = 0;
            global::Zenletia.Parsers.Coco.Token modifyToken = default;
            global::Zenletia.Parsers.Coco.Token columnToken = default;
            global::Miberia.AnsiSql.AST.SqlName name = default;
            global::Miberia.AnsiSql.AST.SqlName name_1 = default;
            global::Zenletia.Parsers.Coco.Token not_1 = default;
            global::Zenletia.Parsers.Coco.Token substitutable = default;
            global::Zenletia.Parsers.Coco.Token at = default;
            global::Zenletia.Parsers.Coco.Token all = default;
            global::Zenletia.Parsers.Coco.Token levels = default;
            global::Zenletia.Parsers.Coco.Token force_1 = default;
            var vforce_1 = force_1;
            var vnot_1 = not_1;
            if (!s.MλAlloc(ref c)) // original: ModifyColSubstitutable =
            {
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec3;
            }
            offset = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec5;
            }
            if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._MODIFY, this, default(RObjectType))) // modifyToken = _MODIFY
            {
                MλFailed(c.c.Value);
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec5;
            }
            MλMatched(c.c.Value);
            modifyToken = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec5;
            }
            if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(RObjectType))) // columnToken = _COLUMN
            {
                MλFailed(c.c.Value);
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec5;
            }
            MλMatched(c.c.Value);
            columnToken = c.c.Value;
            c.c.Save();
            // seq
            {
                var slice = c.c.CreateFragment();
                name = Name(ref slice);
            }
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) // seq
            {
                c.c.Rollback();
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec5;
            }
            c.c.Sync();
            c.c.Commit();
            name_1 = name;
            c.c.Save();
            if (!c.c.MoveNext()) // re_optional
            {
                _e = (_e | 0x2);
            }
            else
            {
                _e = unchecked(_e & ~0x2U);
                vnot_1 = not_1;
                if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType))) // re_alternative
                {
                    MλFailed(c.c.Value); // not_1 = _NOT
                    goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec4;
                }
                MλMatched(c.c.Value);
                not_1 = c.c.Value;
            }

            __Production_ModifyColSubstitutable_ModifyColSubstitutablec1:;
            if (!c.c.MoveNext() || null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(Tokens._SUBSTITUTABLE, this, default(RObjectType))) // SubstitutableWord
            {
                MλFailed(c.c.Value); // substitutable = _SUBSTITUTABLE
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec4;
            }
            MλMatched(c.c.Value);
            substitutable = c.c.Value;
            if (!c.c.MoveNext() || null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AT, this, default(RObjectType))) // AtWord
            {
                MλFailed(c.c.Value); // at = _AT
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec4;
            }
            MλMatched(c.c.Value);
            at = c.c.Value;
            if (!c.c.MoveNext() || null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType))) // AllWord
            {
                MλFailed(c.c.Value); // all = _ALL
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec4;
            }
            MλMatched(c.c.Value);
            all = c.c.Value;
            if (!c.c.MoveNext() || null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(Tokens._LEVELS, this, default(RObjectType))) // LevelsWord
            {
                MλFailed(c.c.Value); // levels = _LEVELS
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec4;
            }
            MλMatched(c.c.Value);
            levels = c.c.Value;
            c.c.Save();
            if (!c.c.MoveNext()) // re_optional
            {
                _e = (_e | 0x1);
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec2;
            }
            _e = unchecked(_e & ~0x1U);
            vforce_1 = force_1;
            if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._FORCE, this, default(RObjectType))) // re_alternative
            {
                MλFailed(c.c.Value); // force_1 = _FORCE
            }
            else
            {
                MλMatched(c.c.Value);
                force_1 = c.c.Value;
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec2;
            }

            __Production_ModifyColSubstitutable_ModifyColSubstitutablec3:;
            if ((~_e & 0x1) != 0x0) // re_optional
            {
                c.c.Restore();
                _e = (_e | 0x1);
                force_1 = vforce_1;
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec2;
            }
            c.c.Rollback(); // seq

            __Production_ModifyColSubstitutable_ModifyColSubstitutablec4:;
            if ((~_e & 0x2) != 0x0) // re_optional
            {
                c.c.Restore();
                _e = (_e | 0x2);
                not_1 = vnot_1;
                goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec1;
            }
            c.c.Rollback(); // seq

            __Production_ModifyColSubstitutable_ModifyColSubstitutablec5:;
            c.c.Reset(offset); // no
            goto __Production_ModifyColSubstitutable_ModifyColSubstitutablec6;

            __Production_ModifyColSubstitutable_ModifyColSubstitutablec2:;
            c.c.SyncParent();
            return CreateModifyColSubstitutable(modifyToken, columnToken, name_1, not_1, substitutable, at, all, levels, force_1); // ModifyColSubstitutable

            __Production_ModifyColSubstitutable_ModifyColSubstitutablec6:;
            return null; // ModifyColSubstitutable
        }

        protected virtual global::Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq ParentheziseColVisiblitySeq(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var offset = 0;
            global::Zenletia.Parsers.Coco.Token modifyToken = default;
            global::Zenletia.Parsers.Coco.Token lparToken = default;
            global::System.Collections.Generic.IList<global::Miberia.Ora.Sql.Ast.OraModifyColVisibility>
            items = default;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token>
            seps_1 = default;
            global::Zenletia.Parsers.Coco.Token rparToken = default;
            if (s.MλAlloc(ref c)) // original: ParentheziseColVisiblitySeq =
            {
                offset = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._MODIFY, this, default(RObjectType))) // modifyToken = _MODIFY
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        modifyToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) // lparToken = _LPAR
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                lparToken = c.c.Value;
                                c.c.Save();
                                // seq
                                {
                                    var slice = c.c.CreateFragment();
                                    if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<global::Miberia.Ora.Sql.Ast.OraModifyColVisibility, OraParser>(this, ref slice, /* SequenceElementParser */ (p, s2) => p.ModifyColVisibility(in s2), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref items, ref seps_1, false, 1, int.MaxValue)))
                                    {
                                        goto __Production_ParentheziseColVisiblitySeq_ParentheziseColVisiblitySeqc4;
                                    }
                                }
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext())
                                {
                                    if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) // rparToken = _RPAR
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        rparToken = c.c.Value;
                                        goto __Production_ParentheziseColVisiblitySeq_ParentheziseColVisiblitySeqc1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            __Production_ParentheziseColVisiblitySeq_ParentheziseColVisiblitySeqc2:;
            c.c.Reset(offset); // no
            goto __Production_ParentheziseColVisiblitySeq_ParentheziseColVisiblitySeqc3;

            __Production_ParentheziseColVisiblitySeq_ParentheziseColVisiblitySeqc4:;
            c.c.Rollback(); // seq
            goto __Production_ParentheziseColVisiblitySeq_ParentheziseColVisiblitySeqc2;

            __Production_ParentheziseColVisiblitySeq_ParentheziseColVisiblitySeqc1:;
            c.c.SyncParent();
            return CreateColVisibilySeq(modifyToken, lparToken, items, seps_1, rparToken); // ParentheziseColVisiblitySeq

            __Production_ParentheziseColVisiblitySeq_ParentheziseColVisiblitySeqc3:;
            return null; // ParentheziseColVisiblitySeq
        }

        protected virtual global::Miberia.Ora.Sql.Ast.OraModifyColVisibility ModifyColVisibility(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var _e = 0U;
            var offset = 0;
            global::Miberia.AnsiSql.AST.SqlName name_1 = default;
            global::Miberia.AnsiSql.AST.SqlName name_2 = default;
            global::Zenletia.Parsers.Coco.Token visibility_1 = default;
            if (!s.MλAlloc(ref c)) // original: ModifyColVisibility =
            {
                goto __Production_ModifyColVisibility_ModifyColVisibilityc6;
            }
            offset = c.c.RootIndex;
            c.c.Save();
            // seq
            {
                var slice = c.c.CreateFragment();
                name_1 = Name(ref slice);
            }
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name_1)) // seq
            {
                c.c.Rollback();
                goto __Production_ModifyColVisibility_ModifyColVisibilityc1;
            }
            c.c.Sync();
            c.c.Commit();
            name_2 = name_1;
            if (!c.c.MoveNext()) // Optional
            {
                goto __Production_ModifyColVisibility_ModifyColVisibilityc1;
            }
            c.c.Save();
            _e = unchecked(_e & ~0x1U);
            if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(Tokens._VISIBLE, this, default(RObjectType))) // alt_1
            {
                MλFailed(c.c.Value); // visibility_1 = _VISIBLE
                goto __Production_ModifyColVisibility_ModifyColVisibilityc2;
            }
            MλMatched(c.c.Value);

            __Production_ModifyColVisibility_ModifyColVisibilityc3:;
            visibility_1 = c.c.Value;
            goto __Production_ModifyColVisibility_ModifyColVisibilityc4;

            __Production_ModifyColVisibility_ModifyColVisibilityc2:;
            if ((_e & 0x1) == 0x0)
            {
                _e = (_e | 0x1);
                if (null != c.c.Value && c.c.Value.MλMatch<RObjectType>(Tokens._INVISIBLE, this, default(RObjectType))) // alt_2
                {
                    MλMatched(c.c.Value);
                    goto __Production_ModifyColVisibility_ModifyColVisibilityc3;
                }
                MλFailed(c.c.Value); // visibility_1 = _INVISIBLE
            }
            c.c.Rollback(); // no

            __Production_ModifyColVisibility_ModifyColVisibilityc1:;
            c.c.Reset(offset); // no
            goto __Production_ModifyColVisibility_ModifyColVisibilityc5;

            __Production_ModifyColVisibility_ModifyColVisibilityc6:;
            c.c.Restore();
            goto __Production_ModifyColVisibility_ModifyColVisibilityc2;

            __Production_ModifyColVisibility_ModifyColVisibilityc4:;
            c.c.SyncParent();
            return CreateModifyColVisibility(name_2, visibility_1); // ModifyColVisibility

            __Production_ModifyColVisibility_ModifyColVisibilityc5:;
            return null; // ModifyColVisibility
        }

        protected virtual global::Miberia.Ora.Sql.Ast.OraAddColumnClause AddColumnClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var _e = 0U;
            var offset = 0;
            global::Zenletia.Parsers.Coco.Token addToken = default;
            global::Zenletia.Parsers.Coco.Token lparToken = default;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.ISqlTableElement>
            items = default;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token>
            separators = default;
            global::Zenletia.Parsers.Coco.Token rparToken = default;
            global::Miberia.Ora.Sql.Ast.OraColumnProperty apColumnProperty = default;
            global::System.Collections.Generic.IList<global::Miberia.Ora.Sql.Ast.OraColumnProperty>
            items_1 = default;
            global::Miberia.Ora.Sql.Ast.OraParenthesizeOutOfLinePartStorageSeq apPartitionAttributes = default;
            global::Miberia.Ora.Sql.Ast.OraParenthesizeOutOfLinePartStorageSeq partitionAttributes = default;
            var vpartitionAttributes = partitionAttributes;
            var propertyCount = 0;
            var vrparToken = rparToken;
            var vlparToken = lparToken;
            if (!s.MλAlloc(ref c)) // original: AddColumnClause =
            {
                goto __Production_AddColumnClause_AddColumnClausec3;
            }
            offset = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto __Production_AddColumnClause_AddColumnClausec6;
            }
            if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType))) // addToken = _ADD
            {
                MλFailed(c.c.Value);
                goto __Production_AddColumnClause_AddColumnClausec6;
            }
            MλMatched(c.c.Value);
            addToken = c.c.Value;
            c.c.Save();
            if (!c.c.MoveNext()) // re_optional
            {
                _e = (_e | 0x4);
            }
            else
            {
                _e = unchecked(_e & ~0x4U);
                vlparToken = lparToken;
                if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) // re_alternative
                {
                    MλFailed(c.c.Value); // lparToken = _LPAR
                    goto __Production_AddColumnClause_AddColumnClausec5;
                }
                MλMatched(c.c.Value);
                lparToken = c.c.Value;
            }

            __Production_AddColumnClause_AddColumnClausec1:;
            c.c.Save();
            // seq
            {
                var slice = c.c.CreateFragment();
                if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<global::Miberia.AnsiSql.AST.ISqlTableElement, OraParser>(this, ref slice, /* SequenceElementParser */ (p, s2) => p.TableElement(ref s2), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref items, ref separators, false, 1, int.MaxValue)))
                {
                    goto __Production_AddColumnClause_AddColumnClausec7;
                }
            }
            c.c.Sync();
            c.c.Commit();
            c.c.Save();
            if (!c.c.MoveNext()) // re_optional
            {
                _e = (_e | 0x2);
            }
            else
            {
                _e = unchecked(_e & ~0x2U);
                vrparToken = rparToken;
                if (null == lparToken)
                {
                    goto __Production_AddColumnClause_AddColumnClausec4;
                }
                if (null == c.c.Value || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) // re_alternative
                {
                    MλFailed(c.c.Value); // rparToken = _RPAR
                    goto __Production_AddColumnClause_AddColumnClausec4;
                }
                MλMatched(c.c.Value);
                rparToken = c.c.Value;
            }

            __Production_AddColumnClause_AddColumnClausec2:;
            propertyCount = (null != items_1) ? items_1.Count : 0;
            while (true)
            {
                c.c.Save();
                // seq
                {
                    var slice = c.c.CreateFragment();
                    apColumnProperty = ColumnProperty(in slice);
                }
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(apColumnProperty)) // seq
                {
                    c.c.Rollback();
                    break;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<global::Miberia.Ora.Sql.Ast.OraColumnProperty, global::Miberia.Ora.Sql.Ast.OraColumnProperty>(ref items_1, apColumnProperty);
                    propertyCount = (null != items_1) ? items_1.Count : 0;
                }
            }
            global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<global::Miberia.Ora.Sql.Ast.OraColumnProperty>(items_1, propertyCount);
            c.c.Save();
            _e = unchecked(_e & ~0x1U);
            vpartitionAttributes = partitionAttributes;
            c.c.Save();
            // seq
            {
                var slice = c.c.CreateFragment();
                apPartitionAttributes = ParenthesizeOutOfLinePartStorageSeq(in slice);
            }
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(apPartitionAttributes)) // seq
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                partitionAttributes = apPartitionAttributes;
                goto __Production_AddColumnClause_AddColumnClausec8;
            }

            __Production_AddColumnClause_AddColumnClausec3:;
            if ((~_e & 0x1) != 0x0) // re_optional
            {
                _e = (_e | 0x1);
                c.c.Restore();
                partitionAttributes = vpartitionAttributes;
                goto __Production_AddColumnClause_AddColumnClausec8;
            }
            c.c.Rollback(); // seq

            __Production_AddColumnClause_AddColumnClausec4:;
            if ((~_e & 0x2) != 0x0) // re_optional
            {
                c.c.Restore();
                _e = (_e | 0x2);
                rparToken = vrparToken;
                goto __Production_AddColumnClause_AddColumnClausec2;
            }
            c.c.Rollback(); // seq

            __Production_AddColumnClause_AddColumnClausec5:;
            if ((~_e & 0x4) != 0x0) // re_optional
            {
                c.c.Restore();
                _e = (_e | 0x4);
                lparToken = vlparToken;
                goto __Production_AddColumnClause_AddColumnClausec1;
            }
            c.c.Rollback(); // seq

            __Production_AddColumnClause_AddColumnClausec6:;
            c.c.Reset(offset); // no
            goto __Production_AddColumnClause_AddColumnClausec9;

            __Production_AddColumnClause_AddColumnClausec7:;
            c.c.Rollback(); // seq
            goto __Production_AddColumnClause_AddColumnClausec5;

            __Production_AddColumnClause_AddColumnClausec8:;
            c.c.SyncParent();
            return CreateAddColumnClause(addToken, lparToken, items, separators, rparToken, items_1, partitionAttributes); // AddColumnClause

            __Production_AddColumnClause_AddColumnClausec9:;
            return null; // AddColumnClause
        }
    }
}
