/*
 * Extends the structured custom type with the name of a parent type and carries both through
 * serialization. The nested delegate writes the element-name list and then the parent name. It
 * reads them back in that same order into an instance made by the private constructor.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlStructuredSubtypeCustomSymbolType : SqlStructuredCustomSymbolType
{
    public SqlStructuredSubtypeCustomSymbolType(ImmutableList<string> typeElementList , string parentName)
            : base(typeElementList)
    {
        // The element names go to the base constructor, so only the parent name is stored here.
        ParentName = parentName;
    }

    private SqlStructuredSubtypeCustomSymbolType()
    {
    }

    public string ParentName { get; protected set; }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SqlStructuredSubtypeCustomSymbolTypeSerializer : SerializerDelegate<SqlStructuredSubtypeCustomSymbolType>
    {
        public override long Key => 717513151449445566L;

        protected override SqlStructuredSubtypeCustomSymbolType CreateObject(SerializerContext ctx) => new ();

        protected override void Deserialize(SqlStructuredSubtypeCustomSymbolType node , SerializerContext ctx)
        {
            base.Deserialize(node , ctx);

            // This delegate does not go through the parent type's delegate, so it reads the list
            // itself in the same raw-string format.
            node.TypeElementNameList =
                    ctx.ReadCollection<List<string>>(_ => [] , (i , set , ctx2) => set.Add(ctx2.Reader!.ReadString()))?
                       .ToImmutableList();

            // This read must follow the list read, mirroring the write order in Serialize.
            node.ParentName = (string)ctx.Read();
        }

        protected override void Serialize(SqlStructuredSubtypeCustomSymbolType node , SerializerContext ctx)
        {
            ctx.Write(node.TypeElementNameList , (item , ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.ParentName);
        }
    }
}
