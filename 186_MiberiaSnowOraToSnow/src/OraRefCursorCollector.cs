namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif
  using System;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  using Miberia.Common.SymbolTable.Interfaces;
  using Miberia.Ora.Sql.Ast;
  using Miberia.Ora.SymbolTable;
  using Miberia.Snow.Assessment;
  using Miberia.Snow.Common;
  using Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;

#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraRefCursorCollector : BaseCriticalStatementForReviewingCollector<OraPlVariableDeclaration>
  {
#if USE_EXT_COMP
    [ImportingConstructor]
    public OraRefCursorCollector(
          [Import(typeof(ICriticalStatementsForReviewingCalculator))] ICriticalStatementsForReviewingCalculator calculator)
    : base(calculator)
    { }
#endif

    protected override string CriticalStatementToCollect(PreConversionAssessmentContext context)
    {
      return context.IsFunction ? "Cursors In Functions"
                                  : "Cursors In Procedures" ;
    }

    protected override bool IsApplicable(OraPlVariableDeclaration node, PreConversionAssessmentContext ctx)
    {
      var refCursor = node.DataType.Value
                        is OraPlDataTypeAttributeRef;
      var dataTypeName = node.DataType.Value.GetTypeName();
      return (refCursor && dataTypeName.Equals("SYS_REFCURSOR", StringComparison.OrdinalIgnoreCase))
             || dataTypeName.Equals("SYS_REFCURSOR", StringComparison.OrdinalIgnoreCase)
             || OraTypeSolver.Instance.IsType(dataTypeName, key => ctx.SymbolResolver.GetSymbol(key), out _, typeof(IOraRefCursorTypeSymbol));
    }
  }
}
