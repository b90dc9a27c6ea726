/*
 * Collects variables written by SSIS Row Count components. For a component whose class ID is
 * exactly "Microsoft.RowCount", the text of its "VariableName" property is added to the context's
 * modified-variable set, which DtsxExecutablePreprocess later attaches to the enclosing
 * executable.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Ssis;

using Context;
using Delegates;
using Dtsx.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

[Export("SsisPreprocess", typeof(IExtensibleAstDelegate))]
public class DtsxComponentPreprocess : EtlPreprocessDelegate<DtsxComponent, SsisPreprocessContext>
{
    protected override void Visit(DtsxComponent node, SsisPreprocessContext ctx)
    {
        CollectModifiedVariables(node, ctx);
    }

    private void CollectModifiedVariables(DtsxComponent node, SsisPreprocessContext ctx)
    {
        if (node.ComponentClassID.Value.AsString() is "Microsoft.RowCount")
        {
            ProcessRowCount(node, ctx);
        }
    }

    private void ProcessRowCount(DtsxComponent node, SsisPreprocessContext ctx)
    {
        // Only the first property with that name is used; if there is none, nothing is recorded.
        var variableNameProp = node.Properties.FirstOrDefault(prop => prop.Name.AsString() is "VariableName");
        if (variableNameProp is not null)
        {
            var variableName = variableNameProp.TextContents.Value.AsString();
            ctx.AddModifiedVariable(variableName);
        }
    }
}
