/*
 * Recognizes a parsed dynamic SQL body that is exactly one PL/SQL block holding a single
 * assignment to a positional bind placeholder, such as BEGIN :1 := expr; END. TryMatch returns the
 * zero-based output bind index, the right-hand expression as text, and the caller's input
 * positions. TryGetBindPosition turns a placeholder such as :3 into index 2.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow
{
   internal static class OraExecuteImmediateAssignmentParser
   {
      internal static bool TryMatch(ICompound? root, IReadOnlyList<int> inputPositions,
         out OraExecuteImmediateAssignmentInfo assignment)
      {
         assignment = default;

         // Any deviation rejects the match. The unit must hold one statement, and the block must
         // have no declare section, one body statement, no exception handler and no name. The
         // target must be a placeholder without an indicator.
         if (root is not OrasUnit unit ||
             unit.Stats is not { Count: 1 } ||
             unit.Stats[0] is not OrasStatWithTermination { Stat: OraPlSqlBlock block } ||
             block.DeclareSection.HasValue ||
             block.Body is not { Stats.Count: 1 } ||
             block.Body.ExceptionHandlerClause.HasValue ||
             block.Body.Name.HasValue ||
             UnwrapStatement(block.Body.Stats[0]) is not OraPlAssignmentStatement assignStatement ||
             assignStatement.AssigmentTarget is not OraPlPlaceHolder assignTarget ||
             assignTarget.Indicator.HasValue ||
             assignTarget.IndicatorVariable.HasValue ||
             !TryGetBindPosition(assignTarget.HostVariable, out int outputPosition))
         {
            return false;
         }

         // The right-hand expression is rendered back to text and trimmed before it is stored.
         string expression = CommonUtils.PrettyPrint(assignStatement.Expression, null, true, false, null).Trim();
         assignment = new OraExecuteImmediateAssignmentInfo(outputPosition, expression, inputPositions);
         return true;
      }

      /// <summary>
      /// Strips a termination wrapper, if there is one, so the assignment check sees the inner
      /// statement.
      /// </summary>
      private static ISqlStatement UnwrapStatement(ISqlStatement statement)
      {
         if (statement is ISqlStatementWithTermination statementWithTermination)
         {
            return statementWithTermination.GetStatement();
         }

         return statement;
      }

      internal static bool TryGetBindPosition(SqlHostParameterName parameter, out int position)
      {
         position = -1;

         // Only an unsigned numeric literal whose non-empty value does not start with '0' and
         // parses as an int is accepted. So :0, :01, :-1 and numbers beyond the int range are all
         // rejected.
         if (parameter.Identifier is not SqlSignedNumericLiteral { Sign: { HasValue: false } } numericLiteral
             || numericLiteral.GetValue() is not { Length: > 0 } literalValue
             || literalValue[0] == '0'
             || !int.TryParse(literalValue, out var parsedPosition))
         {
            return false;
         }

         // Bind numbers are one-based, so :1 yields 0 and :12 yields 11.
         position = parsedPosition - 1;
         return position >= 0;
      }
   }

   /// <summary>
   /// InputPositions holds the same list that was passed to TryMatch, stored as given.
   /// </summary>
   internal readonly record struct OraExecuteImmediateAssignmentInfo(
      int OutputPosition,
      string Expression,
      IReadOnlyList<int> InputPositions);
}
