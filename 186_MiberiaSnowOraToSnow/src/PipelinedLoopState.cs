/*
 * Describes a loop as immutable data: named variables, each with an initial and a next-value
 * expression; a predicate deciding whether the loop continues; and pipe sites, each pairing a
 * piped value with a guard expression and the value's symbol type. Constructors store their
 * arguments without checks.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.OraToSnow
{
    public sealed class PipelinedLoopState
    {
        /// <summary>
        /// A public const, so its value is compiled into each referencing assembly.
        /// </summary>
        public const string StateTableName = "loop_state";

        public PipelinedLoopState(IReadOnlyList<Variable> variables,
            SqlExpr continuePredicate, IReadOnlyList<PipeSite> pipeSites)
        {
            Variables = variables;
            ContinuePredicate = continuePredicate;
            PipeSites = pipeSites;
        }

        public IReadOnlyList<Variable> Variables { get; }

        public SqlExpr ContinuePredicate { get; }

        public IReadOnlyList<PipeSite> PipeSites { get; }

        public sealed class Variable
        {
            public Variable(string name, SqlExpr initialValue, SqlExpr nextValue)
            {
                Name = name;
                InitialValue = initialValue;
                NextValue = nextValue;
            }

            public string Name { get; }

            public SqlExpr InitialValue { get; }

            public SqlExpr NextValue { get; }
        }

        /// <summary>
        /// The guard is kept separately from the value it goes with.
        /// </summary>
        public sealed class PipeSite
        {
            public PipeSite(SqlExpr value, SqlExpr guard, SqlSymbolType valueType)
            {
                Value = value;
                Guard = guard;
                ValueType = valueType;
            }

            public SqlExpr Value { get; }

            public SqlExpr Guard { get; }

            public SqlSymbolType ValueType { get; }
        }
    }
}
