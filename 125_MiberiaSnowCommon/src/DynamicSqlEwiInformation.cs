/*
 * Gathers diagnostic issues raised while converting one piece of dynamic SQL and later writes them
 * onto the generated JavaScript. They go either as comment text above a template-literal builder
 * or as decorations on a finished template literal.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

public class DynamicSqlEwiInformation : IDynamicSqlEwiInformation
{
    private readonly Dictionary<IssueName, string[]> ewis;
    private readonly ICompound node;
    private readonly IEwiProcessorContext ctx;
    private readonly IEwiProcessor ewiProcessor;

    public DynamicSqlEwiInformation(IAst node, IEwiProcessorContext ctx, IEwiProcessor ewiProcessor)
    {
        // This becomes null when the node is not an ICompound, and then both TranscribeEwis
        // overloads do nothing.
        this.node = node as ICompound;
        this.ctx = ctx;
        this.ewiProcessor = ewiProcessor;
        this.ewis = new Dictionary<IssueName, string[]>();
    }

    public void Add(IssueName issue, string[] args)
    {
        // A repeated issue keeps the arguments from its first Add, and later ones are dropped.
        ewis.TryAdd(issue, args);
    }

    public void TranscribeEwis(JSTemplateLiteral.Builder builder)
    {
        if (!ewis.Any() || node == null || builder == null)
        {
            return;
        }

        var ewisStr = new StringBuilder();
        // Each issue's processed text is appended back to back and inserted as one comment block.
        foreach (var ewi in ewis)
        {
            ewisStr.Append(ewiProcessor.ProcessEWI(node, ctx, ewi.Key, true, ewi.Value));
        }

        CommentUtils.AddCommentsAboveWithSpace(builder, JSLanguageServices.Instance, ewisStr.ToString());
    }

    public JSTemplateLiteral TranscribeEwis(JSTemplateLiteral templateLiteral)
    {
        if (!ewis.Any() || node == null || templateLiteral == null) return templateLiteral;

        foreach (var ewi in ewis)
        {
            ewiProcessor?.AddEwiDecoration(templateLiteral, node, ctx, ewi.Key, default, ewi.Value);
        }

        return templateLiteral;
    }
}
