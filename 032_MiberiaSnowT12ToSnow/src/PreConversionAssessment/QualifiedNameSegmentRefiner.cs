/*
 * Rebuilds a DbObject site from the dotted name that contains it. The new site records the
 * variable's segment index, the total segment count and the dotted name's full text. Sites of any
 * other position, and sites with no dotted-name parent, pass through unchanged.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment;

[Export(typeof(IQualifiedNameSegmentRefiner))]
public sealed class QualifiedNameSegmentRefiner : IQualifiedNameSegmentRefiner
{
    public ShellVariableSite Refine(ShellVariableSite raw, ArrayList<Compound>.Array parents)
    {
        // Reconstruct the full dotted name from the nearest dotted-name ancestor and
        // position <raw>.Name inside it; if the name cannot be found, index 0 is used.
        if (raw is null || raw.Position != ShellVariableSitePosition.DbObject)
        {
            // A null raw is returned as null, and non-DbObject sites are returned unchanged.
            return raw!;
        }

        SqlDotName? dotName = null;

        // Parents are scanned in the order given. Once a SqlDotName is found, each directly
        // following SqlDotName replaces it, and the first other compound after that run ends the
        // scan.
        foreach (Compound compound in parents)
        {
            if (compound is SqlDotName newestDot)
            {
                dotName = newestDot;
                continue;
            }

            if (dotName is not null)
            {
                break;
            }
        }

        if (dotName is null)
        {
            return raw;
        }

        List<string> dotNameSegments = dotName.Names.ToList();
        // IndexOf compares ordinally. With segments ["db","${S}","t"] and name "${S}", the index
        // is 1 and the count is 3; a name not among the segments falls back to 0.
        int foundIndex = dotNameSegments.IndexOf(raw.Name);
        int segmentIndex = foundIndex >= 0 ? foundIndex : 0;
        string qualifiedFullText = dotName.GetName();

        return new ShellVariableSite(
            raw.Name,
            ShellVariableSitePosition.DbObject,
            segmentIndex,
            dotNameSegments.Count,
            qualifiedFullText);
    }
}
