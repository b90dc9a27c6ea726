#pragma warning disable 162, 219, 512, 628, 219, 414, 1030, 1591
namespace Miberia.T12Data.Script.Parser
{
    using System.IO;
    using System.Diagnostics.CodeAnalysis;
    
    using Zenletia.Common;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Parsers;
    using Zenletia.Parsers.Coco;
    
    using Ast = Miberia.T12Data.Script.Ast;
    
    public partial class TdsParser : BaseParser<Ast::TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
    {
        private Ast::ITdsScriptTopLevelStatement ImportStatement(in Fragment<Token> s, Token point, Token import)
        {
            CursorForFragment<Token> word;
            word = default;
            var flags = 0U;
            var rootIndex = default(int);
            Token report = default;
            Ast::TdsFileOrDdName fileOrDdName = default;
            Ast::TdsFileOrDdName fileOrDdNameK = default;
            if(s.MλAlloc(ref word))
            {
                rootIndex = word.c.RootIndex;
                if(word.c.MoveNext())
                {
                    if(!(word.c.Value?.MλMatch(Tokens._REPORT, this) ?? false))
                    {
                        MλFailed(word.c.Value);
                    }
                    else
                    {
                        MλMatched(report = word.c.Value);
                        word.c.Save();
                        var part = word.c.CreateFragment();
                        if((fileOrDdName = File(in part)).MλIsFail())
                        {
                            word.c.Rollback();
                        }
                        else
                        {
                            word.c.Sync();
                            word.c.Commit();
                            fileOrDdNameK = fileOrDdName;
                            goto out_k0;
                        }
                    }
                }
            }
            word.c.Reset(rootIndex);
            goto out_k1;
            out_k0: ;
            word.c.SyncParent();
            return CreateImportReport(point, import, report, fileOrDdNameK);
            out_k1: ;
            Token indicData = default;
            Ast::TdsDeferCols deferCols = default;
            Ast::TdsDeferCols deferColsK = default;
            Ast::TdsTotCols totCols = default;
            Ast::TdsTotCols totColsK = default;
            Ast::TdsDeferLimit deferLimit = default;
            Ast::TdsDeferLimit deferLimitK = default;
            Ast::TdsFileOrDdName fileOrDdName_1 = default;
            Ast::TdsFileOrDdName fileOrDdNameK_1 = default;
            Ast::TdsDeferLimit deferLimitK_ = deferLimitK;
            Ast::TdsTotCols totColsK_ = totColsK;
            Ast::TdsDeferCols deferColsK_ = deferColsK;
            if(!s.MλAlloc(ref word)) goto backtrack_k0;
            rootIndex = word.c.RootIndex;
            if(!word.c.MoveNext()) goto reset_k0;
            if(!(word.c.Value?.MλMatch(Tokens._INDICDATA, this) ?? false))
            { MλFailed(word.c.Value); goto reset_k0; }
            MλMatched(indicData = word.c.Value);
            word.c.Save();
            flags &= 4294967291U; /* Not: 0x00000004 */
            deferColsK_ = deferColsK;
            word.c.Save();
            var part_1 = word.c.CreateFragment();
            if((deferCols = DeferCols(in part_1)).MλIsFail())
            {
                word.c.Rollback();
                goto backtrack_k2;
            }
            word.c.Sync();
            word.c.Commit();
            deferColsK = deferCols;
            retry_k2: ;
            word.c.Save();
            flags &= 4294967293U; /* Not: 0x00000002 */
            totColsK_ = totColsK;
            word.c.Save();
            var part_2 = word.c.CreateFragment();
            if((totCols = TotCols(in part_2)).MλIsFail())
            {
                word.c.Rollback();
                goto backtrack_k1;
            }
            word.c.Sync();
            word.c.Commit();
            totColsK = totCols;
            retry_k1: ;
            word.c.Save();
            flags &= 4294967294U; /* Not: 0x00000001 */
            deferLimitK_ = deferLimitK;
            word.c.Save();
            var part_3 = word.c.CreateFragment();
            if((deferLimit = DeferLimit(in part_3)).MλIsFail())
            {
                word.c.Rollback();
                goto backtrack_k0;
            }
            word.c.Sync();
            word.c.Commit();
            deferLimitK = deferLimit;
            retry_k0: ;
            word.c.Save();
            var part_4 = word.c.CreateFragment();
            if((fileOrDdName_1 = File(in part_4)).MλIsFail())
            {
                word.c.Rollback();
            }
            else
            {
                word.c.Sync();
                word.c.Commit();
                fileOrDdNameK_1 = fileOrDdName_1;
                goto out_k2;
            }
            backtrack_k0: ;
            if((flags & 1U) == 0) /* Not: 0x00000001 */
            { flags |= 1; word.c.Restore();
            deferLimitK = deferLimitK_;
            goto retry_k0; }
            word.c.Rollback();
            backtrack_k1: ;
            if((flags & 2U) == 0) /* Not: 0x00000002 */
            { flags |= 2; word.c.Restore();
            totColsK = totColsK_;
            goto retry_k1; }
            word.c.Rollback();
            backtrack_k2: ;
            if((flags & 4U) == 0) /* Not: 0x00000004 */
            { flags |= 4; word.c.Restore();
            deferColsK = deferColsK_;
            goto retry_k2; }
            word.c.Rollback();
            reset_k0: ;
            word.c.Reset(rootIndex);
            goto out_k3;
            out_k2: ;
            word.c.SyncParent();
            return CreateImportIndicData(point, import, indicData, deferColsK, totColsK, deferLimitK, fileOrDdNameK_1);
            out_k3: ;
            Token data = default;
            Ast::TdsDeferCols deferCols_1 = default;
            Ast::TdsDeferCols deferColsK_1 = default;
            Ast::TdsDeferLimit deferLimit_1 = default;
            Ast::TdsDeferLimit deferLimitK_1 = default;
            Ast::TdsFileOrDdName fileOrDdName_2 = default;
            Ast::TdsFileOrDdName fileOrDdNameK_2 = default;
            Ast::TdsDeferLimit deferLimitK_1_ = deferLimitK_1;
            Ast::TdsDeferCols deferColsK_1_ = deferColsK_1;
            if(!s.MλAlloc(ref word)) goto backtrack_k3;
            rootIndex = word.c.RootIndex;
            if(!word.c.MoveNext()) goto reset_k1;
            if(!(word.c.Value?.MλMatch(Tokens._DATA, this) ?? false))
            { MλFailed(word.c.Value); goto reset_k1; }
            MλMatched(data = word.c.Value);
            word.c.Save();
            flags &= 4294967279U; /* Not: 0x00000010 */
            deferColsK_1_ = deferColsK_1;
            word.c.Save();
            var part_5 = word.c.CreateFragment();
            if((deferCols_1 = DeferCols(in part_5)).MλIsFail())
            {
                word.c.Rollback();
                goto backtrack_k4;
            }
            word.c.Sync();
            word.c.Commit();
            deferColsK_1 = deferCols_1;
            retry_k4: ;
            word.c.Save();
            flags &= 4294967287U; /* Not: 0x00000008 */
            deferLimitK_1_ = deferLimitK_1;
            word.c.Save();
            var part_6 = word.c.CreateFragment();
            if((deferLimit_1 = DeferLimit(in part_6)).MλIsFail())
            {
                word.c.Rollback();
                goto backtrack_k3;
            }
            word.c.Sync();
            word.c.Commit();
            deferLimitK_1 = deferLimit_1;
            retry_k3: ;
            word.c.Save();
            var part_7 = word.c.CreateFragment();
            if((fileOrDdName_2 = File(in part_7)).MλIsFail())
            {
                word.c.Rollback();
            }
            else
            {
                word.c.Sync();
                word.c.Commit();
                fileOrDdNameK_2 = fileOrDdName_2;
                goto out_k4;
            }
            backtrack_k3: ;
            if((flags & 8U) == 0) /* Not: 0x00000008 */
            { flags |= 8; word.c.Restore();
            deferLimitK_1 = deferLimitK_1_;
            goto retry_k3; }
            word.c.Rollback();
            backtrack_k4: ;
            if((flags & 16U) == 0) /* Not: 0x00000010 */
            { flags |= 16; word.c.Restore();
            deferColsK_1 = deferColsK_1_;
            goto retry_k4; }
            word.c.Rollback();
            reset_k1: ;
            word.c.Reset(rootIndex);
            goto out_k5;
            out_k4: ;
            word.c.SyncParent();
            return CreateImportData(point, import, data, deferColsK_1, deferLimitK_1, fileOrDdNameK_2);
            out_k5: ;
            Token reset = default;
            if(s.MλAlloc(ref word))
            {
                rootIndex = word.c.RootIndex;
                if(word.c.MoveNext())
                {
                    if(!(word.c.Value?.MλMatch(Tokens._RESET, this) ?? false))
                    {
                        MλFailed(word.c.Value);
                    }
                    else
                    {
                        MλMatched(reset = word.c.Value);
                        goto out_k6;
                    }
                }
            }
            word.c.Reset(rootIndex);
            goto out_k7;
            out_k6: ;
            word.c.SyncParent();
            return CreateImportReset(point, import, reset);
            out_k7: ;
            Token vartext = default;
            Token stringCon = default;
            Ast::TdsDeferCols deferCols_2 = default;
            Ast::TdsDeferCols deferColsK_2 = default;
            Ast::TdsDeferLimit deferLimit_2 = default;
            Ast::TdsDeferLimit deferLimitK_2 = default;
            Ast::TdsFileOrDdName fileOrDdName_3 = default;
            Ast::TdsFileOrDdName fileOrDdNameK_3 = default;
            Ast::TdsDeferLimit deferLimitK_2_ = deferLimitK_2;
            Ast::TdsDeferCols deferColsK_2_ = deferColsK_2;
            if(!s.MλAlloc(ref word)) goto backtrack_k5;
            rootIndex = word.c.RootIndex;
            if(!word.c.MoveNext()) goto reset_k2;
            if(!(word.c.Value?.MλMatch(Tokens._VARTEXT, this) ?? false))
            { MλFailed(word.c.Value); goto reset_k2; }
            MλMatched(vartext = word.c.Value);
            if(!word.c.MoveNext()) goto reset_k2;
            if(!(word.c.Value?.MλMatch(Tokens._STRINGCON, this) ?? false))
            { MλFailed(word.c.Value); goto reset_k2; }
            MλMatched(stringCon = word.c.Value);
            word.c.Save();
            flags &= 4294967231U; /* Not: 0x00000040 */
            deferColsK_2_ = deferColsK_2;
            word.c.Save();
            var part_8 = word.c.CreateFragment();
            if((deferCols_2 = DeferCols(in part_8)).MλIsFail())
            {
                word.c.Rollback();
                goto backtrack_k6;
            }
            word.c.Sync();
            word.c.Commit();
            deferColsK_2 = deferCols_2;
            retry_k6: ;
            word.c.Save();
            flags &= 4294967263U; /* Not: 0x00000020 */
            deferLimitK_2_ = deferLimitK_2;
            word.c.Save();
            var part_9 = word.c.CreateFragment();
            if((deferLimit_2 = DeferLimit(in part_9)).MλIsFail())
            {
                word.c.Rollback();
                goto backtrack_k5;
            }
            word.c.Sync();
            word.c.Commit();
            deferLimitK_2 = deferLimit_2;
            retry_k5: ;
            word.c.Save();
            var part_10 = word.c.CreateFragment();
            if((fileOrDdName_3 = File(in part_10)).MλIsFail())
            {
                word.c.Rollback();
            }
            else
            {
                word.c.Sync();
                word.c.Commit();
                fileOrDdNameK_3 = fileOrDdName_3;
                goto out_k8;
            }
            backtrack_k5: ;
            if((flags & 32U) == 0) /* Not: 0x00000020 */
            { flags |= 32; word.c.Restore();
            deferLimitK_2 = deferLimitK_2_;
            goto retry_k5; }
            word.c.Rollback();
            backtrack_k6: ;
            if((flags & 64U) == 0) /* Not: 0x00000040 */
            { flags |= 64; word.c.Restore();
            deferColsK_2 = deferColsK_2_;
            goto retry_k6; }
            word.c.Rollback();
            reset_k2: ;
            word.c.Reset(rootIndex);
            goto out_k9;
            out_k8: ;
            word.c.SyncParent();
            return CreateImportVartext(point, import, vartext, stringCon, deferColsK_2, deferLimitK_2, fileOrDdNameK_3);
            out_k9: ;
            Ast::TdsFileOrDdName file = default;
            Ast::TdsFileOrDdName fileK = default;
            if(s.MλAlloc(ref word))
            {
                rootIndex = word.c.RootIndex;
                word.c.Save();
                var part_11 = word.c.CreateFragment();
                if((file = File(in part_11)).MλIsFail())
                {
                    word.c.Rollback();
                }
                else
                {
                    word.c.Sync();
                    word.c.Commit();
                    fileK = file;
                    goto out_k10;
                }
            }
            word.c.Reset(rootIndex);
            goto out_k11;
            out_k10: ;
            word.c.SyncParent();
            return CreateImportFile(point, import, fileK);
            out_k11: ;
            return null!;
        }
        
        private Ast::TdsDeferCols DeferCols(in Fragment<Token> s)
        {
            CursorForFragment<Token> word;
            word = default;
            var flags = 0U;
            var rootIndex = default(int);
            Token deferCols = default;
            Token eqK = default;
            Token intCon = default;
            Token eqK_ = eqK;
            if(!s.MλAlloc(ref word)) goto backtrack;
            rootIndex = word.c.RootIndex;
            if(!word.c.MoveNext()) goto reset;
            if(!(word.c.Value?.MλMatch(Tokens._DEFERCOLS, this) ?? false))
            { MλFailed(word.c.Value); goto reset; }
            MλMatched(deferCols = word.c.Value);
            word.c.Save();
            if(!word.c.MoveNext())
            {
                flags |= 1U; /* Not: 0x00000001 */
            }
            else
            {
                flags &= 4294967294U; /* Not: 0x00000001 */
                eqK_ = eqK;
                if(!(word.c.Value?.MλMatch(Tokens._EQ, this) ?? false))
                { MλFailed(word.c.Value); goto backtrack; }
                MλMatched(eqK = word.c.Value);
            }
            succeed_1: ;
            if(word.c.MoveNext())
            {
                if(!(word.c.Value?.MλMatch(Tokens._INTCON, this) ?? false))
                {
                    MλFailed(word.c.Value);
                }
                else
                {
                    MλMatched(intCon = word.c.Value);
                    goto out_k0;
                }
            }
            backtrack: ;
            if((flags & 1U) == 0) /* Not: 0x00000001 */
            { word.c.Restore(); flags |= 1;
            eqK = eqK_;
            goto succeed_1; }
            word.c.Rollback();
            reset: ;
            word.c.Reset(rootIndex);
            goto out_k1;
            out_k0: ;
            word.c.SyncParent();
            return CreateDeferCols(deferCols, eqK, intCon);
            out_k1: ;
            return null!;
        }
        
        private Ast::TdsTotCols TotCols(in Fragment<Token> s)
        {
            CursorForFragment<Token> word;
            word = default;
            var flags = 0U;
            var rootIndex = default(int);
            Token totCols = default;
            Token eqK = default;
            Token intCon = default;
            Token eqK_ = eqK;
            if(!s.MλAlloc(ref word)) goto backtrack;
            rootIndex = word.c.RootIndex;
            if(!word.c.MoveNext()) goto reset;
            if(!(word.c.Value?.MλMatch(Tokens._TOTCOLS, this) ?? false))
            { MλFailed(word.c.Value); goto reset; }
            MλMatched(totCols = word.c.Value);
            word.c.Save();
            if(!word.c.MoveNext())
            {
                flags |= 1U; /* Not: 0x00000001 */
            }
            else
            {
                flags &= 4294967294U; /* Not: 0x00000001 */
                eqK_ = eqK;
                if(!(word.c.Value?.MλMatch(Tokens._EQ, this) ?? false))
                { MλFailed(word.c.Value); goto backtrack; }
                MλMatched(eqK = word.c.Value);
            }
            succeed_1: ;
            if(word.c.MoveNext())
            {
                if(!(word.c.Value?.MλMatch(Tokens._INTCON, this) ?? false))
                {
                    MλFailed(word.c.Value);
                }
                else
                {
                    MλMatched(intCon = word.c.Value);
                    goto out_k0;
                }
            }
            backtrack: ;
            if((flags & 1U) == 0) /* Not: 0x00000001 */
            { word.c.Restore(); flags |= 1;
            eqK = eqK_;
            goto succeed_1; }
            word.c.Rollback();
            reset: ;
            word.c.Reset(rootIndex);
            goto out_k1;
            out_k0: ;
            word.c.SyncParent();
            return CreateTotCols(totCols, eqK, intCon);
            out_k1: ;
            return null!;
        }
        
        private Ast::TdsDeferLimit DeferLimit(in Fragment<Token> s)
        {
            CursorForFragment<Token> word;
            word = default;
            var flags = 0U;
            var rootIndex = default(int);
            Token deferLimits = default;
            Token eqK = default;
            Token intCon = default;
            Token comma = default;
            Token intCon_1 = default;
            Token comma_ = comma;
            Token eqK_1 = eqK;
            if(!s.MλAlloc(ref word)) goto backtrack;
            rootIndex = word.c.RootIndex;
            if(!word.c.MoveNext()) goto reset;
            if(!(word.c.Value?.MλMatch(Tokens._DEFERLIMITS, this) ?? false))
            { MλFailed(word.c.Value); goto reset; }
            MλMatched(deferLimits = word.c.Value);
            word.c.Save();
            if(!word.c.MoveNext())
            {
                flags |= 2U; /* Not: 0x00000002 */
            }
            else
            {
                flags &= 4294967293U; /* Not: 0x00000002 */
                eqK_1 = eqK;
                if(!(word.c.Value?.MλMatch(Tokens._EQ, this) ?? false))
                { MλFailed(word.c.Value); goto backtrack_k1; }
                MλMatched(eqK = word.c.Value);
            }
            backtrack_k: ;
            if(!word.c.MoveNext()) goto backtrack_k1;
            if(!(word.c.Value?.MλMatch(Tokens._INTCON, this) ?? false))
            { MλFailed(word.c.Value); goto backtrack_k1; }
            MλMatched(intCon = word.c.Value);
            word.c.Save();
            if(!word.c.MoveNext())
            {
                flags |= 1U; /* Not: 0x00000001 */
            }
            else
            {
                flags &= 4294967294U; /* Not: 0x00000001 */
                comma_ = comma;
                if(!(word.c.Value?.MλMatch(Tokens._COMMA, this) ?? false))
                { MλFailed(word.c.Value); goto backtrack; }
                MλMatched(comma = word.c.Value);
            }
            backtrack_k2: ;
            if(word.c.MoveNext())
            {
                if(!(word.c.Value?.MλMatch(Tokens._INTCON, this) ?? false))
                {
                    MλFailed(word.c.Value);
                }
                else
                {
                    MλMatched(intCon_1 = word.c.Value);
                    goto out_k0;
                }
            }
            backtrack: ;
            if((flags & 1U) == 0) /* Not: 0x00000001 */
            { word.c.Restore(); flags |= 1;
            comma = comma_;
            goto backtrack_k2; }
            word.c.Rollback();
            backtrack_k1: ;
            if((flags & 2U) == 0) /* Not: 0x00000002 */
            { word.c.Restore(); flags |= 2;
            eqK = eqK_1;
            goto backtrack_k; }
            word.c.Rollback();
            reset: ;
            word.c.Reset(rootIndex);
            goto out_k1;
            out_k0: ;
            word.c.SyncParent();
            return CreateDeferLimit(deferLimits, eqK, intCon, comma, intCon_1);
            out_k1: ;
            return null!;
        }
    }
}
#pragma warning restore 162, 219, 512, 628, 219, 414, 1030, 1591
