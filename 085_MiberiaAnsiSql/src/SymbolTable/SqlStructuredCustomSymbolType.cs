/*
 * Describes a custom type whose members are known only by an ordered list of element names, and
 * serializes that list. The list is set at construction, or by the nested delegate, which creates
 * an empty instance and then fills TypeElementNameList from the stream.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlStructuredCustomSymbolType : SqlCustomSymbolType, ISqlMemberNamesSymbol
{
    public SqlStructuredCustomSymbolType(ImmutableList<string> typeElementList)
    {
        TypeElementNameList = typeElementList;
    }

    public SqlStructuredCustomSymbolType()
    {
    }

    /// <summary>
    /// Holds the element names in their given order. The protected setter lets the subtype and the
    /// serializer assign it.
    /// </summary>
    public ImmutableList<string> TypeElementNameList { get; protected set; }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SqlStructuredCustomSymbolTypeSerializer : SerializerDelegate<SqlStructuredCustomSymbolType>
    {
        public override long Key => 617516151949475566L;

        protected override SqlStructuredCustomSymbolType CreateObject(SerializerContext ctx) => new ();

        protected override void Deserialize(SqlStructuredCustomSymbolType node , SerializerContext ctx)
        {
            base.Deserialize(node , ctx);

            // Each element is read as a raw string into a fresh List and then converted to an
            // immutable list. If ReadCollection yields null, the property stays null.
            node.TypeElementNameList =
                    ctx.ReadCollection<List<string>>(_ => [] , (i , set , ctx2) => set.Add(ctx2.Reader!.ReadString()))?
                       .ToImmutableList();
        }

        protected override void Serialize(SqlStructuredCustomSymbolType node , SerializerContext ctx)
        {
            // Each name is written with the raw writer, which matches the ReadString calls in
            // Deserialize.
            ctx.Write(node.TypeElementNameList , (item , ctx2) => ctx2.Writer.Write(item));
        }
    }
}
