/*
 * Plugs PgStat nodes into SqlBeginStatReplacer for the RS->Snow pass; its own NewNode returns the
 * same statement instance unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCompoundStatReplacer :
    SqlBeginStatReplacer<PgStat, PgStat>
{
    protected override PgStat NewNode(PgStat node, ToSnowContext ctx) => node;
}
