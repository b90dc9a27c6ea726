/*
 * Builds the Hv node for the unsupported-options case. The given options are wrapped, with no
 * comments, in an Hv table-properties node, and that node gets an issue decoration whose text
 * lists the option names.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.HvToSnow.ExternalTable;

/// <summary>
/// This class is used to replace the Table properties in the create table statement.
/// Example
/// tblproperties ("orc.compress=SNAPPY");
/// Converts to:
/// Comment, Post decoration
/// </summary>

[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvOptionsReplacer : SqlOptionsReplacer
{
    private static readonly HvEmit Hv = HvEmit.Instance;

    protected override HvTableProperties GetUnsupportedOptions(IssueName issue, ArrayList<ISqlDdlOption> options,
        IEnumerable<string> optionNames, IReplacerEwiProcessorContext ctx)
    {
        var result = Hv.TableProperties(options, Comments.Empty());
        // Example: names orc.compress and transactional give "ORC.COMPRESS, TRANSACTIONAL", in the
        // order optionNames yields them.
        var comment = string.Join(", ", optionNames).ToUpper();
        // The issue kind comes from the caller, so this method only supplies the node and the
        // argument text.
        EwiProcessor.AddEwiDecoration(result, ctx, issue, default(CommentPos), comment);
        return result;
    }
}
