/*
 * Pairs a SQL join condition expression with the set of table names it references and a table
 * name, and exports a serializer delegate for the type. CreateObject supplies an empty instance
 * through the parameterless constructor, whose condition starts as null, and Deserialize then
 * fills that instance.
 */
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public class JoinCondition
    {
        public ISet<string> TablesUsed { get; set; } = new HashSet<string>();
        public string TableName { get; set; } = string.Empty;

        public JoinCondition(SqlExpr condition, ISet<string> tablesUsed, string tableName)
        {
            Condition = condition;
            TablesUsed = tablesUsed;
            TableName = tableName;
        }

        public JoinCondition()
        {
            Condition = null;
        }

        public SqlExpr Condition { get; set; }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class JoinConditionSerializer : SerializerDelegate<JoinCondition>
        {
            public override long Key => 637731800731600361L;

            protected override JoinCondition CreateObject(SerializerContext ctx)
            {
                return new JoinCondition();
            }

            protected override void Deserialize(JoinCondition node, SerializerContext ctx)
            {
                // Values come back in the order Serialize wrote them: the tables set first, then
                // the condition. Reordering either side would hand each property the other's
                // value.
                node.TablesUsed = (HashSet<string>)ctx.Read();
                node.Condition = (SqlExpr)ctx.Read();
            }

            protected override void Serialize(JoinCondition node, SerializerContext ctx)
            {
                ctx.Write(node.TablesUsed);
                ctx.Write(node.Condition);
            }
        }
    }
}
