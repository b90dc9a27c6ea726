/*
 * A Redshift pre-conversion assessment context that adds nothing of its own. Its constructor
 * passes the source builder, symbol resolver and optional exception handler straight to the base.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

public class RsPreConversionAssessmentContext : PreConversionAssessmentContext
{
    public RsPreConversionAssessmentContext(
        AstSourceBuilder sourceBuilder,
        IAnsiSymbolResolver symbolResolver,
        ExceptionHandler? exceptionHandler = null)
        : base(sourceBuilder, symbolResolver, exceptionHandler)
    {
    }
}
