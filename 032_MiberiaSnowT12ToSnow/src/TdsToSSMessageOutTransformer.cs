/*
 * Comments out a BTEQ MESSAGEOUT setting and attaches an EWI whenever the block marker judges it
 * removable. The commenting-out itself comes from the inherited base class; this type supplies
 * only the argument text and the applicability test.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSMessageOutTransformer : TdBaseCommentOutEwiTransformer<TdsMessageOut>
{
    /// <summary>
    /// The only argument passed with the EWI; it explains why the setting is dropped.
    /// </summary>
    protected override string[] EwiArguments => [
        "MESSAGEOUT IS A BTEQ-ONLY OUTPUT REDIRECTION SETTING."
    ];

    /// <summary>
    /// The context's script-support flag is not checked here; the marker alone decides.
    /// </summary>
    protected override bool IsApplicable(TdsMessageOut delegator, T12ScriptsToSnowTransformerContext context)
        => BteqMessageOutBlockMarker.IsRemovable(delegator, context);
}
