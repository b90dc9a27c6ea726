/*
 * Pre-processes SET ANSI_PADDING statements. The shared simple-SET base does the work, and this
 * class only supplies "ANSI_PADDING" as its Option.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Pre-conversion comment for <c>SET ANSI_PADDING</c> statements.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSetAnsiPaddingPreprocess : TSqlSimpleSetStatementPreprocess
{
    protected override string Option => "ANSI_PADDING";
}
