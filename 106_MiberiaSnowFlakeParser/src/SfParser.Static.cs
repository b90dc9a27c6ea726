// Added: the static constructor of SfParser, which the first commit does not hold. SfParser declares its
// own copies of the sync points and tables of SqlParser (those are private there) - idents,
// NamesValidation, mapper, StatementStart, CompoundStatFollow, ExceptionHandlerFollow, EndExpect,
// SemicolonExpect, DollarDollarExpect, QueryRecovery, IfStart, IfStatRecovery - and the rules read them,
// but nothing assigns them. They are built here the way SqlParser's static constructor builds its own,
// with the dialect's error codes (RecoveryErrorCodes: _QUERY, _END_EXPECT, _SEMICOLON_EXPECT,
// _DOLLARDOLLAR_EXPECT, _IF_STATEMENT).
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser
    {
        static SfParser()
        {
            // Plain identifiers; IsIdent also accepts the reserved function names and, through the
            // base, the non-reserved keywords.
            idents = new HashSet<int> { Tokens._IDENT };
            // The kinds a correlation name may not be (as SqlParser's NamesValidation).
            NamesValidation = new HashSet<int> { Tokens._ON, Tokens._TO_, Tokens._END_ };
            mapper = SfKeywordMapper.Instance;

            // The tokens a statement starts with: those of SqlParser's statements and those of the
            // procedural statements of Snowflake Scripting (LanguageStatement's alternatives).
            StartSet.Builder start = default(StartSet.Builder);
            start.Add(Tokens._ALLOCATE);
            start.Add(Tokens._ALTER);
            start.Add(Tokens._BEGIN);
            start.Add(Tokens._CALL);
            start.Add(Tokens._CASE);
            start.Add(Tokens._CLOSE);
            start.Add(Tokens._COLLECT);
            start.Add(Tokens._CREATE);
            start.Add(Tokens._DEALLOCATE);
            start.Add(Tokens._DECLARE);
            start.Add(Tokens._DELETE);
            start.Add(Tokens._DROP);
            start.Add(Tokens._EXEC);
            start.Add(Tokens._EXECUTE);
            start.Add(Tokens._FETCH);
            start.Add(Tokens._FOR);
            start.Add(Tokens._IDENT);
            start.Add(Tokens._IF_);
            start.Add(Tokens._INSERT);
            start.Add(Tokens._LOOP);
            start.Add(Tokens._MERGE);
            start.Add(Tokens._OPEN);
            start.Add(Tokens._POSITION);
            start.Add(Tokens._PREPARE);
            start.Add(Tokens._ROLLBACK);
            start.Add(Tokens._SELECT);
            start.Add(Tokens._LPAR);
            start.Add(Tokens._WITH);
            start.Add(Tokens._SET);
            start.Add(Tokens._UPDATE);
            start.Add(Tokens._WHILE);
            start.Add(Tokens._LET);
            start.Add(Tokens._RETURN);
            start.Add(Tokens._RAISE);
            start.Add(Tokens._NULL);
            start.Add(Tokens._REPEAT);
            start.Add(Tokens._BREAK);
            start.Add(Tokens._CONTINUE);
            start.Add(Tokens._EXIT);
            StatementStart = (StartSet)start;

            // A statement of a block ends at its semicolon, at the block's END or at its EXCEPTION
            // section.
            FollowSet.Builder follow = default(FollowSet.Builder);
            follow.Add(Tokens._SCOLON);
            follow.Add(Tokens._END_);
            follow.Add(Tokens._EXCEPTION);
            CompoundStatFollow = (FollowSet)follow;

            // A statement of an exception handler ends at its semicolon, at the next handler (WHEN)
            // or at the block's END.
            follow = default(FollowSet.Builder);
            follow.Add(Tokens._SCOLON);
            follow.Add(Tokens._WHEN);
            follow.Add(Tokens._END_);
            ExceptionHandlerFollow = (FollowSet)follow;

            EndExpect = new ExpectedTokenSetup(RecoveryErrorCodes._END_EXPECT, "END", Tokens._END_, "END", ImmutableHashSet<int>.Empty);
            SemicolonExpect = new ExpectedTokenSetup(RecoveryErrorCodes._SEMICOLON_EXPECT, ";", Tokens._SCOLON, ";", ImmutableHashSet<int>.Empty);
            DollarDollarExpect = new ExpectedTokenSetup(RecoveryErrorCodes._DOLLARDOLLAR_EXPECT, "$$", Tokens._DOLLARDOLLAR, "$$", ImmutableHashSet<int>.Empty);

            QueryRecovery = new RecoverySetup(RecoveryErrorCodes._QUERY, "QUERY", default(StartSet), default(FollowSet), StandardNesting, false);

            // A broken IF statement is skipped from its IF up to the semicolon after its END IF
            // (IfStatNesting pairs IF with END IF, so nested IF statements are skipped whole).
            start = default(StartSet.Builder);
            start.Add(Tokens._IF_);
            IfStart = (StartSet)start;
            IfStatRecovery = new RecoverySetup(RecoveryErrorCodes._IF_STATEMENT, "IF STATEMENT", IfStart, SemicolonFollow, IfStatNesting, false);
        }
    }
}
