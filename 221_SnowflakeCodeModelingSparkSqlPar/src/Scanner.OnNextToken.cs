/*
 * After each token, when bit 29 of ScanState is set, a double-left-brace token starts a query
 * parameter and an identifier followed by '.' pushes InIdentifier, while an existing InIdentifier
 * state is popped.
 */
namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    /// <summary>
    /// Scan/lex source for Spark SQL-specific Tokens.
    /// </summary>
    public partial class Scanner : Miberia.AnsiSql.Parser.Scanner
    {
        private void OnNextToken()
        {
            int c = ScanState;
            if ((c & (1 << 29)) != 0) {
              if(t.kind == Tokens._DOUBLELBRACES) {
              StartLiteralQueryParam(InQueryParameter);
              }
              if(t.kind == Tokens._SPARKIDENT || t.kind == Miberia.AnsiSql.Parser.Tokens._IDENT)
              {
                  if(ch == '.')
                  {
                    PushState(InIdentifier);
                  }
              }
            }
            // Tests c, read before any push, so a state pushed above survives until the next
            // token.
            if((c & InIdentifier) != 0)
            {
                PopState();
            }
        }
    }
}
