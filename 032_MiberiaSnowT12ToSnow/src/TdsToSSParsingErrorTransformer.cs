using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Comments out script compounds that failed to parse: the EWI message and the original
/// text are placed as a block comment above an empty query.
/// </summary>
[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSParsingErrorTransformer : TdBaseParsingErrorTransformer<TdsCompound, T12ScriptsToSnowTransformerContext>
{
    /// <summary>
    /// This runs at the lowest priority, so any more specific handler for the compound takes
    /// precedence over this fallback.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override Compound GetResultCompound(string ewiMessage, string commentedNode)
    {
        var emptyQuery = Sf.EmptyQuery(default);
        // The EWI comes first and then the original text; the empty query gives the comment a
        // statement to attach to.
        return NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(new List<string> { ewiMessage, commentedNode }, emptyQuery, "", false);
    }
}
