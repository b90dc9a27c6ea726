/*
 * Bundles, as one value type, a builder for a sequence of JavaScript statements and a builder for
 * a JavaScript try statement, so both can be passed together through one procedure body
 * transformation.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using static Miberia.Snow.Common.Decorations;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow;

public struct OraProcedureBodyLocalContext
{
    public Zenletia.Common.AST.SequenceBuilder<JSStat> OriginalCodeBuilder { get; set; }
    public Zenletia.JavaScript.AST.JSTry.Builder TryBuilder { get; set; }
}
