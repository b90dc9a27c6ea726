/*
 * Wraps a single column name as one item in the comma-separated ColumnNames sequence of
 * SqlRecursiveSearchOrder. It follows the same pattern of validated construction, slot access,
 * copying, serialization and builder. The validating constructors throw ArgumentNullException when
 * ColumnName is null, while the serializer rebuilds nodes through the unvalidated filler
 * constructor. GetSlot exposes exactly one slot, at index 0. The Builder edits ColumnName and
 * builds either by copying its origin or, with no origin, by passing only the name to SqlEmit,
 * with no comments argument.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// AstType and Builder.TypeId both return SqlConstants.SearchOderName.
    /// </summary>
    public class SqlSearchOderName : SqlCompound
    {
        #region Children

        /// <summary>
        /// ColumnName child (SqlName node)
        /// </summary>
        public readonly SqlName ColumnName;
        #endregion

        /// <summary>
        /// Node's name (SearchOderName)
        /// </summary>
        public const string NodeName = "SearchOderName";
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal SqlSearchOderName(SqlName columnName) : this(MemberValidation(columnName)? columnName: null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName)
        {
            // With a single child, the only possible reported parameter name is "ColumnName".
            string nullMember = columnName == null? "ColumnName": null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlSearchOderName must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SqlSearchOderName(SqlName columnName, int __filler) : base(0)
        {
            this.ColumnName = columnName;
        }
        [ExcludeFromCodeCoverage]
        internal SqlSearchOderName(SqlName columnName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName)? columnName: null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSearchOderName(ref LocationInfo locationInfo, SqlName columnName) : base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
        }
        /// <summary>
        /// Sets no child, so ColumnName stays null and the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSearchOderName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSearchOderName(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes isError as true to the base; together with the text constructor above, this is
        /// what NodeFactory uses for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSearchOderName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSearchOderName(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SearchOderName;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot; any other index throws, which matches SlotCount
            // returning 1.
            switch(index)
            {
                case 0:
                    return slot.Fill(this.ColumnName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSearchOderName, Builder> Factory
        {
            get
            {
                // The NodeFactory is created only while the field is null and is reused
                // afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public SqlSearchOderName Copy(SqlName columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlSearchOderName copy = SqlEmit.Instance.CreateSearchOderName(columnName ?? this.ColumnName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the single child through ctx.Apply before creating the replacement node.
            return SqlEmit.Instance.CreateSearchOderName(ctx.Apply<SqlName>(this.ColumnName));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSearchOderName, Builder>
        {
            protected override SqlSearchOderName CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSearchOderName(ref location);
            }
            protected override SqlSearchOderName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSearchOderName(text);
            }
            public override Builder CreateBuilder(SqlSearchOderName node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlSearchOderName>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SqlSearchOderName node, SerializerContext ctx)
            {
                // Writes the one child; CreateObject reads exactly one value back and casts it to
                // SqlName.
                ctx.Write(node.ColumnName);
            }
            protected override SqlSearchOderName CreateObject(SerializerContext ctx)
            {
                // Going through the filler constructor means a null name read from the stream is
                // not rejected here.
                return new SqlSearchOderName((SqlName)((object)ctx.Read()), 0);
            }
        }
        /// <summary>
        /// ColumnName is the only member; it can be set directly or through a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSearchOderName>
        {
            Member<SqlName> columnName;
            public Builder(SqlSearchOderName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Preloads the origin's name so that an unmodified builder copies the same
                    // node.
                    this.columnName.Value = origin.ColumnName;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SqlConstants.SearchOderName;
                }
            }
            public SqlName ColumnName
            {
                get
                {
                    return this.columnName.Value;
                }
                set
                {
                    // Null is rejected with ArgumentNullException before SetValue runs, so the
                    // name cannot be cleared through this property.
                    this.columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
                }
            }
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Delegates to the base GetBuilder on the columnName field, with the factory
                // choosing the builder type.
                return this.GetBuilder(factory, ref this.columnName);
            }
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                // The lambda returns the field by reference, so the proxy works on this builder's
                // own columnName field.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.columnName);
            }
            protected override SqlSearchOderName BuildImpl()
            {
                if (Origin != null)
                {
                    // Reads the name through GetValue and copies the origin with it.
                    return Origin.Copy(this.columnName.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, only the name goes to SqlEmit; the builder's comments
                        // are not passed.
                        return SqlEmit.Instance.SearchOderName(this.columnName.GetValue());
                    }
                    catch(ArgumentNullException e)
                    {
                        // An ArgumentNullException raised while creating the node is rethrown in
                        // the form produced by GetMissingMemberException.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        /// <summary>
        /// Value returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486367048L;
    }
}
