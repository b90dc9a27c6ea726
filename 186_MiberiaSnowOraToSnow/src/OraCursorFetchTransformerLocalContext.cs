/*
 * Groups the JavaScript AST builders for an argument sequence, an array literal, a call and an
 * expression statement, plus a builder slot, as one value passed between steps of a fetch
 * transformation; copies of the struct share the builder objects they reference.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Snow.OraToSnow;

public struct OraCursorFetchTransformerLocalContext
{
    public Zenletia.Common.AST.SequenceBuilder<Zenletia.JavaScript.AST.JSExpr> ArgumentsBuilder { get; set; }
    public Zenletia.JavaScript.AST.JSArrayLiteral.Builder ArrayBuilder { get; set; }
    public Zenletia.JavaScript.AST.JSCall.Builder CallBuilder { get; set; }
    public Zenletia.JavaScript.AST.JSExpressionStat.Builder StatBuilder { get; set; }
    public Zenletia.Common.AST.IBuilderSlot Target { get; set; }
}
