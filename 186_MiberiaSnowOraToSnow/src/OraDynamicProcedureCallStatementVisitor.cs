/*
 * Applies the shared dynamic statement logic to procedure calls. It supplies only the key
 * "DynamicProcedureCallStatements".
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraDynamicProcedureCallStatementVisitor:OraBaseDynamicStatementVisitor<OraPlProcedureCall>
    {
        protected override string DynamicStatementKey => "DynamicProcedureCallStatements";
    }
}
