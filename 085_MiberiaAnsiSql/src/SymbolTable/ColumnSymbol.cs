using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.Utils;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable;
public partial class ColumnSymbol : IColumnSymbol, ILocalScopeSymbol
{
    /// <summary>
    /// Registered through MEF so the serializer framework can find it. The Key identifies this
    /// format when stored, so changing it breaks reading symbols already saved.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class ColumnSymbolSerializer
        : SerializerDelegate<ColumnSymbol>
    {
        public override long Key => 638975964036900001;
        protected override ColumnSymbol CreateObject(SerializerContext ctx) => new();
        /// <summary>
        /// Deserialize must read fields in exactly the order Serialize writes them. Any field
        /// added, removed or moved has to change both methods together, or later reads go out of
        /// step.
        /// </summary>
        protected override void Deserialize(ColumnSymbol node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            node.Key = (ISymbolKey)ctx.Read();
            node.Name = (string)ctx.Read();
            node.Type = (SqlSymbolType)ctx.Read();
            // Read back as a case-insensitive set, so "NOT NULL" and "not null" count as one
            // entry. A null collection stays null.
            node.ColumnConstraintTypes = ctx.ReadCollection(_ => new HashSet<string>(), (_, set, ctx2) => set.Add(ctx2.Reader.ReadString()))?.ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
            node.ColumnTargetName = (string)ctx.Read();
            node.DefaultExpressionValue = (SqlExpr)ctx.Read();
            node.Parent = (IScope)ctx.Read();
            node.ColumnFormatValue = (string)ctx.Read();
            // Written packed as uint and read back as int before casting, so flag values must fit
            // in 32 bits.
            node.ConstraintTypes = (SqlConstraintType)(int)ctx.ReadPacked();
            node.EnumDomainValues = ctx.ReadCollection(
                _ => new List<string>(),
                (_, list, ctx2) => list.Add(ctx2.Reader.ReadString())
                )?.ToImmutableList();
            node.ForeignKeyReferencedTable = (string)ctx.Read();
            node.ForeignKeyReferencedColumn = (string)ctx.Read();
            node.CheckPredicate = (string)ctx.Read();
            node.ForeignKeyConstraintId = (string)ctx.Read();
            // Cast straight to int, so the stored value must be a boxed int and never null.
            node.ForeignKeyOrdinal = (int)ctx.Read();
            node.CheckDecomposition = (PredicateDecomposition)ctx.Read();
            node.OriginName = (string)ctx.Read();
            node.CollationName = (string)ctx.Read();
        }
        protected override void Serialize(ColumnSymbol node, SerializerContext ctx)
        {
            ctx.Write<ISymbolKey>(node.Key);
            ctx.Write<string>(node.Name);
            ctx.Write<SqlSymbolType>(node.Type);
            // Written in set order; on reading, order does not matter because the values go back
            // into a set.
            ctx.Write<string>(node.ColumnConstraintTypes, (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write<string>(node.ColumnTargetName);
            ctx.Write<SqlExpr>(node.DefaultExpressionValue);
            ctx.Write<IScope>(node.Parent);
            ctx.Write<string>(node.ColumnFormatValue);
            ctx.WritePacked((uint)node.ConstraintTypes);
            // Copied to an immutable list before writing; a null list is handed on as null.
            ctx.Write<string>(node.EnumDomainValues?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write<string>(node.ForeignKeyReferencedTable);
            ctx.Write<string>(node.ForeignKeyReferencedColumn);
            ctx.Write<string>(node.CheckPredicate);
            ctx.Write<string>(node.ForeignKeyConstraintId);
            ctx.Write<int>(node.ForeignKeyOrdinal);
            ctx.Write<PredicateDecomposition>(node.CheckDecomposition);
            ctx.Write<string>(node.OriginName);
            ctx.Write<string>(node.CollationName);
        }
        private static T Create<T>() => default!;
    }

    protected ColumnSymbol() { }
    /// <summary>
    /// Only Key, name, type, constraint set and target are required; every other column detail is
    /// optional and defaults to null or zero.
    /// </summary>
    public ColumnSymbol(
        ISymbolKey key,
        string columnName,
        SqlSymbolType type,
        ImmutableHashSet<string> columnConstraintTypes,
        string columnTarget,
        IScope? parent = null,
        SqlExpr? defaultExpressionValue = null,
        string? columnFormatValue = null,
        SqlConstraintType constraintType = default,
        IReadOnlyList<string>? enumDomainValues = null,
        string? foreignKeyReferencedTable = null,
        string? foreignKeyReferencedColumn = null,
        string? checkPredicate = null,
        string? foreignKeyConstraintId = null,
        int foreignKeyOrdinal = 0,
        PredicateDecomposition? checkDecomposition = null,
        string? originName = null,
        string? collationName = null)
    {
        Key = key;
        Name = columnName;
        Type = type;
        ColumnTargetName = columnTarget;
        OriginName = originName;
        CollationName = collationName;
        // Kept as passed in, so the comparer is the caller's; only deserialized sets are forced
        // case-insensitive.
        ColumnConstraintTypes = columnConstraintTypes;
        Parent = parent;
        DefaultExpressionValue = defaultExpressionValue;
        ConstraintTypes = constraintType;
        ColumnFormatValue = columnFormatValue;
        EnumDomainValues = enumDomainValues;
        ForeignKeyReferencedTable = foreignKeyReferencedTable;
        ForeignKeyReferencedColumn = foreignKeyReferencedColumn;
        CheckPredicate = checkPredicate;
        ForeignKeyConstraintId = foreignKeyConstraintId;
        ForeignKeyOrdinal = foreignKeyOrdinal;
        CheckDecomposition = checkDecomposition;
    }
}
