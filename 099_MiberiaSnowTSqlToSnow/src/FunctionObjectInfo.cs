/*
 * Records the generated name of one object and the variable names attached to it through
 * FunctionNameManager.AddVariableToObjectList, and serializes both. Name starts as an empty string
 * rather than null, and CteVariables starts as an empty list, so a new instance can be used before
 * anything is assigned.
 */
using Zenletia.Common.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow
{
    public class FunctionObjectInfo
    {
        public string Name { get; set; } = string.Empty;
        public List<string> CteVariables { get; set; } = new();

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class FunctionObjectInfoSerializer : SerializerDelegate<FunctionObjectInfo>
        {
            public override long Key
            {
                get
                {
                    return 63771361073200071L;
                }
            }

            protected override FunctionObjectInfo CreateObject(
                SerializerContext ctx)
            {
                return new FunctionObjectInfo();
            }

            protected override void Deserialize(
                FunctionObjectInfo node,
                SerializerContext ctx)
            {
                // Name is read before CteVariables, matching the write order in Serialize;
                // changing one side alone would cast the wrong value.
                node.Name = (string)ctx.Read();
                node.CteVariables = (List<string>)ctx.Read();
            }

            protected override void Serialize(
                FunctionObjectInfo node,
                SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.CteVariables);
            }
        }
    }
}
