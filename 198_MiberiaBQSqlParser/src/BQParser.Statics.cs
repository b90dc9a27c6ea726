// The static setup of BQParser is not in the first commit: BQParser.cs declares its keyword mapper, its
// statement start and follow sets, the expected-token and recovery setups (with the error codes of
// BQParser.RecoveryErrorCodes.cs) and the texts that start SQL, but nothing assigns them (the PostgreSQL parser has
// the same members filled in PgParser.RecoverTableContents.g.cs, the ANSI parser in SqlParser.StaticConstructor.cs). Written from
// those declarations and the rules that use them, on the sets of the ANSI grammar.
// NamesValidation (the words a table alias may not be, read by AsCorrelationName) holds the ANSI parser's
// ON, TO and END and, as the Hive parser's does, the clause words this dialect otherwise takes as names:
// GROUP (in its identifier set) and LIMIT, so "FROM t GROUP BY 1" and "FROM t LIMIT 3" keep their clauses.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.BQ.Sql.KeywordMapping;
using Zenletia.Common.Tools.Parser;

namespace Miberia.BQ.Sql.Parser
{
    public partial class BQParser
    {
        static BQParser()
        {
            mapper = SqlKeywordMapperBase<BQKeywordMapper>.Instance;

            NamesValidation = new HashSet<int>
            {
                AnsiSql.Parser.Tokens._ON,
                AnsiSql.Parser.Tokens._TO_,
                AnsiSql.Parser.Tokens._END_,
                AnsiSql.Parser.Tokens._GROUP,
                AnsiSql.Parser.Tokens._LIMIT
            };

            // Statements end at a semicolon.
            SemicolonSet = new FollowSet.Builder()
                .Add(AnsiSql.Parser.Tokens._SCOLON);

            // Where a statement can begin: recovery of a statement resumes at one of these.
            StatementStart = new StartSet.Builder()
                .Add(AnsiSql.Parser.Tokens._ALTER)
                .Add(AnsiSql.Parser.Tokens._BEGIN)
                .Add(AnsiSql.Parser.Tokens._CALL)
                .Add(AnsiSql.Parser.Tokens._CASE)
                .Add(AnsiSql.Parser.Tokens._CREATE)
                .Add(AnsiSql.Parser.Tokens._DECLARE)
                .Add(AnsiSql.Parser.Tokens._DELETE)
                .Add(AnsiSql.Parser.Tokens._DROP)
                .Add(AnsiSql.Parser.Tokens._EXECUTE)
                .Add(AnsiSql.Parser.Tokens._FOR)
                .Add(AnsiSql.Parser.Tokens._IF_)
                .Add(AnsiSql.Parser.Tokens._INSERT)
                .Add(AnsiSql.Parser.Tokens._LOOP)
                .Add(AnsiSql.Parser.Tokens._MERGE)
                .Add(AnsiSql.Parser.Tokens._RAISE)
                .Add(AnsiSql.Parser.Tokens._REPEAT)
                .Add(AnsiSql.Parser.Tokens._SELECT)
                .Add(AnsiSql.Parser.Tokens._SET)
                .Add(AnsiSql.Parser.Tokens._TRUNCATE)
                .Add(AnsiSql.Parser.Tokens._UPDATE)
                .Add(AnsiSql.Parser.Tokens._WHILE)
                .Add(AnsiSql.Parser.Tokens._WITH);

            EndExpect = new ExpectedTokenSetup(
                RecoveryErrorCodes._END_EXPECT,
                "End",
                AnsiSql.Parser.Tokens._END_,
                "END",
                ImmutableHashSet<int>.Empty);

            SemicolonExpect = new ExpectedTokenSetup(
                RecoveryErrorCodes._SEMICOLON_EXPECT,
                "Semicolon",
                AnsiSql.Parser.Tokens._SCOLON,
                ";",
                ImmutableHashSet<int>.Empty);

            // The CREATE statements resume at the semicolon that ends them.
            CreateTableRecovery = new RecoverySetup(RecoveryErrorCodes._CREATE_TABLE, "Create Table Statement", default(StartSet), SemicolonSet, StandardNesting, false);
            CreateMaterializedViewRecovery = new RecoverySetup(RecoveryErrorCodes._CREATE_MATERIALIZED_VIEW, "Create Materialized View Statement", default(StartSet), SemicolonSet, StandardNesting, false);
            CreateFunctionRecovery = new RecoverySetup(RecoveryErrorCodes._CREATE_FUNCTION, "Create Function Statement", default(StartSet), SemicolonSet, StandardNesting, false);
            CreateExternalTableRecovery = new RecoverySetup(RecoveryErrorCodes._CREATE_EXTERNAL_TABLE, "Create External Table Statement", default(StartSet), SemicolonSet, StandardNesting, false);

            // An IF statement starts at IF and ends at its END IF, nested IFs included.
            IfStart = new StartSet.Builder()
                .Add(AnsiSql.Parser.Tokens._IF_);
            IfStatRecovery = new RecoverySetup(RecoveryErrorCodes._IF_STATEMENT, "IF Statement", IfStart, EndIfUnNestedFollow, IfStatNesting, true);

            // Texts that start SQL besides the base parser's, in any case: the set the generated
            // dialect parsers share (PgParser.RecoverTableContents.g.cs, VtParser.RecoveryErrorCodes.cs).
            SqlDataStartTokens = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "GET", "GRANT", "HOLD", "INCLUDE", "SAVEPOINT", "SIGNAL", "WHENEVER"
            };
        }
    }
}
