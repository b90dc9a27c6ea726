/*
 * Defines the node for a Snowflake TRUNCATE statement, made of a required TRUNCATE keyword, an
 * optional TABLE keyword, an optional existence clause and a required table name. Validating
 * constructors reject a null keyword or name, while the protected ones, used by the deserializer
 * and for error nodes, store what they receive. Each constructor reads InitToken so that the
 * static initialization has run before the node is built. GetSlot and the Serializer walk the four
 * members in one order. The Builder holds TABLE as a tri-state flag and the other members as
 * builder members, then either copies its origin or creates a new node through SfEmit.Instance.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfTruncateTable : SqlDataDefinitionLanguage, ISfCompound
    {
        public readonly SqlKeyword Truncate;
        /// <summary>
        /// Table and IfExists are Options and may be empty; Truncate and TableName must be non-null
        /// when built through the validating constructors.
        /// </summary>
        public readonly Option<SqlKeyword> Table;
        public readonly Option<SqlIfNotExists> IfExists;
        public readonly SqlName TableName;
        public const string NodeName = "TruncateTable";
        
        static readonly Nil InitToken = SfLanguageServices.InitToken;// Ensure SfLanguageServices is fully initialized before initializing some static fields
        
        [ExcludeFromCodeCoverage]
        internal SfTruncateTable(SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlIfNotExists> ifExists, SqlName tableName)
            : this(MemberValidation(truncate, tableName) ? truncate : default, table, ifExists, tableName!, __filler: default)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword truncate, SqlName tableName)
        {
            // Only Truncate and TableName are checked, because the Option members have their own
            // empty state; if both are null, "Truncate" is reported.
            var paramName = truncate == null ? "Truncate" : tableName == null ? "TableName" : default;
            if (paramName != null) throw new ArgumentNullException(paramName, $"{nameof(SfTruncateTable)} must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected SfTruncateTable(SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlIfNotExists> ifExists, SqlName tableName, int __filler) : base(0)
        {
            // Reading the static field forces this type's static initialization to run before any
            // instance field is set.
            _ = InitToken;
            Truncate = truncate;
            Table = table;
            IfExists = ifExists;
            TableName = tableName;
        }
        
        [ExcludeFromCodeCoverage]
        internal SfTruncateTable(SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlIfNotExists> ifExists, SqlName tableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(truncate, tableName) ? truncate : default, table, ifExists, tableName!)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfTruncateTable(ref LocationInfo locationInfo, SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlIfNotExists> ifExists, SqlName tableName) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Truncate = truncate;
            Table = table;
            IfExists = ifExists;
            TableName = tableName;
        }
        
        [ExcludeFromCodeCoverage]
        protected SfTruncateTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfTruncateTable(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfTruncateTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfTruncateTable(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.TruncateTable;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Truncate);
                // The Option members fill their own slot, so an empty TABLE or IfExists is still
                // given its slot index.
                case 1: return Table.Fill(ref slot);
                case 2: return IfExists.Fill(ref slot);
                case 3: return slot.Fill(TableName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static Factory<SfTruncateTable, Builder>? factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<SfTruncateTable, Builder> Factory => factory ??= new Factory1011();
        
        [ExcludeFromCodeCoverage]
        private class Factory1011 : Factory<SfTruncateTable, Builder>
        {
            protected override SfTruncateTable CreateErrorNode(ref LocationInfo location) => new(ref location);
            
            protected override SfTruncateTable CreateErrorNode(Sequence<PlainAtom> text) => new(text);
            
            public override Builder CreateBuilder(SfTruncateTable node) => new(node);
        }
        
        [ExcludeFromCodeCoverage]
        public SfTruncateTable Copy(bool? table = default, Option<SqlIfNotExists>? ifExists = default, SqlName? tableName = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            // table picks the keyword: true puts in the TABLE keyword, false removes it and null
            // keeps the current one. Null ifExists or tableName likewise keeps the current value,
            // and Truncate is always reused. For example, Copy(table: false) on TRUNCATE TABLE t
            // gives TRUNCATE t.
            var copy = SfEmit.Instance.CreateTruncateTable(Truncate, table switch {true => (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Table, false => Option.Empty, null => Table}, ifExists ?? IfExists, tableName ?? TableName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SfEmit.Instance.CreateTruncateTable(ctx.Apply(Truncate), ctx.Apply(Table), ctx.Apply(IfExists), ctx.Apply(TableName));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;
        
        /// <summary>
        /// Returned as Serializer.Key, so it stays tied to this node type.
        /// </summary>
        private const long uniqueKey = 637795730219785918L;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfTruncateTable>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(SfTruncateTable node, SerializerContext ctx)
            {
                ctx.Write(node.Truncate);
                // Options write their own presence, so empty members round-trip; the read order in
                // CreateObject must match.
                node.Table.Serialize(ctx);
                node.IfExists.Serialize(ctx);
                ctx.Write(node.TableName);
            }
            
            /// <summary>
            /// The trailing 0 selects the non-validating constructor.
            /// </summary>
            protected override SfTruncateTable CreateObject(SerializerContext ctx) => new(
                (SqlKeyword)ctx.Read(),
                Option<SqlKeyword>.Read(ctx),
                Option<SqlIfNotExists>.Read(ctx),
                (SqlName)ctx.Read(),
                0
            );
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfTruncateTable>
        {
            /// <summary>
            /// Null means TABLE is left as the origin has it, or not given when there is no origin.
            /// </summary>
            bool? table;
            Member<SqlIfNotExists> ifExists;
            Member<SqlName> tableName;
            
            public Builder(SfTruncateTable? origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    // table is set to true only when the origin has the keyword; otherwise it
                    // stays null, which Copy treats as keep, so an origin without TABLE keeps it
                    // absent unless Table is set to true.
                    if (origin.Table.HasValue)
                    {
                        this.table = new(origin.Table.HasValue);
                    }
                    if (origin.IfExists.HasValue)
                    {
                        ifExists.Value = origin.IfExists.Value;
                    }
                    // TableName is always copied because it is required.
                    tableName.Value = origin.TableName;
                }
            }
            
            public override int TypeId => SfConstants.TruncateTable;
            
            public bool? Table
            {
                get => table;
                set
                {
                    this.table = value;
                    SetModified();
                }
            }
            
            public SqlIfNotExists? IfExists
            {
                get => ifExists.Value;
                set => ifExists.SetValue(value, this);
            }
            
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
            
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
                => ifExists.SetBuilder(builder, this);
            
            /// <summary>
            /// The proxy reaches the ifExists field by reference through a static lambda, so
            /// changes made through it go to this builder's member.
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot() => CreateMemberProxy(this, static builder => ref builder.ifExists);
            
            public SqlName TableName
            {
                get => tableName.Value;
                // Null is rejected here even when there is an origin.
                set => tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this);
            }
            
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableName);
            
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => tableName.SetBuilder(builder, this);
            
            public MemberProxy<SqlName> GetTableNameSlot() => CreateMemberProxy(this, static builder => ref builder.tableName);
            
            protected override SfTruncateTable BuildImpl()
            {
                if (Origin is not null)
                {
                    // The existence clause falls back to the IfExists property when GetValue gives
                    // null; a null table name leaves the origin's name in place.
                    return Origin.Copy(table, ifExists.GetValue() ?? IfExists, tableName.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // A missing table name surfaces as an ArgumentNullException, which is
                        // rethrown as the builder's missing-member error.
                        return SfEmit.Instance.TruncateTable(tableName.GetValue(), table, ifExists.GetValue() ?? IfExists, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
