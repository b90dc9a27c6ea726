// The rules of the one-keyword trigger events are not in the first commit: TriggerEvent (OraParser.TriggerEventsAndTimingPoints.cs)
// tries DdlTriggerEvent and DatabaseTriggerEvent, CreateDdlTriggerEvent / CreateDatabaseTriggerEvent
// (OraParser.Project.ConcreteParser.cs) build their nodes, and the keyword mapper's DdlEvents and
// DatabaseEvents entries (OraKeywordMapper.cs) name the tokens each event is written with.
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    /// <summary>The tokens of the DDL events (the DdlEvents entries of the keyword mapper).</summary>
    private static readonly int[] DdlTriggerEventTokens =
    {
        Tokens._ALTER, Tokens._ANALYZE, Tokens._AUDIT, Tokens._COMMENT, Tokens._CREATE, Tokens._DROP,
        Tokens._GRANT, Tokens._NOAUDIT, Tokens._RENAME, Tokens._REVOKE, Tokens._TRUNCATE, Tokens._DDL,
    };

    /// <summary>The tokens of the database events (the DatabaseEvents entries of the keyword mapper).</summary>
    private static readonly int[] DatabaseTriggerEventTokens =
    {
        Tokens._STARTUP, Tokens._SHUTDOWN, Tokens._DB_ROLE_CHANGE, Tokens._SERVERERROR, Tokens._LOGON,
        Tokens._LOGOFF, Tokens._SUSPEND, Tokens._CLONE, Tokens._UNPLUG,
    };

    /// <summary>A DDL event (ALTER, CREATE, ..., DDL): one of its keywords. Null when the next token is none of them.</summary>
    protected virtual OraDdlTriggerEvent DdlTriggerEvent(in Fragment<Token> s)
    {
        Token t0 = OneOf(in s, DdlTriggerEventTokens);
        return t0 is null ? null : CreateDdlTriggerEvent(t0);
    }

    /// <summary>A database event (STARTUP, LOGON, ...): one of its keywords. Null when the next token is none of them.</summary>
    protected virtual OraDatabaseTriggerEvent DatabaseTriggerEvent(in Fragment<Token> s)
    {
        Token t0 = OneOf(in s, DatabaseTriggerEventTokens);
        return t0 is null ? null : CreateDatabaseTriggerEvent(t0);
    }

    /// <summary>Takes the next token when it is of one of <paramref name="kinds"/>; else null, with the fragment untouched.</summary>
    private Token OneOf(in Fragment<Token> s, int[] kinds)
    {
        CursorForFragment<Token> c = default;
        int pos0 = 0;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            if (c.c.MoveNext()) {
                foreach (int kind in kinds) {
                    if (c.c.Value?.MλMatch(kind, this, default(RObjectType)) == true) {
                        MλMatched(c.c.Value);
                        Token t0 = c.c.Value;
                        c.c.SyncParent();
                        return t0;
                    }
                }
                MλFailed(c.c.Value);
            }
        }
        c.c.Reset(pos0);
        return null;
    }
}
