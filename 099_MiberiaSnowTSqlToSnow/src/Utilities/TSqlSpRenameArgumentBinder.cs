using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Resolves which argument of an <c>sp_rename</c> call stands for which parameter: the object name, the
    /// new name and the optional object type. An execute call may pass its parameters by position, by name,
    /// or in a mix of the two, so neither a positional read nor a name lookup alone can tell them apart.
    /// </summary>
    /// <remarks>
    /// The values are spread in place over a three slot list indexed by the procedure's parameter position,
    /// which restores the declaration order. A slot left empty is an optional parameter the caller omitted,
    /// not a gap to close, so the list is cut at the first empty slot.
    /// </remarks>
    public static class TSqlSpRenameArgumentBinder
    {
        /// <summary>The parameters of <c>sp_rename</c>, in declaration order.</summary>
        private static readonly string[] ParameterNames = { "objname", "newname", "objtype" };

        /// <summary>
        /// Binds the given <see cref="TSqlExecuteBody"/> to its <c>sp_rename</c> parameters, returning the
        /// value of each bound argument in declaration order. Returns <see langword="false"/> when the
        /// binding cannot be made unambiguous.
        /// </summary>
        public static bool TryBind(TSqlExecuteBody body, out IReadOnlyList<SqlExpr> values)
        {
            // Cleared up front so every false return hands back an empty list rather than a
            // partial binding.
            values = Array.Empty<SqlExpr>();

            // One slot per parameter; a named argument may fill a later slot before an earlier one
            // is filled.
            var bound = new SqlExpr[ParameterNames.Length];
            var ordinal = 0;

            foreach (var argument in body.Parameters)
            {
                if (argument is not TSqlExecuteProcedureArg arg)
                {
                    // Only a procedure argument carries a value to bind; any other argument is skipped.
                    continue;
                }

                var slot = SlotOf(arg, ordinal);
                // Counts every procedure argument, named or positional, so it ends as the number
                // of values written and is compared with the prefix length below.
                ordinal++;

                // An unknown name, a fourth positional argument, or two arguments landing on the
                // same parameter make the binding ambiguous.
                if (slot < 0 || bound[slot] is not null)
                {
                    return false;
                }

                bound[slot] = arg.Value;
            }

            // Only the leading run of filled slots is kept; for example slots filled as 0 and 2
            // give one name against an ordinal of two.
            var names = new List<SqlExpr>();
            foreach (var value in bound)
            {
                if (value is null)
                {
                    break;
                }

                names.Add(value);
            }

            if (names.Count != ordinal)
            {
                // A gap means an optional argument was omitted while one after it was written, so the
                // survivors no longer fall on the parameter positions they stand for.
                return false;
            }

            values = names;
            return true;
        }

        /// <summary>
        /// The parameter position of a named argument, or the next free position of a positional one.
        /// </summary>
        private static int SlotOf(TSqlExecuteProcedureArg arg, int position)
        {
            var name = arg.GetParameterName();
            if (string.IsNullOrEmpty(name))
            {
                // A positional argument takes the position it was written at; past the third there
                // is no parameter, so -1 marks it unbound.
                return position < ParameterNames.Length ? position : -1;
            }

            // The at sign is optional in the written name and parameter names match without regard
            // to case; FindIndex gives -1 for an unknown name.
            return Array.FindIndex(ParameterNames, parameterName => parameterName.Equals(name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        }
    }
}
