/*
 * Chooses how TSqlEmit builds an identifier from raw text. A leading '[' gives a bracketed
 * identifier, text in which the EolFinder reports a line end gives a multi-line identifier, and
 * anything else gives a plain identifier.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Transact.Sql.Ast
{
    public static class TSqlEmitExt
    {
        public static SqlIdent Ident(this TSqlEmit emit, string identifier)
        {
            if (identifier.StartsWith('['))
                return emit.BracketedIdent(identifier);
            // Only a positive result from Search selects the multi-line form; the out position is
            // discarded.
            if (TSqlLanguageServices.Instance.EolFinder.Search(identifier, out int _) > 0)
                return SqlEmit.Instance.IdentMultipleLines(identifier);
            return SqlEmit.Instance.Ident(identifier);
        }
    }
}
