/*
 * Adds the "RefCursor" flag for variable declarations whose declared type name resolves to a REF
 * CURSOR type symbol.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraRefCursorVariableVisitor : BaseAssessmentVisitor<OraPlVariableDeclaration, PreConversionAssessmentContext>
    {
        protected override void VisitLogic(OraPlVariableDeclaration node, PreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("RefCursor");
        }

        protected override bool IsApplicable(OraPlVariableDeclaration node, PreConversionAssessmentContext ctx)
        {
            // A name comes only from an attribute reference whose data type is a user-defined
            // type; every other data type shape gives an empty string.
            var variableType = node.DataType.Value is OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType s }
                ? s.TypeName.GetName(NameFormat.Normal)
                : string.Empty;

            // No user-defined type name, so no symbol lookup is made.
            if (variableType == string.Empty) return false;

            // Asks OraTypeSolver whether the name, looked up through the context's symbol
            // resolver, is of IOraRefCursorTypeSymbol type. The out value is discarded because
            // only the yes or no is used.
            return OraTypeSolver.Instance.IsType(variableType, key => ctx.SymbolResolver.GetSymbol(key), out _,
                typeof(IOraRefCursorTypeSymbol));
        }
    }
}
