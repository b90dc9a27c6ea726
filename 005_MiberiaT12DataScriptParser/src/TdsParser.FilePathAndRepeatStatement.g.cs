namespace Miberia.T12Data.Script.Parser {
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools;
using ListOps = Zenletia.Matchine.Runtime.MatcherOps;
using StructFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

    public partial class TdsParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.T12Data.Script.Ast.TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
    {
        
#nullable disable
        private Miberia.T12Data.Script.Ast.TdsFileOrDdName File(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor=default;
            var mask=0u;
            var m=0;
            Zenletia.Parsers.Coco.Token ddnameTk=null;
            Zenletia.Parsers.Coco.Token eqTk=null;
            Miberia.T12Data.Script.Ast.TdsPath filepath=null;
            Miberia.T12Data.Script.Ast.TdsPath theFilepath=null;
            Miberia.T12Data.Script.Ast.TdsSkip skip=null;
            Miberia.T12Data.Script.Ast.TdsSkip theSkip=null;
            Miberia.T12Data.Script.Ast.TdsLimit limit=null;
            Miberia.T12Data.Script.Ast.TdsLimit theLimit=null;
            var saveLimit=theLimit;
            var saveSkip=theSkip;
            var saveEqTk=eqTk;
            if (!s.MλAlloc(ref cursor)) { goto mλL3; };
            m=cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) { goto mλL7; };
            cursor.c.Save();
            mask&=unchecked((uint)~(1u<<3));
            if (!(cursor.c.Value?.MλMatch(Tokens._FILE,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL6;
            };
            MλMatched(cursor.c.Value);
            mλL0: ;
            ddnameTk=cursor.c.Value;
            cursor.c.Save();
            if (!cursor.c.MoveNext()) { mask|=(1u<<2); }
            else {
            mask&=unchecked((uint)~(1u<<2));
            saveEqTk=eqTk;
            if (!(cursor.c.Value?.MλMatch(Tokens._EQ,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL5;
            };
            MλMatched(cursor.c.Value);
            eqTk=cursor.c.Value;
            }
            mλL1: ;
            cursor.c.Save();
            if (StructFail.MλIsFail(filepath=this.FilePath(cursor.c.CreateFragment(),false,true))) { cursor.c.Rollback(); goto mλL5; };
            cursor.c.Sync();
            cursor.c.Commit();
            theFilepath=filepath;
            cursor.c.Save();
            mask&=unchecked((uint)~(1u<<1));
            saveSkip=theSkip;
            cursor.c.Save();
            if (StructFail.MλIsFail(skip=Skip(cursor.c.CreateFragment()))) { cursor.c.Rollback(); goto mλL4; };
            cursor.c.Sync();
            cursor.c.Commit();
            theSkip=skip;
            mλL2: ;
            cursor.c.Save();
            mask&=unchecked((uint)~(1u<<0));
            saveLimit=theLimit;
            cursor.c.Save();
            if (!StructFail.MλIsFail(limit=Limit(cursor.c.CreateFragment()))) {
            cursor.c.Sync();
            cursor.c.Commit();
            theLimit=limit;
            goto mλL8;
            };
            cursor.c.Rollback();
            mλL3: ;
            if ((mask&(1u<<0))==0) {
            mask|=(1u<<0);
            cursor.c.Restore();
            theLimit=saveLimit;
            goto mλL8;
            };
            cursor.c.Rollback();
            mλL4: ;
            if ((mask&(1u<<1))==0) {
            mask|=(1u<<1);
            cursor.c.Restore();
            theSkip=saveSkip;
            goto mλL2;
            };
            cursor.c.Rollback();
            mλL5: ;
            if ((mask&(1u<<2))==0) {
            cursor.c.Restore();
            mask|=(1u<<2);
            eqTk=saveEqTk;
            goto mλL1;
            };
            cursor.c.Rollback();
            cursor.c.Restore();
            mλL6: ;
            if ((mask&(1u<<3))==0) {
            mask|=(1u<<3);
            if (cursor.c.Value?.MλMatch(Tokens._DDNAME,this,default(RObjectType))??false) {
            MλMatched(cursor.c.Value);
            goto mλL0;
            };
            MλFailed(cursor.c.Value);
            };
            cursor.c.Rollback();
            mλL7: ;
            cursor.c.Reset(m);
            goto mλL9;
            mλL8: ;
            cursor.c.SyncParent();
            return CreateFileOrDdName(ddnameTk,eqTk,theFilepath,theSkip,theLimit
            );
            mλL9: ;
            return null;
        }
        
#nullable disable
        protected virtual Miberia.T12Data.Script.Ast.TdsPath FilePath(in Fragment<Zenletia.Parsers.Coco.Token> s, System.Boolean isInCompileStatement, System.Boolean isInRunStatement) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor=default;
            int m=0;
            uint mask=0u;
            int first=0;
            Slice<Zenletia.Parsers.Coco.Token> fragmentOfList=default;
            Miberia.T12Data.Script.Ast.TdsLiteral fileName=null;
            System.Collections.Generic.IList<Miberia.T12Data.Script.Ast.TdsLiteral> list=null;
            var mλFailed=list==null?0:list.Count;
            if (s.MλAlloc(ref cursor)) { m=cursor.c.RootIndex;
            mask&=unchecked((uint)~(1u<<0));
            first=cursor.c.RootIndex+1;
            #pragma warning disable 162
            mλFailed=list==null?0:list.Count;
            while (true) {
            cursor.c.Save();
            if (StructFail.MλIsFail(fileName=this.FilePathPart(cursor.c.CreateFragment(),isInCompileStatement,isInRunStatement))) { cursor.c.Rollback(); break; };
            cursor.c.Sync();
            cursor.c.Commit();
            ListOps.AddBinding(ref list,fileName);
            mask|=(1u<<0);
            cursor.c.CreateSlice(first,ref fragmentOfList);
            mλFailed=list==null?0:list.Count;
            };
            #pragma warning restore 162
            if ((mask&(1u<<0))!=0) {
            ListOps.SetLength(list,mλFailed);
            if (SetIsPathFirstToken(true)) { goto mλL0; };
            };
            };
            cursor.c.Reset(m);
            goto mλL1;
            mλL0: ;
            cursor.c.SyncParent();
            return CreatePath(list
            );
            mλL1: ;
            return null;
        }
        protected virtual Miberia.T12Data.Script.Ast.TdsLiteral FilePathPart(in Fragment<Zenletia.Parsers.Coco.Token> s, System.Boolean isInCompileStatement, System.Boolean isInRunStatement) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor=default;
            int m=0;
            Zenletia.Parsers.Coco.Token withQuotesTk=null;
            if (s.MλAlloc(ref cursor)) { m=cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
            if (!(cursor.c.Value?.MλMatch(Tokens._STRINGCON,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            } else {
            MλMatched(cursor.c.Value);
            withQuotesTk=cursor.c.Value;
            goto mλL0;
            };
            };
            };
            cursor.c.Reset(m);
            goto mλL1;
            mλL0: ;
            cursor.c.SyncParent();
            return ToLiteral(withQuotesTk);
            mλL1: ;
            Zenletia.Parsers.Coco.Token nxToken=null;
            Zenletia.Parsers.Coco.Token dotTk=null;
            Zenletia.Parsers.Coco.Token withoutQuotesTk=null;
            if (s.MλAlloc(ref cursor)) { m=cursor.c.RootIndex;
            if (cursor.c.MoveNext()&&ListOps.GetRelativeItem(ref cursor.c,-1,ref nxToken)&&!StructFail.MλIsFail(nxToken)) {
            dotTk=nxToken;
            withoutQuotesTk=cursor.c.Value;
            if (!isInRunStatement||RunCheckEndFileName(withoutQuotesTk) && cursor.c.Value.VSpacing==0){
            if (!isInCompileStatement||PathCheckSpace(dotTk,withoutQuotesTk)){
            if (SetIsPathFirstToken(false)){
            goto mλL2;
            }}}};
            };
            cursor.c.Reset(m);
            goto mλL3;
            mλL2: ;
            cursor.c.SyncParent();
            return ToLiteral(withoutQuotesTk);
            mλL3: ;
            return null;
        }
        
#nullable disable
        private Miberia.T12Data.Script.Ast.TdsLimit Limit(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor=default;
            uint mask=0u;
            var m=0;
            Zenletia.Parsers.Coco.Token commaTk=null;
            Zenletia.Parsers.Coco.Token limitTk=null;
            Zenletia.Parsers.Coco.Token eqTk=null;
            Zenletia.Parsers.Coco.Token initolEx=null;
            Zenletia.Parsers.Coco.Token to=null;
            Zenletia.Parsers.Coco.Token theTo=to;
            if (!s.MλAlloc(ref cursor)) { goto mλL3; };
            m=cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._COMMA,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            commaTk=cursor.c.Value;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._LIMIT,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            limitTk=cursor.c.Value;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._EQ,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            eqTk=cursor.c.Value;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._INTCON,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            initolEx=cursor.c.Value;
            cursor.c.Save();
            if (!cursor.c.MoveNext()) {
            cursor.c.Restore();
            mask|=(1u<<1);
            goto mλL4;
            };
            mask&=unchecked((uint)~(1u<<1));
            theTo=to;
            mask&=unchecked((uint)~(1u<<0));
            if (!(cursor.c.Value?.MλMatch(Tokens._INTCON,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL1;
            };
            MλMatched(cursor.c.Value);
            mλL0: ;
            to=cursor.c.Value;
            goto mλL4;
            mλL1: ;
            if ((mask&(1u<<0))==0) {
            mask|=(1u<<0);
            if (cursor.c.Value?.MλMatch(Tokens._STAR,this,default(RObjectType))??false) {
            MλMatched(cursor.c.Value);
            goto mλL0;
            };
            MλFailed(cursor.c.Value);
            };
            if ((mask&(1u<<1))==0) {
            mask|=(1u<<1);
            cursor.c.Restore();
            to=theTo;
            goto mλL4;
            };
            cursor.c.Rollback();
            mλL2: ;
            cursor.c.Reset(m);
            goto mλL5;
            mλL3: ;
            if ((mask&(1u<<1))==0) {
            cursor.c.Restore();
            goto mλL1;
            };
            cursor.c.Rollback();
            goto mλL2;
            mλL4: ;
            cursor.c.SyncParent();
            return CreateLimit(commaTk,limitTk,eqTk,initolEx,to
            );
            mλL5: ;
            return null;
        }
        
#nullable disable
        private System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> RelativePath(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor=default;
            uint mask=0u;
            var m=0;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> pathTokens=null;
            var mλFailed=0;
            if (!s.MλAlloc(ref cursor)) { goto mλL1; };
            m=cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._POINT,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            ListOps.AddBinding(ref pathTokens,cursor.c.Value);
            cursor.c.Save();
            if (!cursor.c.MoveNext()) { mask|=(1u<<0); }
            else {
            mask&=unchecked((uint)~(1u<<0));
            mλFailed=pathTokens==null?0:pathTokens.Count;
            if (!(cursor.c.Value?.MλMatch(Tokens._POINT,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL1;
            };
            MλMatched(cursor.c.Value);
            ListOps.AddBinding(ref pathTokens,cursor.c.Value);
            }
            mλL0: ;
            if (cursor.c.MoveNext()) {
            if (!(cursor.c.Value?.MλMatch(Tokens._SLASH,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            } else {
            MλMatched(cursor.c.Value);
            ListOps.AddBinding(ref pathTokens,cursor.c.Value);
            goto mλL3;
            };
            };
            mλL1: ;
            if ((mask&(1u<<0))==0) {
            cursor.c.Restore();
            mask|=(1u<<0);
            ListOps.SetLength(pathTokens,mλFailed);
            goto mλL0;
            };
            cursor.c.Rollback();
            mλL2: ;
            cursor.c.Reset(m);
            goto mλL4;
            mλL3: ;
            cursor.c.SyncParent();
            return pathTokens;
            mλL4: ;
            return null;
        }
        
#nullable disable
        private Miberia.T12Data.Script.Ast.TdsSkip Skip(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor=default;
            var m=0;
            Zenletia.Parsers.Coco.Token commaTk=null;
            Zenletia.Parsers.Coco.Token skipTk=null;
            Zenletia.Parsers.Coco.Token eqTk=null;
            Zenletia.Parsers.Coco.Token volume=null;
            if (!s.MλAlloc(ref cursor)) { goto mλL2; };
            m=cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._COMMA,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            commaTk=cursor.c.Value;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._SKIP,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            skipTk=cursor.c.Value;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._EQ,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            eqTk=cursor.c.Value;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._INTCON,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            volume=cursor.c.Value;
            goto mλL0;
            mλL2: ;
            cursor.c.Reset(m);
            goto mλL1;
            mλL0: ;
            cursor.c.SyncParent();
            return CreateSkip(commaTk,skipTk,eqTk,volume
            );
            mλL1: ;
            return null;
        }
        
#nullable disable
        private Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement RepeatStatement(in Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor=default;
            uint mask=0u;
            var m=0;
            Zenletia.Parsers.Coco.Token repeatTk=null;
            System.Nullable<Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsLiteral, Miberia.T12Data.Script.Ast.TdsOperator, Miberia.T12Data.Script.Ast.TdsKeywordWithNumericValue>> repeatLoop=default;
            System.Nullable<Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsLiteral, Miberia.T12Data.Script.Ast.TdsOperator, Miberia.T12Data.Script.Ast.TdsKeywordWithNumericValue>> theRepeatLoop=default;
            Zenletia.Parsers.Coco.Token packTk=null;
            Zenletia.Parsers.Coco.Token packValue=null;
            Zenletia.Parsers.Coco.Token reqBufLenTk=null;
            Zenletia.Parsers.Coco.Token reqBufLenValue=null;
            System.Collections.Generic.IList<SnowFlake.Common.Script.Ast.IScriptTopLevelElement> embeddedStatements=null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> compileCommands=null;
            var saveReqBufLen=default((Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token));
            var savePack=default((Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token));
            if (!s.MλAlloc(ref cursor)) { goto mλL2; };
            m=cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) { goto mλL4; };
            if (!(cursor.c.Value?.MλMatch(Tokens._REPEAT,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL4;
            };
            MλMatched(cursor.c.Value);
            repeatTk=cursor.c.Value;
            cursor.c.Save();
            if (NullableFail.MλIsFail(repeatLoop=RepeatLoopArgument(cursor.c.CreateFragment()))) { cursor.c.Rollback(); goto mλL4; };
            cursor.c.Sync();
            cursor.c.Commit();
            theRepeatLoop=repeatLoop;
            cursor.c.Save();
            if (!cursor.c.MoveNext()) { mask|=(1u<<1); }
            else {
            mask&=unchecked((uint)~(1u<<1));
            savePack=(packValue,packTk);
            if (!(cursor.c.Value?.MλMatch(Tokens._PACK,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL3;
            };
            MλMatched(cursor.c.Value);
            packTk=cursor.c.Value;
            if (!cursor.c.MoveNext()) { goto mλL3; };
            if (!(cursor.c.Value?.MλMatch(Tokens._INTCON,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL3;
            };
            MλMatched(cursor.c.Value);
            packValue=cursor.c.Value;
            }
            mλL0: ;
            cursor.c.Save();
            if (!cursor.c.MoveNext()) { mask|=(1u<<0); }
            else {
            mask&=unchecked((uint)~(1u<<0));
            saveReqBufLen=(reqBufLenValue,reqBufLenTk);
            if (!(cursor.c.Value?.MλMatch(Tokens._REQBUFLEN,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            reqBufLenTk=cursor.c.Value;
            if (!cursor.c.MoveNext()) { goto mλL2; };
            if (!(cursor.c.Value?.MλMatch(Tokens._INTCON,this,default(RObjectType))??false)) {
            MλFailed(cursor.c.Value);
            goto mλL2;
            };
            MλMatched(cursor.c.Value);
            reqBufLenValue=cursor.c.Value;
            }
            mλL1: ;
            cursor.c.Save();
            if (!StructFail.MλIsFail(StatementRequest(cursor.c.CreateFragment(),out embeddedStatements,out compileCommands))) {
            cursor.c.Sync();
            if (!StructFail.MλIsFail(embeddedStatements)) {
            cursor.c.Commit();
            goto mλL5;
            };
            };
            cursor.c.Rollback();
            mλL2: ;
            if ((mask&(1u<<0))==0) {
            cursor.c.Restore();
            mask|=(1u<<0);
            (reqBufLenValue,reqBufLenTk)=saveReqBufLen;
            goto mλL1;
            };
            cursor.c.Rollback();
            mλL3: ;
            if ((mask&(1u<<1))==0) {
            cursor.c.Restore();
            mask|=(1u<<1);
            (packValue,packTk)=savePack;
            goto mλL0;
            };
            cursor.c.Rollback();
            mλL4: ;
            cursor.c.Reset(m);
            goto mλL6;
            mλL5: ;
            cursor.c.SyncParent();
            return CreateRepeatStatement(point,repeatTk,theRepeatLoop.Value,packTk,packValue,reqBufLenTk,reqBufLenValue,embeddedStatements,compileCommands
            );
            mλL6: ;
            return null;
        }
    }
}
