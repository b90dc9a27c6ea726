/*
 * Represents one source file as the root scope to which other symbols are added, identified by a
 * key and its file name. ShouldSerialize is always false, so a file symbol is left out of
 * serialized output even though a serializer delegate for it is exported.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Represents the file symbol which is the root node where all other
/// symbols are being added
/// </summary>
public class FileSymbol : SqlScope, IFileSymbol
{

    internal FileSymbol(ISymbolKey key,string fileName) : base(fileName)
    {
        Key = key;
        FileName = fileName;
    }

    /// <summary>
    /// Parameterless form for CreateClone and the serializer, which set the key and file name
    /// afterwards.
    /// </summary>
    protected FileSymbol() { }

    public ISymbolKey Key { get; private set;}
    
    public string FileName { get; private set; }

    protected override bool ShouldSerialize => false;

    protected override Scope CreateClone()
    {
        return new FileSymbol()
        {
            Key = Key,
            FileName = FileName,
        };
    }

    #region Serialization
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected  class FileSymbolSerializer : ScopeItemSerializer<FileSymbol>
    {
        public override long Key => 966975912147851045L;

        protected override FileSymbol CreateObject(SerializerContext ctx)
        {
            return new FileSymbol();
        }

        protected override void DeserializeScope(FileSymbol node, SerializerContext ctx)
        {
            // Reads follow SerializeScope's order: key, then file name.
            node.Key = (ISymbolKey)ctx.Read();
            node.FileName = (string)ctx.Read();
        }

        protected override void SerializeScope(FileSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.FileName);
        }
    }

    #endregion
}
