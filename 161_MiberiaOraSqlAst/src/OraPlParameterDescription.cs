/*
 * Reports which parameter mode the node's optional IN and OUT keywords express, as required by
 * ISqlParameterMode.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using ParameterModeKind = Miberia.AnsiSql.AST.ParameterModeKind;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraPlParameterDescription : ISqlParameterMode
    {
        /// <summary>
        /// Both keywords give InOut, either alone gives its own mode, and neither gives
        /// DefaultMode.
        /// </summary>
        public ParameterModeKind Mode => Out.HasValue ? In.HasValue ? ParameterModeKind.InOut : ParameterModeKind.Out : In.HasValue ? ParameterModeKind.In : ParameterModeKind.DefaultMode;
    }
}
