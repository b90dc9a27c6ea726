/*
 * Serializes column symbols so they can be stored and rebuilt later. The nested delegate is
 * exported through MEF as an ISerializerDelegate and identified by a fixed key. To rebuild a
 * symbol, CreateObject makes an empty ColumnSymbol and Deserialize then fills it. Deserialize
 * reads fields in exactly the order Serialize writes them, so the two methods must be changed
 * together.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable;
public partial class ColumnSymbol : IColumnSymbol
{
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class ColumnSymbolSerializer : SerializerDelegate<ColumnSymbol>
    {
        /// <summary>
        /// Fixed identifier this delegate reports; each serializer delegate in these files returns
        /// a different value.
        /// </summary>
        public override long Key => 636955964036925949L;

        protected override ColumnSymbol CreateObject(SerializerContext ctx)
        {
            return new ColumnSymbol();
        }

        protected override void Deserialize(ColumnSymbol node, SerializerContext ctx)
        {
            // After the base step, fields are read positionally: key, name, type, constraint set,
            // target name, default expression, parent.
            base.Deserialize(node, ctx);
            node.Key = (ISymbolKey)ctx.Read();
            node.Name = (string)ctx.Read();
            node.Type = (SqlSymbolType)ctx.Read();
            // Elements are collected into a mutable HashSet and then frozen with
            // OrdinalIgnoreCase, so "PK" and "pk" become a single entry; a null collection from
            // ReadCollection leaves the property null.
            node.ColumnConstraintTypes = ctx.ReadCollection<HashSet<string>>(
                n => new HashSet<string>(),
                (i, set, ctx2) => set.Add(ctx2.Reader.ReadString())
            )?.ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
            node.ColumnTargetName = (string)ctx.Read();
            node.DefaultExpressionValue = (SqlExpr)ctx.Read();
            node.Parent = (IScopeSymbol)ctx.Read();
        }

        protected override void Serialize(ColumnSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.Type);
            // Each constraint is written as a raw string through Writer, which is what ReadString
            // expects on the way back.
            ctx.Write(
                node.ColumnConstraintTypes,
                (item, ctx2) => ctx2.Writer.Write(item)
            );
            ctx.Write(node.ColumnTargetName);
            ctx.Write(node.DefaultExpressionValue);
            ctx.Write(node.Parent);
        }

        private static T Create<T>()
        {
            return default;
        }
    }
}
