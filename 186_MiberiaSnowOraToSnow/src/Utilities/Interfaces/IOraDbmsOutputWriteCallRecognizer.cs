/*
 * Declares checks on procedure calls and single names. The generic methods require a context that
 * is both a symbol resolver and an Oracle scope source, IsOutputWriteCall accepts a nullable
 * resolver, and IsCommentedOutInSsUdf takes the conversion context.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Utilities.Interfaces
{
    public interface IOraDbmsOutputWriteCallRecognizer
    {
        bool IsOutputWriteCall(OraPlProcedureCall call, ISymbolResolverContext? ctx);
        bool ReadsOnlyValueNames<TContext>(OraPlProcedureCall call, TContext ctx)
            where TContext : ISymbolResolverContext, IOraScopeInformationContext;
        bool IsValueName<TContext>(SqlSingleNameExpr name, TContext ctx)
            where TContext : ISymbolResolverContext, IOraScopeInformationContext;
        bool IsCommentedOutInSsUdf(OraPlProcedureCall originalCall, OraToSnowContext ctx);
    }
}
