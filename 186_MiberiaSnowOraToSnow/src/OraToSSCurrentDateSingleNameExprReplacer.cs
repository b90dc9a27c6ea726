/*
 * Rewrites a bare CURRENT_DATE name into a function call during Oracle-to-Snowflake conversion. It
 * emits CURRENT_TIMESTAMP unless the injected conversion service sets DisableDateAsTimestamp, in
 * which case CURRENT_DATE is kept.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSCurrentDateSingleNameExprReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, ToSnowContext>
{
    private readonly OraConversionService ConversionFlagsService;

    [ImportingConstructor]
    public OraToSSCurrentDateSingleNameExprReplacer([Import(AllowDefault = true)] OraConversionService conversionFlagsService)
    {
        this.ConversionFlagsService = conversionFlagsService;
    }
    
    public override PriorityLevel SCPriority => PriorityLevel.High;
    
    /// <summary>
    /// The name is matched case-insensitively, so current_date also qualifies. It is then skipped
    /// when the symbol resolver maps it to a parameter, local variable or Oracle constant, which
    /// leaves user identifiers with that name untouched.
    /// </summary>
    protected override bool IsApplicable(SqlSingleNameExpr node, ToSnowContext context) =>
        !node.Name.Text.Equals("CURRENT_DATE", StringComparison.OrdinalIgnoreCase) ? false :
        context.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(node.GetName())) is
        not (IParameterSymbol or ILocalVariableSymbol or IOraConstantSymbol);

    /// <summary>
    /// The service is imported with AllowDefault, so it may be null; a null service compares
    /// unequal to true and yields CURRENT_TIMESTAMP.
    /// </summary>
    protected override SqlExpr NewNode(SqlSingleNameExpr node, ToSnowContext ctx) =>
        ConversionFlagsService?.DisableDateAsTimestamp == true ?
        Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent) "CURRENT_DATE")) :
        Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent) "CURRENT_TIMESTAMP"));
}
