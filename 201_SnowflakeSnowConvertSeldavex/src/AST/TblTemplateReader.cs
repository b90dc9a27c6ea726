/*
 * Maps the pretty-printer template categories to node types: "Atom" covers Ident, and "Compound"
 * covers Document.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Seldavex.AST;

[ExcludeFromCodeCoverage]
public class TblTemplateReader : TemplateReader
{
    /// <summary>
    /// Each key maps to an array, so one category could list several node types.
    /// </summary>
    protected override Dictionary<string, int[]> Setup()
    {
    var s = new Dictionary<string, int[]>();
        {
            s.Add("Atom", new int[] { TblConstants.Ident });
            s.Add("Compound", new int[] { TblConstants.Document });
        }
        return s;
    }
}
