/*
 * Emits a JavaScript identifier access for a T-SQL @-prefixed name expression. Names found in the
 * case-insensitive mappedNames table are replaced by fixed JavaScript text. For the
 * transaction-count name, the SELECT helper is also registered, because its mapped text calls
 * SELECT. Every other name is renamed through the procedure variable provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Common.TargetUtils;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlAtNameExprTransformer : TSqlBaseTransformer<TSqlAtNameExpr, TSqlToJSContext>
{
    /// <summary>
    /// The negative priority orders this transformer relative to other delegates registered for the
    /// same node type.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)(-10);
    private const string TRANCOUNTTOKEN = "@@TRANCOUNT";
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlAtNameExprTransformer([Import(typeof(IProcedureVariableTransformationProvider))] IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override void Transform(TSqlAtNameExpr node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        JSSingleAccess? singleAccess = null;
        // The complemented flag asks for the name in every format except its token kind; the
        // result is the text that is looked up in mappedNames.
        var variableName = node.GetName(~NameFormat.TokenKind);
        if(mappedNames.ContainsKey(variableName))
        {
            // Equals here is case-insensitive like the dictionary lookup, so any casing of
            // the transaction-count name registers the SELECT helper it maps to.
            if(variableName.Equals(TRANCOUNTTOKEN, StringComparison.OrdinalIgnoreCase))
            {
                ctx.HelpersManager.AddHelperAdderMethod<TSqlToJSContext>("SELECT", TSqlExecHelperGenerator.Instance.EmitSelectHelper);
            }

            // For example, "@@rowcount" matches the "@@ROWCOUNT" key despite its casing and yields
            // the identifier ROW_COUNT.
            var jsident = Js.Ident(mappedNames[variableName]);
            singleAccess = Js.SingleAccess(jsident);
        }
        else
        {
            // Ordinary variables and parameters take the same renaming that the assignment
            // replacer uses, so reads and writes refer to one identifier.
            singleAccess = Js.SingleAccess(Js.Ident(ProcedureVariableTransformationProvider.TransformName(node, ctx)));
        }
        target.Add(singleAccess);
    }

    /// <summary>
    /// The mapped values are emitted verbatim as identifier text, so they must already be valid
    /// JavaScript expressions.
    /// </summary>
    private static Dictionary<string, string> mappedNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        {"@@ROWCOUNT", "ROW_COUNT"},
        {TRANCOUNTTOKEN, "SELECT(`CURRENT_TRANSACTION()`)"}
    };
}
