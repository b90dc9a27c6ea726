/*
 * Expands an OR-sequence of exception names into several case labels, one for each entry of
 * postfixResult. This lets several names share one switch section body.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Delegates;
using static Miberia.Snow.Common.JSDefaults;

namespace Miberia.Snow.OraToSnow.Procedure.ExceptionHandler;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraExceptionOrSequenceTransformer : OraBaseTransformAstDelegate<SqlExceptionOrSequence, OraToJsContext>
{
    /// <summary>
    /// The fallback is a single case on the shared DefaultCondition.
    /// </summary>
    protected override ICompound DefaultValue => Js.Case(DefaultCondition);

    protected override bool Transform(SqlExceptionOrSequence node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound[] result)
    {
        List<ICompound> results = [];

        // Each entry is cast to a simple literal, as OraExceptionNameTransformer produces for
        // names under this node. Any other kind of entry throws an InvalidCastException.
        for (int i = 0; i < postfixResult.Count; i++)
            results.Add(Js.Case((JSSimpleLiteralExpr) postfixResult[i]));

        result = results.ToArray();
        return true;
    }
}
