// The rules of Oracle's alternative-quoting literals (q'[...]', scanned as one QSTRING token) and of the
// U'...' unicode literals (one USTRING token) are not in the first commit; OracleLiteralExpr (OraParser.DirectoryLocationAndValueExpressionPrimary.cs)
// tries them and CreateQstirngLiteralExpr / CreateUStringLiteralExpr (OraParser.CreateTypeGrantsToPlCollectionType.cs) build their nodes.
// Written in the shape of the other one-token rules (ArrayStepPointer).
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    /// <summary>A q-quoted literal: one QSTRING token. Returns null when the next token is not one.</summary>
    protected virtual OraQStringLiteralExpr QStringLiteralExpr(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int pos0 = 0;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            if (c.c.MoveNext()) {
                if (c.c.Value?.MλMatch(Tokens._QSTRING, this, default(RObjectType)) != true) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    Token t0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateQstirngLiteralExpr(t0);
                }
            }
        }
        c.c.Reset(pos0);
        return null;
    }

    /// <summary>A U'...' literal: one USTRING token. Returns null when the next token is not one.</summary>
    protected virtual OraUStringLiteralExpr UStringLiteralExpr(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int pos0 = 0;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            if (c.c.MoveNext()) {
                if (c.c.Value?.MλMatch(Tokens._USTRING, this, default(RObjectType)) != true) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    Token t0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateUStringLiteralExpr(t0);
                }
            }
        }
        c.c.Reset(pos0);
        return null;
    }
}
