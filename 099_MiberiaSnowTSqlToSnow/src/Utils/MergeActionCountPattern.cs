/*
 * Holds a merge action's index, an optional assigned variable and a table name, and carries a
 * nested serializer delegate, exported through MEF, that writes and reads these three values. The
 * private constructor gives the serializer an empty instance, and the private setters let it fill
 * that instance afterwards.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    public class MergeActionCountPattern
    {
        public MergeActionCountPattern(int index, ISqlName? assignedVariable, string table)
        {
            MergeActionIndex = index;
            AssignedVariable = assignedVariable;
            Table = table;
        }

        /// <summary>
        /// Used only by the nested serializer's CreateObject; the properties are filled in
        /// Deserialize.
        /// </summary>
        private MergeActionCountPattern()
        {
        }

        public int MergeActionIndex { get; private set; }
        public ISqlName? AssignedVariable { get; private set; }
        public string Table { get; private set; }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]

        protected class MergeActionCountPatternSerializer : SerializerDelegate<MergeActionCountPattern>
        {
            public override long Key { get { return 637766361376833990L; } }
            protected override MergeActionCountPattern CreateObject(SerializerContext ctx) { return new MergeActionCountPattern(); }
            protected override void Deserialize(MergeActionCountPattern node, SerializerContext ctx)
            {
                // Reads must follow the exact order Serialize writes (index, variable, table), or
                // values land in the wrong properties.
                node.MergeActionIndex = (int)ctx.Read();
                node.AssignedVariable = (ISqlName?)ctx.Read();
                node.Table = (string)ctx.Read();
            }
            protected override void Serialize(MergeActionCountPattern node, SerializerContext ctx)
            {
                ctx.Write(node.MergeActionIndex);
                ctx.Write(node.AssignedVariable);
                ctx.Write(node.Table);
            }
        }
    }
}
