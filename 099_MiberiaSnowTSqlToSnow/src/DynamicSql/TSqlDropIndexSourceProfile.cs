using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using SD = System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow.DynamicSql
{
    /// <summary>
    /// Facts about the source value of a dynamically built ``DROP INDEX`` statement.
    /// </summary>
    public sealed class TSqlDropIndexSourceProfile
    {
        /// <summary>True when the source value carries a runtime fragment placeholder.</summary>
        public bool HasRuntimeFragmentPlaceholder { get; set; }

        /// <summary>True when the source value is wholly one variable.</summary>
        public bool HoldsOnlyWholeVariableValue { get; set; }

        /// <summary>The source variable's name when the source is one variable.</summary>
        public string BareVariable { get; set; }

        [Export(typeof(ISerializerDelegate))]
        [SD.ExcludeFromCodeCoverage]
        sealed class TSqlDropIndexSourceProfileSerializer
            : SerializerDelegate<TSqlDropIndexSourceProfile>
        {
            /// <summary>
            /// This key identifies the type in serialized data; changing it prevents reading data
            /// written with the old key.
            /// </summary>
            public override long Key => 639292928316400112;

            protected override TSqlDropIndexSourceProfile CreateObject(SerializerContext ctx)
                => new TSqlDropIndexSourceProfile();

            protected override void Serialize(
                TSqlDropIndexSourceProfile node, SerializerContext ctx)
            {
                // Serialize and Deserialize must keep the same field order and types: placeholder
                // flag, whole-variable flag, then variable name.
                ctx.Write(node.HasRuntimeFragmentPlaceholder);
                ctx.Write(node.HoldsOnlyWholeVariableValue);
                ctx.Write(node.BareVariable);
            }

            protected override void Deserialize(
                TSqlDropIndexSourceProfile node, SerializerContext ctx)
            {
                node.HasRuntimeFragmentPlaceholder = ctx.Read<bool>();
                node.HoldsOnlyWholeVariableValue = ctx.Read<bool>();
                // BareVariable is written and read like the flags, so the name round-trips as
                // stored, including when it is null.
                node.BareVariable = ctx.Read<string>();
            }
        }
    }
}
