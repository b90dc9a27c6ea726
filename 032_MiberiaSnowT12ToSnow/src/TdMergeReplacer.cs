/*
 * Registers a top-level replacer for the T12-to-SqlSnow export that maps a T12 MERGE statement to
 * a standard SQL MERGE statement. It overrides nothing, so all of its behaviour comes from
 * TopLevelUnitReplaceAstDelegate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdMergeReplacer
    : TopLevelUnitReplaceAstDelegate<TdMergeStatement, SqlMergeStatement, T12ToSnowReplacerContext>
{
}
