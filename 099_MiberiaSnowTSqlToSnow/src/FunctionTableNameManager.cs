/*
 * Specializes FunctionNameManager for tables: generated names use the prefix T, giving T1, T2 and
 * so on, and nodes never registered report UNSUPPORTED_TABLE. Its serializer saves and restores
 * the node map, the variable map and the counter, so a reloaded manager goes on numbering where it
 * stopped instead of reusing names.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow
{
    public class FunctionTableNameManager : FunctionNameManager
    {
        public override string ObjectToken
        {
            get
            {
                return "T";
            }
        }

        public override string UnsupportedNode
        {
            get
            {
                return "UNSUPPORTED_TABLE";
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class FunctionTableNameManagerSerializer : SerializerDelegate<FunctionTableNameManager>
        {
            public override long Key
            {
                get
                {
                    return 637902169131782930L;
                }
            }

            protected override FunctionTableNameManager CreateObject(
                SerializerContext ctx)
            {
                return new FunctionTableNameManager();
            }

            protected override void Deserialize(
                FunctionTableNameManager node,
                SerializerContext ctx)
            {
                // The three values come back in the order Serialize wrote them; leaving out
                // ObjectCount would restart numbering at T1 and produce names that clash with
                // those already in the restored maps.
                node.FunctionObjectNames = (Dictionary<IAst, FunctionObjectInfo>)ctx.Read();
                node.VariableObject = (Dictionary<string, string>)ctx.Read();
                node.ObjectCount = (int)ctx.Read();
            }

            protected override void Serialize(
                FunctionTableNameManager node,
                SerializerContext ctx)
            {
                ctx.Write(node.FunctionObjectNames);
                ctx.Write(node.VariableObject);
                ctx.Write(node.ObjectCount);
            }
        }
    }
}
