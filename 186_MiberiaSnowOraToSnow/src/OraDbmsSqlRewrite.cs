using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Structured record of a <c>DBMS_SQL</c> dynamic-SQL call (<c>OPEN_CURSOR</c> /
/// <c>PARSE</c> / <c>BIND_VALUE</c> / <c>EXECUTE</c>) as observed in an Oracle
/// PL/SQL package body. It is serializable so the record survives a tree round-trip.
/// </summary>
public sealed class OraDbmsSqlRewrite
{
    /// <summary>
    /// Parameterless so the serializer's CreateObject can build an empty instance before
    /// Deserialize fills it.
    /// </summary>
    public OraDbmsSqlRewrite ()
    {
    }

    /// <summary>
    /// Classification of the captured <c>DBMS_SQL</c> statement form.
    /// </summary>
    public OraDbmsSqlRewriteKind Kind { get; set; }

    /// <summary>
    /// The variable the <c>DBMS_SQL.OPEN_CURSOR()</c> result is assigned to
    /// (<c>c := DBMS_SQL.OPEN_CURSOR()</c>), or <see cref="string.Empty"/> when none was captured.
    /// </summary>
    public string HandleName { get; set; } = string.Empty;

    /// <summary>
    /// The folded constant query text for a constant-resolvable statement, or
    /// <see cref="string.Empty"/> when the statement could not be resolved statically.
    /// </summary>
    public string StatementText { get; set; } = string.Empty;

    /// <summary>
    /// Bound expression text captured from an <c>EXECUTE IMMEDIATE … USING</c>, or empty when
    /// none was captured.
    /// </summary>
    public System.Collections.Generic.List<string> BindValueNames { get; set; } = new ();

    /// <summary>
    /// <c>true</c> when <see cref="StatementText"/> holds a folded constant query.
    /// </summary>
    public bool HasSubstitutedStatementText => !string.IsNullOrEmpty(StatementText);

    /// <summary>
    /// <c>true</c> when the captured call is a <c>PARSE</c>.
    /// </summary>
    public bool IsParse => Kind is OraDbmsSqlRewriteKind.ParseDdl or OraDbmsSqlRewriteKind.ParseDml;

    /// <summary>
    /// <c>true</c> when the captured call is an <c>EXECUTE</c>.
    /// </summary>
    public bool IsExecute => Kind is OraDbmsSqlRewriteKind.ExecuteDdl or OraDbmsSqlRewriteKind.ExecuteDml;

    /// <summary>
    /// Serializer for <see cref="OraDbmsSqlRewrite"/>; registered via
    /// the MEF <see cref="ExportAttribute"/> so the framework discovers it.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    class OraDbmsSqlRewriteSerializer : SerializerDelegate<OraDbmsSqlRewrite>
    {
        /// <summary>
        /// Identifies this serializer in the stream; changing it stops previously written records
        /// from being read back.
        /// </summary>
        public override long Key => 639512233445567011;

        protected override OraDbmsSqlRewrite CreateObject(SerializerContext ctx)
        {
            return new OraDbmsSqlRewrite();
        }

        /// <summary>
        /// Field order here must match Deserialize exactly, since values are read back positionally
        /// with no names.
        /// </summary>
        protected override void Serialize(OraDbmsSqlRewrite node, SerializerContext ctx)
        {
            // Kind is written as its int value, so renumbering OraDbmsSqlRewriteKind members
            // changes the meaning of stored records.
            ctx.Write((int) node.Kind);
            ctx.Write(node.HandleName);
            ctx.Write(node.StatementText);
            ctx.Write(node.BindValueNames);
        }

        protected override void Deserialize(OraDbmsSqlRewrite node, SerializerContext ctx)
        {
            node.Kind = (OraDbmsSqlRewriteKind) (int) ctx.Read()!;
            node.HandleName = (string) ctx.Read()!;
            node.StatementText = (string) ctx.Read()!;
            // A list that does not read back as List<string> leaves the default empty list in
            // place rather than failing.
            if (ctx.Read() is List<string> names) node.BindValueNames = names;
        }
    }
}
