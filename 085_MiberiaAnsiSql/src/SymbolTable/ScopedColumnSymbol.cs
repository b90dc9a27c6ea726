using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// Column entry in the symbol table; holds the column's type, constraints, default, format,
    /// inline domain values and foreign-key link, and can be cloned or stored in the binary store.
    /// </summary>
    public class ScopedColumnSymbol : SqlScope, IScopedColumnSymbol
    {
        /// <summary>
        /// Only the column name reaches the base scope; every other value is kept on this symbol
        /// and must also be listed in CreateClone and in both serializer methods, or it is lost on
        /// copy or reload.
        /// </summary>
        internal ScopedColumnSymbol(
           ISymbolKey key,
           string columnName,
           SqlSymbolType type,
           ImmutableHashSet<string> columnConstraintTypes,
           string columnTarget,
           SqlExpr defaultExpressionValue = null,
           string columnFormatValue = null,
           SqlConstraintType constraintType = SqlConstraintType.None,
           IReadOnlyList<string> enumDomainValues = null,
           string foreignKeyReferencedTable = null,
           string foreignKeyReferencedColumn = null,
           string checkPredicate = null,
           string foreignKeyConstraintId = null,
           int foreignKeyOrdinal = 0) : base(columnName)
        {
            Key = key;
            Name = columnName;
            Type = type;
            ColumnTargetName = columnTarget;
            ColumnConstraintTypes = columnConstraintTypes;
            DefaultExpressionValue = defaultExpressionValue;
            ConstraintTypes = constraintType;
            ColumnFormatValue = columnFormatValue;
            EnumDomainValues = enumDomainValues;
            ForeignKeyReferencedTable = foreignKeyReferencedTable;
            ForeignKeyReferencedColumn = foreignKeyReferencedColumn;
            CheckPredicate = checkPredicate;
            ForeignKeyConstraintId = foreignKeyConstraintId;
            ForeignKeyOrdinal = foreignKeyOrdinal;
        }

        /// <summary>
        /// Parameterless form for CreateClone and the serializer, which fill the properties
        /// afterwards through the private setters.
        /// </summary>
        ScopedColumnSymbol() { }

        /// <summary>
        /// Key
        /// </summary>
        public ISymbolKey Key { get; private set; }

        /// <summary>
        /// Column Name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// ColumnType
        /// </summary>
        public SqlSymbolType Type { get; private set; }

        /// <summary>
        ///  Constraint Types
        /// </summary>
        [Obsolete("Use ConstraintTypes instead.")]
        public ImmutableHashSet<string> ColumnConstraintTypes { get; private set; }

        /// <summary>
        /// Name of the placeholder in the target database.
        /// </summary>
        public string ColumnTargetName { get; private set; }

        /// <summary>
        /// The default value expression
        /// </summary>
        public SqlExpr DefaultExpressionValue { get; private set; }

        /// <summary>
        /// Constraint Type
        /// </summary>
        public SqlConstraintType ConstraintTypes { get; private set; }

        /// <summary>
        /// The default column's format
        /// </summary>
        public string ColumnFormatValue { get; private set; }

        /// <summary>
        /// Finite enum-like domain inlined on the column definition (null for plain columns)
        /// </summary>
        public IReadOnlyList<string> EnumDomainValues { get; private set; }

        /// <summary>
        /// Table referenced by an inline foreign key (null if none)
        /// </summary>
        public string ForeignKeyReferencedTable { get; private set; }

        /// <summary>
        /// Column referenced by an inline foreign key (null if none)
        /// </summary>
        public string ForeignKeyReferencedColumn { get; private set; }

        /// <summary>
        /// Validator expression, copied verbatim from the CHECK constraint, without the wrapping
        /// <c>CONSTRAINT &lt;name&gt; CHECK</c> keywords (null if the column has none).
        /// </summary>
        public string CheckPredicate { get; private set; }

        public PredicateDecomposition CheckDecomposition => null;

        public string OriginName => null;

        public string CollationName => null;

        /// <summary>
        /// Name of the table-level <c>CONSTRAINT … FOREIGN KEY</c> that this inline reference belongs to
        /// (null if the column has no foreign-key reference). Two columns with the same non-null value belong
        /// to the same source FK and must be re-grouped into a single child constraint.
        /// </summary>
        public string ForeignKeyConstraintId { get; private set; }

        /// <summary>
        /// 0-based position of this reference within its owning foreign key's column list (defaults to 0).
        /// </summary>
        public int ForeignKeyOrdinal { get; private set; }

        /// <summary>
        /// Never assigned in this class, so it stays null here and is neither cloned nor
        /// serialized.
        /// </summary>
        public IScope Parent { get; }

        /// <summary>
        /// The clone shares references with the source (key, type, default expression, constraint
        /// set, domain list); only the object itself is new.
        /// </summary>
        protected override Scope CreateClone()
        {
            return new ScopedColumnSymbol
            {
                Key = Key,
                Name = Name,
                Type = Type,
                ColumnConstraintTypes = ColumnConstraintTypes,
                ColumnTargetName = ColumnTargetName,
                DefaultExpressionValue = DefaultExpressionValue,
                ColumnFormatValue = ColumnFormatValue,
                ConstraintTypes = ConstraintTypes,
                EnumDomainValues = EnumDomainValues,
                ForeignKeyReferencedTable = ForeignKeyReferencedTable,
                ForeignKeyReferencedColumn = ForeignKeyReferencedColumn,
                CheckPredicate = CheckPredicate,
                ForeignKeyConstraintId = ForeignKeyConstraintId,
                ForeignKeyOrdinal = ForeignKeyOrdinal
            };
        }

        /// <summary>
        /// Exported through MEF so the binary store can find this delegate; the Key identifies the
        /// record kind in stored data and must stay unchanged or older stores will no longer load.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class ScopedColumnSymbolSerializer : ScopeItemSerializer<ScopedColumnSymbol>
        {
            public override long Key => 464747777716818578;

            protected override ScopedColumnSymbol CreateObject(SerializerContext ctx)
            {
                return new ScopedColumnSymbol();
            }

            /// <summary>
            /// Fields must be read in exactly the order SerializeScope writes them; any reordering,
            /// insertion or removal misaligns every later read.
            /// </summary>
            protected override void DeserializeScope(ScopedColumnSymbol node, SerializerContext ctx)
            {
                node.Key = (ISymbolKey)ctx.Read();
                node.Name = (string)ctx.Read();
                node.Type = (SqlSymbolType)ctx.Read();
                // A null collection stays null thanks to the null-conditional; a present one is
                // rebuilt with case-insensitive ordinal comparison, so names differing only by
                // case collapse into one entry.
                node.ColumnConstraintTypes = ctx.ReadCollection(n => new HashSet<string>(),
                                            (i, set, ctx2) => set.Add(ctx2.Reader.ReadString()))?.ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
                node.ColumnTargetName = (string)ctx.Read();
                node.DefaultExpressionValue = (SqlExpr)ctx.Read();
                node.ColumnFormatValue = (string)ctx.Read();
                // Paired with WritePacked on a uint, so the enum's values must fit in 32 bits
                // without sign.
                node.ConstraintTypes = (SqlConstraintType)ctx.ReadPacked();
                node.EnumDomainValues = ctx.ReadCollection(n => new List<string>(),
                                            (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
                node.ForeignKeyReferencedTable = (string)ctx.Read();
                node.ForeignKeyReferencedColumn = (string)ctx.Read();
                node.CheckPredicate = (string)ctx.Read();
                node.ForeignKeyConstraintId = (string)ctx.Read();
                // Read back as a boxed int, which matches the int written by SerializeScope;
                // changing the property's type breaks this cast.
                node.ForeignKeyOrdinal = (int)ctx.Read();
            }

            protected override void SerializeScope(ScopedColumnSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.Name);
                ctx.Write(node.Type);
                ctx.Write(node.ColumnConstraintTypes, (item, ctx2) => ctx2.Writer.Write(item));
                ctx.Write(node.ColumnTargetName);
                ctx.Write(node.DefaultExpressionValue);
                ctx.Write(node.ColumnFormatValue);
                ctx.WritePacked((uint)node.ConstraintTypes);
                // A null domain list is written as null and read back as null, which keeps "plain
                // column" separate from "empty domain".
                ctx.Write(node.EnumDomainValues?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
                ctx.Write(node.ForeignKeyReferencedTable);
                ctx.Write(node.ForeignKeyReferencedColumn);
                ctx.Write(node.CheckPredicate);
                ctx.Write(node.ForeignKeyConstraintId);
                ctx.Write(node.ForeignKeyOrdinal);
            }
        }
    }
}
