/*
 * Represents a statement-level scope as a scope symbol of kind Statement, with no data of its own
 * beyond the base scope. Its binary serializer stores the key, full name, package name and origin
 * through the scope serializer hooks, and reads them back in the same order they are written.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public class PyStatementScopeSymbol : PyScopeSymbol
{
    public PyStatementScopeSymbol(string name, string fullName, string libraryName, 
        Zenletia.Common.Store.Repository repository, Enums.Origin origin) : 
        base(name, fullName, libraryName, repository, origin)
    {
    }

    public PyStatementScopeSymbol()
    {
    }

    public override PySymbolKind Kind => PySymbolKind.Statement;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class PyWithScopeSymbolSerializer : ScopeItemSerializer<PyStatementScopeSymbol>
    {
        public  override long Key => 637860676224096926L;
        protected override PyStatementScopeSymbol CreateObject(SerializerContext ctx)
        {
            return new PyStatementScopeSymbol();
        }

        /// <summary>
        /// Reads follow SerializeScope's order exactly: key, full name, package name, origin byte;
        /// the name is not part of this pair.
        /// </summary>
        protected override void DeserializeScope(PyStatementScopeSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<Snowflake.Common.SymbolTable.Interfaces.ISymbolKey>();
            node.FullName = ctx.Read<string>();
            node.PackageName = ctx.Read<string>();
            node.Origin = (Enums.Origin)ctx.Reader.ReadByte();
        }

        protected override void SerializeScope(PyStatementScopeSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.FullName);
            // A null package name is stored as an empty string.
            ctx.Write(node.PackageName ?? string.Empty);
            ctx.Writer.Write((byte)node.Origin);
        }
    }
}
