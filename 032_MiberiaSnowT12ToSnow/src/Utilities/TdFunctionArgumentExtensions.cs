using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// Turns function arguments into ORDER BY values, keeping each argument's own direction when
    /// one is written.
    /// </summary>
    public static class TdFunctionArgumentExtensions
    {
        /// <summary>
        /// Builds a sequence of ORDER BY values from the arguments in the given range. Composite arguments use
        /// their direction post-argument; plain arguments use the given default sort and null order.
        /// </summary>
        /// <param name="sequence"></param>
        /// <param name="subSequenceStart"></param>
        /// <param name="subSequenceEnd"></param>
        /// <param name="orderDefault"> SqlArgument's default sort order</param>
        /// <param name="nullDirectionDefault"> SqlArgument's default null order</param>
        /// <returns></returns>
        public static Sequence<SqlOrderByValue, SqlComma> GetSubSequenceForSort(this Sequence<SqlArgumentBase, SqlComma> sequence, int subSequenceStart, int subSequenceEnd = -1, Direction? orderDefault = null, NullDirection? nullDirectionDefault = null)
        {
            int max = sequence.Count; // Size of sequence
            // A negative end means up to the last argument, e.g. start 1 on 4 arguments covers
            // indexes 1..3.
            subSequenceEnd = (subSequenceEnd < 0) ? max : subSequenceEnd;   //By default all sequence
            int subSequenceLength = subSequenceEnd - subSequenceStart;

            List<SqlOrderByValue> elements = new List<SqlOrderByValue>();
            // No bounds are checked here; an end at or before the start gives an empty sequence.
            for (int i = subSequenceStart; i < (subSequenceStart + subSequenceLength); i++)
            {
                SqlArgumentBase? arg = sequence.GetArgumentAt(i);

                if (arg is SqlCompositeArgument comp)
                {
                    TdDirectionPostArgument? postArg = comp.GetFirstPostArgumentOfType<TdDirectionPostArgument>();
                    SqlDirectionKeyword? direction = postArg?.Direction;
                    // NULLS FIRST/LAST from the post-argument is kept even when no ASC/DESC
                    // direction is written.
                    SqlNullsFirstLast? nullsFirstLast = postArg?.NullsFirstLast.Value;
                    if (direction != null)
                        elements.Add(SqlEmit.Instance.OrderDirection(arg.GetExpression()!, 
                            SqlEmit.Instance.AscDescDirection(direction), 
                            nullsFirstLast));
                    else
                        elements.Add(SqlEmit.Instance.OrderDirection(arg.GetExpression()!, null, nullsFirstLast));
                }
                else if (arg is SqlArgument sqlArg)
                {
                    // Regular SqlArgument, use the given default sort and null order.
                    var directionDefault = orderDefault is not null ? SqlEmit.Instance.AscDescDirection(orderDefault.Value) : null;
                    // Both defaults stay null when not given, so the emitted value carries no
                    // explicit direction or null order.
                    var nullDefault = nullDirectionDefault is not null ? SqlEmit.Instance.NullsFirstLast(nullDirectionDefault.Value) : null; 
                    elements.Add(SqlEmit.Instance.OrderDirection(sequence.GetArgumentAt(i)!.GetExpression()!, directionDefault, nullDefault));
                }
            }
            return elements.ToSeq<SqlOrderByValue, SqlComma>();
        }
    }
}
