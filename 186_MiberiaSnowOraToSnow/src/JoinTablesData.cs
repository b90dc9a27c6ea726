/*
 * Collects, for one query, which tables are outer-joined, under what condition, and which tables
 * sit on the other side of those joins. SaveTables and AddOuterJoinedTableToOtherTable are fed one
 * join condition at a time. nullTables maps each outer-joined table to its ANDed condition and the
 * tables it depends on, fixedTables gathers the other-side tables, and joinedTables records the
 * pairings that decide whether joins must become ANSI syntax. Readers then pull the conditions
 * back out, ordered through a dependency graph, or use ProcessWhereCondition to move the
 * conditions of tables that are also fixed into a WHERE expression. The nested serializer writes
 * and reads every state field in one fixed order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.OraToSnow
{
    public class JoinTablesData
    {
        /// <summary>
        /// Keyed by outer-joined table name; each entry holds that table's join condition and the
        /// set of tables the condition refers to.
        /// </summary>
        private Dictionary<string, JoinCondition> nullTables;
        /// <summary>
        /// Tables seen on the non-outer side of a join; a table can leave this set again in
        /// SaveTables when it later turns up as an outer-joined table.
        /// </summary>
        private HashSet<string> fixedTables;
        /// <summary>
        /// Maps an outer-joined table to the tables it was joined to; an empty set is what
        /// IsTableOuterJoinedButNotToTables looks for.
        /// </summary>
        private Dictionary<string, ISet<string>> joinedTables = new Dictionary<string, ISet<string>>();
        /// <summary>
        /// Becomes true once any table in joinedTables is paired with more than one other table;
        /// only deserialization sets it back.
        /// </summary>
        private bool hasRepeatedJoinedTableToOtherTables;
        private bool outerJoinsToOnlyAnsiSyntax;

        public JoinTablesData()
        {
            this.nullTables = new Dictionary<string, JoinCondition>();
            this.fixedTables = new HashSet<string>();
            // With this flag false, ANSI conversion is required only after
            // hasRepeatedJoinedTableToOtherTables gets set.
            this.outerJoinsToOnlyAnsiSyntax = false;
        }

        public JoinTablesData(bool outerJoinsToOnlyAnsiSyntax)
        {
            this.nullTables = new Dictionary<string, JoinCondition>();
            this.fixedTables = new HashSet<string>();
            this.outerJoinsToOnlyAnsiSyntax = outerJoinsToOnlyAnsiSyntax;
        }

        public bool HasOuterJoin { get; set; }
        public bool RemovedNonAnsiOuterJoin { get; set; }

        public List<SqlExpr> GetJoinConditionExpressions()
        {
            var expressions = new List<SqlExpr>();
            foreach (var item in nullTables.Values)
            {
                expressions.Add(item.Condition);
            }

            return expressions;
        }

        public bool ShouldConvertJoinsToAnsiSyntax()
        {
            return this.outerJoinsToOnlyAnsiSyntax || this.hasRepeatedJoinedTableToOtherTables;
        }

        public List<JoinCondition> GetOrderedJoinConditions()
        {
            var graph = this.CreateJoinDependencyGraph();
            // Entries are ordered by the level DirectedGraph reports for each key; OrderBy is
            // stable, so tables on the same level keep the dictionary's enumeration order. Fixed
            // tables are graph nodes but not nullTables keys, so they add no entries to the
            // result.
            var orderedNodesWithJoins = nullTables.OrderBy(x => graph.GetTopologicalLevel(x.Key)).Select(x => x.Value).ToList();
            return orderedNodesWithJoins;
        }

        public List<JoinCondition> GetJoinConditions()
        {
            return this.nullTables.Values.ToList();
        }

        /// <summary>
        /// Merges one join condition into the state in one of three ways. A table already recorded
        /// as fixed that now has partners moves to nullTables. A table already in nullTables gets
        /// its condition ANDed and its table set widened. Any other table gets a new entry. For
        /// example, saving b with {a} and then b with {c} leaves one entry for b whose condition is
        /// cond1 AND cond2 and whose TablesUsed is {a, c}.
        /// </summary>
        public void SaveTables(string joinedTableName, ISet<string> fixedTables, SqlExpr condition, OraToSnowContext ctx)
        {
            if (this.ShouldRemoveFromFixedTables(joinedTableName, fixedTables))
            {
                this.fixedTables.Remove(joinedTableName);
                this.nullTables.Add(joinedTableName, new JoinCondition(condition, fixedTables, joinedTableName));
            }
            else if (nullTables.ContainsKey(joinedTableName))
            {
                var currentCondition = nullTables[joinedTableName];
                currentCondition.Condition = SqlEmit.Instance.And(currentCondition.Condition, condition);
                currentCondition.TablesUsed.UnionWith(fixedTables);
            }
            else
            {
                nullTables.Add(joinedTableName, new JoinCondition(condition, fixedTables, joinedTableName));
            }

            // Each partner is kept as fixed unless it is empty, or is itself an outer-joined table
            // that depends on other tables, which would put it on both sides.
            foreach (var fixedTable in fixedTables)
            {
                if (IsValidFixedTable(fixedTable))
                {
                    this.fixedTables.Add(fixedTable);
                }
            }
        }

        /// <summary>
        /// The first call for a table stores the passed set itself, so later calls for that table
        /// add into the caller's set. For example, calls with {a} and then {b} leave {a, b} and set
        /// the repeated flag.
        /// </summary>
        public void AddOuterJoinedTableToOtherTable(string table, ISet<string> fixedTables)
        {
            if (joinedTables.ContainsKey(table))
            {
                joinedTables[table].UnionWith(fixedTables);
            }
            else
            {
                joinedTables[table] = fixedTables;
            }

            if (!hasRepeatedJoinedTableToOtherTables && joinedTables[table].Count > 1)
            {
                this.hasRepeatedJoinedTableToOtherTables = true;
            }
        }

        public HashSet<string> GetFixedTables()
        {
            // Returns the live set, so changes made by the caller alter this object's state.
            return this.fixedTables;
        }

        public bool IsTableOuterJoinedButNotToTables(string table)
        {
            // False for tables never registered; true only when every registration for the table
            // came with an empty set.
            return joinedTables.TryGetValue(table, out var joined) && joined.Count == 0;
        }

        /// <summary>
        /// Checks that the table has fixed conditions, and removes the condition
        /// from nullTables and returns it to transform it in a where condition.
        /// If there are more than one condition, AND them.
        /// Otherwise return null.
        /// </summary>
        public SqlExpr ProcessWhereCondition()
        {
            SqlExpr result = null;

            foreach (var table in fixedTables)
            {
                if (nullTables.ContainsKey(table))
                {
                    var condition = nullTables[table].Condition;

                    result = result == null ? condition : SqlEmit.Instance.And(result, condition);

                    // Removing from nullTables inside this loop is allowed because the loop
                    // enumerates fixedTables, not nullTables.
                    nullTables.Remove(table);
                }
            }

            return result;
        }

        private bool ShouldRemoveFromFixedTables(string joinedTableName, ISet<string> fixedTables)
        {
            // A fixed table moves to the outer-joined side only when it is joined to at least one
            // other table.
            return this.fixedTables.Contains(joinedTableName) && fixedTables.Count > 0;
        }

        private bool IsValidFixedTable(string fixedTable)
        {
            // A name qualifies when it is non-empty and is not an outer-joined table whose
            // condition uses other tables.
            return !string.IsNullOrEmpty(fixedTable) && (!nullTables.ContainsKey(fixedTable) || nullTables[fixedTable].TablesUsed.Count <= 0);
        }

        private DirectedGraph CreateJoinDependencyGraph()
        {
            // The graph built here only feeds GetOrderedJoinConditions, which reads a level for
            // each nullTables key.
            var graph = new DirectedGraph();

            //add table to graph
            foreach (var nullTable in nullTables)
            {
                graph.AddNode(nullTable.Key);

                foreach (var innerTable in nullTable.Value.TablesUsed)
                {
                    //create edges from current table to tables used in join
                    graph.AddEdge(nullTable.Key, innerTable);
                }
            }

            //add fixed tables to graph. this will add nodes that don't have edges in order to get
            //orden for joins to use fixed tables tables
            foreach (var fixedTable in fixedTables)
            {
                graph.AddNode(fixedTable);
            }

            return graph;
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class JoinTablesDataSerializer : SerializerDelegate<JoinTablesData>
        {
            public override long Key
            {
                get { return 637363629101386394; }
            }

            protected override JoinTablesData CreateObject(SerializerContext ctx)
            {
                // The parameterless constructor is enough because Deserialize overwrites every
                // field, including outerJoinsToOnlyAnsiSyntax.
                return new JoinTablesData();
            }

            /// <summary>
            /// Reads fields in exactly the order Serialize writes them, so adding or reordering a
            /// field needs the same change in both methods.
            /// </summary>
            protected override void Deserialize(JoinTablesData node, SerializerContext ctx)
            {
                node.nullTables = (Dictionary<string, JoinCondition>)ctx.Read();
                node.hasRepeatedJoinedTableToOtherTables = (bool)ctx.Read();
                node.HasOuterJoin = (bool)ctx.Read();
                node.fixedTables = (HashSet<string>)ctx.Read();
                node.joinedTables = (Dictionary<string, ISet<string>>)ctx.Read();
                node.RemovedNonAnsiOuterJoin = (bool)ctx.Read();
                node.outerJoinsToOnlyAnsiSyntax = (bool)ctx.Read();
            }

            protected override void Serialize(JoinTablesData node, SerializerContext ctx)
            {
                ctx.Write(node.nullTables);
                ctx.Write(node.hasRepeatedJoinedTableToOtherTables);
                ctx.Write(node.HasOuterJoin);
                ctx.Write(node.fixedTables);
                ctx.Write(node.joinedTables);
                ctx.Write(node.RemovedNonAnsiOuterJoin);
                ctx.Write(node.outerJoinsToOnlyAnsiSyntax);
            }
        }
    }
}
