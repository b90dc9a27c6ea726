/*
 * Carries per-node state for an execute transformation: two flags and the dynamic SQL transformer
 * in use. The struct has no constructor, so a fresh instance starts with both flags false and the
 * transformer null.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.CommonUtils;
using Miberia.Ora.SymbolTable;
using System.Collections.Immutable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Ora.Sql;
using Zenletia.JavaScript.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Ora.Parser;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

public struct OraExecuteTransformerLocalContext
{
    public bool ShouldBeCommented { get; set; }

    public bool StmtParsed { get; set; }

    public OraDynamicSqlTransformer DynamicSqlTransformer { get; set; }
}
