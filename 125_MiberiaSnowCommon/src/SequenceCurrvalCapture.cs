using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Represents a captured sequence CURRVAL expression.
/// </summary>
public sealed class SequenceCurrvalCapture
{
    /// <summary>
    /// Gets or sets the name of the sequence that was accessed.
    /// </summary>
    public SqlName? SequenceName { get; set; }

    /// <summary>
    /// Gets or sets the variable name where the CURRVAL is captured.
    /// </summary>
    public string VariableName { get; set; } = string.Empty;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    class SequenceCurrvalCaptureSerializer : SerializerDelegate<SequenceCurrvalCapture>
    {
        /// <summary>
        /// Identifies this serializer's records; changing it would stop previously written data
        /// from being matched to this type.
        /// </summary>
        public override long Key => 639412233445566793L;

        protected override SequenceCurrvalCapture CreateObject(SerializerContext ctx)
        {
            return new SequenceCurrvalCapture();
        }

        protected override void Serialize(SequenceCurrvalCapture node, SerializerContext ctx)
        {
            // Fields are written in this order and must be read back in the same order in
            // Deserialize.
            ctx.Write(node.VariableName);
            ctx.Write(node.SequenceName);
        }

        protected override void Deserialize(SequenceCurrvalCapture node, SerializerContext ctx)
        {
            // Reads mirror the write order: variable name first, then the sequence name, which may
            // be null.
            node.VariableName = (string)ctx.Read();
            node.SequenceName = (SqlName?)ctx.Read();
        }
    }
}
