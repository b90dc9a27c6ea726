/*
 * Declares a two-member interface: a flag test on one WITH node, and a builder that takes two WITH
 * nodes plus the context and may return no statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

/// <summary>The contract of <see cref="WithUpdateCteTargetRewriter"/>, as its callers use it.</summary>
public interface IWithUpdateCteTargetRewriter
{
    bool WritesCte(SqlWithCte withQuery);
    /// <summary>
    /// The nullable return type means callers must check the result for null before using it.
    /// </summary>
    SqlDataManipulationLanguage? BuildOrFlag( SqlWithCte withQuery, SqlWithCte sourceWithQuery, TSqlToSnowContext ctx);
}
