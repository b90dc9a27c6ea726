/*
 * Builds the MANAGED BY SYSTEM node: the MANAGED, BY and SYSTEM tokens become keyword atoms and
 * the parsed system containers are wrapped with Sequence.Create. Unlike the other management
 * forms, it takes no size attributes.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2ManagedBySystem CreateManagedBySystem(Token @managed, Token by, Token system, System.Collections.Generic.IList<Db2SystemContainer> containers)
        {
            return new Db2ManagedBySystem(ToAtom(@managed, Ast.Keyword.MANAGED), ToAtom(by, Keyword.By), ToAtom(system, Keyword.System), Sequence.Create(containers));
        }
    }
}
