/*
 * Supplies the pretty-printer template reader for Netezza scripts, extending the Pg script reader
 * with a table from template group names to the node constants each name covers.
 */
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;

namespace Miberia.Netezza.Script.Ast;

[ExcludeFromCodeCoverage]
public class NzsTemplateReader : Miberia.Pg.Script.Ast.PgsTemplateReader
{
    protected override Dictionary<string, int[]> Setup()
    {
        Dictionary<string, int[]> factories = new Dictionary<string, int[]>();
        // Atom lists all six atom kinds, while Compound and Stat both cover just the two statement
        // kinds.
        factories.Add("Punctuator", [NzsConstants.Comma]);
        factories.Add("Atom", [NzsConstants.Punctuator, NzsConstants.Comma, NzsConstants.Ident, NzsConstants.Keyword, NzsConstants.Literal, NzsConstants.Operator]);
        factories.Add("Compound", [NzsConstants.EmptyStat, NzsConstants.StatWithTermination]);
        factories.Add("Stat", [NzsConstants.EmptyStat, NzsConstants.StatWithTermination]);
        return factories;
    }
}
