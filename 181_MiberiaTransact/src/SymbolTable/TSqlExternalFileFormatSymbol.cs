using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Symbol table registration for SQL Server external file format definitions.
/// Extends <see cref="DdlSymbol"/> so CREATE/DROP lifecycle tracking works through
/// the standard DDL expectation flow.
/// </summary>
public class TSqlExternalFileFormatSymbol : DdlSymbol
{
    private const string KeyNamePrefix = "external_file_format:";

    /// <summary>
    /// File formats are always registered as user-defined, never built-in.
    /// </summary>
    public TSqlExternalFileFormatSymbol(ISymbolKey key, string objectName, string schemaName, string databaseName, string formatType) : base(key, objectName, schemaName: schemaName, isBuiltInElement: false, databaseName: databaseName)
    {
        FormatType = formatType;
    }

    /// <summary>
    /// Used by CreateClone and the serializer, which fill every property afterwards.
    /// </summary>
    private TSqlExternalFileFormatSymbol()
    { }

    /// <summary>
    /// External file format types: "DELIMITEDTEXT", "PARQUET", "ORC", "AVRO", "JSONB".
    /// </summary>
    public string FormatType { get; private set; } = string.Empty;

    /// <inheritdoc/>
    public override string SymbolTypeName => nameof(TSqlExternalFileFormatSymbol);

    /// <summary>
    /// Builds a symbol key name for an external file format name so statement checks can
    /// look it up without knowing the parser's schema/object split.
    /// </summary>
    /// <param name="formatName">The file format name from CREATE/ALTER/DROP FILE FORMAT.</param>
    /// <returns>A stable symbol key that keeps dots in object names distinct from schema separators.</returns>
    public static string GetKeyName(string formatName)
    {
        // Example: "[a.b]" is unquoted to a.b, escaped to a\.b, giving
        // "{external_file_format:a\.b}". A dotted name therefore never matches a key built from a
        // schema and object pair.
        return "{external_file_format:" + EscapeKeyPart(Unquote(formatName)) + "}";
    }

    /// <inheritdoc/>
    protected override Scope CreateClone()
    {
        // Copies every persisted field. New properties also need adding to both serializer
        // methods.
        return new TSqlExternalFileFormatSymbol()
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            DatabaseName = DatabaseName,
            IsBuiltInElement = IsBuiltInElement,
            FormatType = FormatType,
        };
    }

    /// <summary>
    /// Strips one pair of matching delimiters and collapses doubled closers, so "[a]]b]" gives a]b.
    /// Text shorter than two characters or with unmatched ends is returned unchanged. A bare ""
    /// pair of quotes yields an empty name.
    /// </summary>
    private static string Unquote(string part)
    {
        if (part is { Length: >= 2 })
        {
            switch (part[0])
            {
            case '\"' when part[part.Length - 1] == '\"':
                return part[1..^1].Replace("\"\"", "\"");
            case '[' when part[part.Length - 1] == ']':
                return part[1..^1].Replace("]]", "]");
            }
        }

        return part;
    }

    private static string EscapeKeyPart(string part)
    {
        // Backslashes are escaped first, so the backslashes added for dots are not doubled again.
        // "}" is doubled so a name cannot end the surrounding brace early.
        return part
            .Replace("\\", "\\\\")
            .Replace(".", "\\.")
            .Replace("}", "}}");
    }

    /// <summary>
    /// Serializer for TSqlExternalFileFormatSymbol. Registered via MEF for persistence.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class TSqlExternalFileFormatSymbolSerializer : ScopeItemSerializer<TSqlExternalFileFormatSymbol>
    {
        /// <summary>
        /// Must stay distinct from every other serializer key, including the data source key ending
        /// in 0001.
        /// </summary>
        public override long Key => 639017371024680002L;

        protected override TSqlExternalFileFormatSymbol CreateObject(SerializerContext ctx)
        {
            return new TSqlExternalFileFormatSymbol();
        }

        protected override void DeserializeScope(TSqlExternalFileFormatSymbol node, SerializerContext ctx)
        {
            // Read order must match SerializeScope: key, object, schema, database, built-in flag,
            // format type.
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.DatabaseName = ctx.Read<string>();
            node.IsBuiltInElement = ctx.Read<bool>();
            node.FormatType = ctx.Read<string>();
        }

        protected override void SerializeScope(TSqlExternalFileFormatSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.DatabaseName);
            ctx.Write(node.IsBuiltInElement);
            ctx.Write(node.FormatType);
        }
    }
}
