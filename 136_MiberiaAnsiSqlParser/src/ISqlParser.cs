/*
 * Declares what a SQL statement parser must expose, and a hook that builds error message text from
 * an error code, expression kind, position and start token.
 */
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public interface ISqlParser
    {
        string SqlPrefix { get; }
        bool IsSqlStart(Token token);
        void Reset();

        ISqlTopLevelStatement ParseStat(Buffer buffer, CancellationToken token,Func<int, bool> finishingFunction );
    }


    public interface ISqlParsingErrorMessageCustomizer
    {
        string GetErrorMessage(int code, string exprKind, int line, int col,  Token start);
    }
}
