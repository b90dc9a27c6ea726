using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.AST;

using Coco = Zenletia.Parsers.Coco;
using Matchine = Zenletia.Matchine;
using Tokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser
{
    protected virtual ISqlGrant Grant(in Matchine.Runtime.Collections.Fragment<Coco.Token> s)
    {
        Matchine.Runtime.CursorForFragment<Coco.Token> subject = default;
        int checkpoint = 0;


        // ALTER EXTERNAL PROCEDURE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            Coco.Token third = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._ALTER, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._EXTERNAL, this) is true, ref second) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROCEDURE, this) is true, ref third))
            {
                subject.c.SyncParent();
                return CreateAlterExternalProcedureGrant(first, second, third);
            }
        }

        subject.c.Reset(checkpoint);


        // ALTER FUNCTION
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._ALTER, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._FUNCTION, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateAlterFunctionGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // ALTER PROCEDURE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._ALTER, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROCEDURE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateAlterProcedureGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE AUTHORIZATION
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._AUTHORIZATION, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateAuthorizationGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE EXTERNAL PROCEDURE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            Coco.Token third = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._EXTERNAL, this) is true, ref second) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROCEDURE, this) is true, ref third))
            {
                subject.c.SyncParent();
                return CreateCreateExternalProcedureGrant(first, second, third);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE FUNCTION
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._FUNCTION, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateFunctionGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE PROCEDURE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROCEDURE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateProcedureGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE PROFILE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROFILE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateProfileGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE ROLE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._ROLE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateRoleGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE TABLE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._TABLE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateTableGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE TRIGGER
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._TRIGGER, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateTriggerGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE USER
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._USER, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateUserGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // CREATE VIEW
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._CREATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._VIEW, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateCreateViewGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP AUTHORIZATION
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._AUTHORIZATION, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropAuthorizationGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP FUNCTION
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._FUNCTION, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropFunctionGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP ROLE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._ROLE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropRoleGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP PROCEDURE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROCEDURE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropProcedureGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP PROFILE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROFILE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropProfileGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP TABLE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._TABLE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropTableGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP TRIGGER
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._TRIGGER, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropTriggerGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP USER
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._USER, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropUserGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP VIEW
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._VIEW, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateDropViewGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // EXECUTE FUNCTION
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._EXECUTE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._FUNCTION, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateExecuteFunctionGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // EXECUTE PROCEDURE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._EXECUTE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROCEDURE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateExecuteProcedureGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);


        // GRANT
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._GRANT, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateGrantGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // INSERT
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._INSERT, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateInsertGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // PROCEDURE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._PROCEDURE, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateProcedureGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // REFERENCES
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._REFERENCES, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateReferencesGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // SELECT
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._SELECT, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateSelectGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // TABLE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._TABLE, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateTableGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // TRIGGER
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._TRIGGER, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateTriggerGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // UPDATE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._UPDATE, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateUpdateGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // USER
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._USER, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateUserGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // VIEW
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._VIEW, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateViewGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // DELETE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DELETE, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateDeleteGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // DROP
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._DROP, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateDropGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // EXECUTE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._EXECUTE, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateExecuteGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // INDEX
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._INDEX, this) is true, ref first))
            {
                subject.c.SyncParent();
                return CreateIndexGrant(first);
            }
        }

        subject.c.Reset(checkpoint);


        // TRUNCATE TABLE
        if (s.MλAlloc(ref subject))
        {
            Coco.Token first = default!;
            Coco.Token second = default!;
            checkpoint = subject.c.RootIndex;
            if (subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._TRUNCATE, this) is true, ref first) &&
                subject.c.MoveNext() &&
                AcceptGrantToken(subject.c.Value, subject.c.Value?.MλMatch(Tokens._TABLE, this) is true, ref second))
            {
                subject.c.SyncParent();
                return CreateTruncateTableGrant(first, second);
            }
        }

        subject.c.Reset(checkpoint);

        return null;
    }

    private bool AcceptGrantToken(Coco.Token? value, bool matched, ref Coco.Token token)
    {
        if (!matched)
        {
            this.MλFailed(value);
            return false;
        }

        this.MλMatched(value);
        token = value!;
        return true;
    }
}
