/*
 * Turns a T-SQL @-name into a JavaScript identifier access, using the name that the shared
 * procedure variable provider transforms it to.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Common.TargetUtils;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlAtNameTransformer : TSqlBaseTransformer<TSqlAtName, TSqlToJSContext>
{
    /// <summary>
    /// This uses the same negative priority as the @-name expression transformer.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)(-10);

    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlAtNameTransformer([Import(typeof(IProcedureVariableTransformationProvider))] IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override void Transform(TSqlAtName node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // No special names are mapped here, unlike the @-name expression transformer, so
        // @@ROWCOUNT is only renamed.
        var singleAccess = Js.SingleAccess(Js.Ident(ProcedureVariableTransformationProvider.TransformName(node, ctx)));
        target.Add(singleAccess);
    }
}
