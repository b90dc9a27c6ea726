using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;


namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects statements where a REF CURSOR is being declared as a Variable
  /// </summary>
#if USE_EXT_COMP 
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraRefCursorVariableCollector : OraBaseAssessmentCollector<OraPlVariableDeclaration>
  {
    protected override string Key => "RefCursor";

    protected override bool IsApplicable(OraPlVariableDeclaration node, OraPreConversionAssessmentContext ctx)
    {
      var dataTypeName = (node.DataType.Value as OraPlDataTypeAttributeRef)?.DataType is SqlUserDefinedType sqlUserDefinedType
          ? sqlUserDefinedType.TypeName.GetName()
          : string.Empty;
      return dataTypeName != string.Empty
             && OraTypeSolver.Instance.IsType(dataTypeName, key => ctx.SymbolResolver.GetSymbol(key), out _, typeof(IOraRefCursorTypeSymbol));
    }
  }
}
