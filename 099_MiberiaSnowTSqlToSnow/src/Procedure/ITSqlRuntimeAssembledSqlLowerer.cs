/*
 * Exposes one try-pattern build of the value assigned by a T-SQL SET of a local variable, given
 * the conversion context.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>The contract of <see cref="TSqlRuntimeAssembledSqlLowerer"/>, as its callers use it.</summary>
public interface ITSqlRuntimeAssembledSqlLowerer
{
    /// <summary>
    /// NotNullWhen(true) lets the compiler treat value as non-null after a true return; after false
    /// it may be null and must not be used.
    /// </summary>
    bool TryBuildAssignedValue(TSqlSetLocalVariableStatement node, TSqlToSnowContext context, [NotNullWhen(true)] out SqlExpr? value);
}
