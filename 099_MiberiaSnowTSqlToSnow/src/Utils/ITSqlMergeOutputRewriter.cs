/*
 * Declares two rewrites of a TSqlMergeStatement under a TSqlToSnowContext. Both return the
 * MergeOutStatements type nested in TSqlInsertIntoWithDmlFactorUtilities.
 */
using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Zenletia.Common.Tools;
using Miberia.Common.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlInsertIntoWithDmlFactorUtilities"/>, as its callers use it.</summary>
public interface ITSqlMergeOutputRewriter
{
    TSqlInsertIntoWithDmlFactorUtilities.MergeOutStatements RewriteMergeOutputInto(TSqlMergeStatement mergeStatement, TSqlToSnowContext ctx);
    /// <summary>
    /// Unlike the first rewrite, this one also takes an SqlInsertStatement next to the merge.
    /// </summary>
    TSqlInsertIntoWithDmlFactorUtilities.MergeOutStatements RewriteInsertFromMergeOutput(SqlInsertStatement insert, TSqlMergeStatement mergeStatement, TSqlToSnowContext ctx);
}
