using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast;

[CompoundNode("<Expression{SqlExpr}>", NodeName = "Expression")]
public partial class HvExpression :
HvQueryOrExpression
{
}

[CompoundNode("open <CursorName{SqlName}> for <QueryOrExpr>", NodeName = "OpenStatement", PartialClasses = true)]
public partial class HvOpenStatement :
SqlOpenStatement
{
}
