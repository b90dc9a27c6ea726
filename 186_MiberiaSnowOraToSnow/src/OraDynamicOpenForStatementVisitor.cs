/*
 * Applies the shared dynamic statement logic to OPEN ... FOR statements. It supplies only the key
 * "DynamicOpenForStatements".
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraDynamicOpenForStatementVisitor:OraBaseDynamicStatementVisitor<OraPlOpenForStatement>
    {
        protected override string DynamicStatementKey => "DynamicOpenForStatements";
    }
}
