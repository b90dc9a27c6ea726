/*
 * Adds the final return statement to a generated JavaScript procedure. CheckReturnStatement gets
 * the return element names from the replacer context and, when there are any, emits the procresult
 * helper; its list is then passed to BuildReturnStatement. That method appends a return to the
 * program only when it has elements or dynamic result sets.
 */
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export(typeof(TdOutParameterTransformer))]
public class TdOutParameterTransformer : OutParameterTransformer
{
    public void BuildReturnStatement(Target<JSProgram> target, T12ToJsTransformerContext context, List<string> returnElements)
    {
        var targetBuilder = target?.Builder as JSProgram.Builder;

        // Nothing is added when the target is null, its builder is not a JSProgram.Builder, or
        // there is nothing to return.
        if (targetBuilder is null || !HasToReturn(returnElements, context))
        {
            return;
        }

        JSReturn returnStatement = BuildReturnStatement(returnElements);

        targetBuilder.ElementsBuilder.Add(returnStatement);
    }

    public List<string> CheckReturnStatement(T12ToJsTransformerContext context, T12ToSnowReplacerContext parentContext)
    {
        List<string> returnElements = GetJSReturnElements(parentContext);
        if (returnElements.Count > 0)
        {
            EmitProcresultHelper(context);
        }

        return returnElements;
    }

    private bool HasToReturn(List<string> returnElements, T12ToJsTransformerContext context)
    {
        // A DynamicResults value of -1 means none; 0 or more still needs a return even with an
        // empty element list.
        return returnElements.Any() || context.DynamicResults > -1;
    }
}
