using System;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// The main AST node representing a <c>MultipleColumnsPartitioning</c> node of the <c>Td</c> dialect.
    /// </summary>
    public class TdMultipleColumnsPartitioning : TdColumnsPartitioning
    {
        /// <summary>
        /// Gets the value of the <c>MultipleColumns</c> member.
        /// </summary>
		public readonly TdMultipleColumns MultipleColumns;


        /// <summary>
        /// The name of this node.
        /// </summary>
        public const string NodeName = "MultipleColumnsPartitioning";

        /// <summary>
        /// The <see cref="global::Zenletia.Common.AST.Factory{T,U}"/> instance for <see cref="TdMultipleColumnsPartitioning"/> nodes.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<TdMultipleColumnsPartitioning, Builder> Factory
		{
			// The factory is created on first access and then reused by every later caller of this
			// property.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key. It must stay distinct from the keys of the other
        /// exported serializer delegates, including the one in TdMultipleColumns, so that records
        /// of each type can be told apart.
        /// </summary>
        private const long uniqueKey = 639276723624138559L;
        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning"/> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdMultipleColumnsPartitioning(TdMultipleColumns multipleColumns)
			: this(MemberValidation(multipleColumns) ? multipleColumns : null, 0)
		{
		}

        /// <summary>
        ///  ensures integrity of this node during construction.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdMultipleColumns multipleColumns)
		{
			// The single member is checked, and a null value throws with the name
			// "MultipleColumns". This happens before the base constructor runs.
			string missingMemberName = multipleColumns == null ? nameof(MultipleColumns) : null;
			if (missingMemberName != null) {
				throw new ArgumentNullException(missingMemberName, $"{nameof(TdMultipleColumnsPartitioning)} must not contain null members.");
			}
			// Always true when reached, so the caller's ternary never substitutes null.
			return true;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning" /> class, including filler to avoid collision with constructors generated from the grammar.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdMultipleColumnsPartitioning(TdMultipleColumns multipleColumns, int __filler)
            : base(0)
        {
			// The field is assigned without a check. The deserializer reaches this constructor
			// directly, so a null read from data is not rejected here.
			MultipleColumns = multipleColumns;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning"/> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdMultipleColumnsPartitioning(TdMultipleColumns multipleColumns, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(multipleColumns) ? multipleColumns : null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning" /> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdMultipleColumnsPartitioning(ref global::Zenletia.Common.AST.LocationInfo locationInfo, TdMultipleColumns multipleColumns)
            : base(ref locationInfo, false)
        {
			MultipleColumns = multipleColumns;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning" /> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdMultipleColumnsPartitioning(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning"/> class, representing an error.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdMultipleColumnsPartitioning(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning" /> class representing an error node.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdMultipleColumnsPartitioning(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning" /> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdMultipleColumnsPartitioning(global::Zenletia.Common.AST.PlainAtom node)
            : base(node) { }


        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.MultipleColumnsPartitioning; } }

        /// <summary>
        ///  gets slot at <paramref name="index"/>.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			// Index 0 is the only slot, matching SlotCount 1. The whole column list sits inside
			// the one TdMultipleColumns child.
			switch (index) {
				case 0:
					return slot.Fill(MultipleColumns);
				default:
					// Any index other than 0 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }


        /// <summary>
        ///  creates a copy of this node by overriding individual members with new values.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdMultipleColumnsPartitioning Copy(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> columnNames = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The column list is replaced in the nested node, and the nested node's Lpar and Rpar
			// are kept. The same token source is passed down, so both the nested copy and this
			// copy are tracked. A null columnNames keeps the current list.
			var copy = TdEmit.Instance.CreateMultipleColumnsPartitioning(this.MultipleColumns.Copy(columnNames, trackerTokenSource));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Only the single child is passed to the replacer. Its result goes to TdEmit, which
			// applies that factory's own handling of a null child.
			return TdEmit.Instance.CreateMultipleColumnsPartitioning(ctx.Apply(MultipleColumns));
		}

        /// <summary>
        /// Represents the <see cref="global::Zenletia.Common.AST.Factory{TAst,TBuilder}" /> for <see cref="TdMultipleColumnsPartitioning"/> AST node.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TdMultipleColumnsPartitioning, Builder>
        {
            /// <inheritdoc />
            protected override TdMultipleColumnsPartitioning CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new TdMultipleColumnsPartitioning(ref location);
            }

            /// <inheritdoc />
            protected override TdMultipleColumnsPartitioning CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdMultipleColumnsPartitioning(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(TdMultipleColumnsPartitioning node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Represents the <see cref="global::Zenletia.Common.Serialization.ISerializerDelegate" /> for <see cref="TdMultipleColumnsPartitioning"/> AST node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TdMultipleColumnsPartitioning>
        {
            /// <inheritdoc />
            public override long Key { get { return uniqueKey; } }

            /// <inheritdoc />
            protected override void WriteChildren(TdMultipleColumnsPartitioning node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
				// Exactly one child is written. CreateObject must read exactly one in return.
				ctx.Write(node.MultipleColumns);
            }

            /// <inheritdoc />
            protected override TdMultipleColumnsPartitioning CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The child is cast straight to TdMultipleColumns. The filler constructor skips
                // the null check that the internal constructors apply.
                return new TdMultipleColumnsPartitioning((TdMultipleColumns)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents the <see cref="global::Zenletia.Common.AST.IBuilder{TNode}" /> for <see cref="TdMultipleColumnsPartitioning"/> AST node.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdMultipleColumnsPartitioning>
        {
			private global::Zenletia.Common.AST.BaseBuilder.Member<TdMultipleColumns> multipleColumns;

            /// <summary>
            /// Initializes a new instance of the <see cref="TdMultipleColumnsPartitioning.Builder"/> class.
            /// </summary>
            public Builder(TdMultipleColumnsPartitioning origin = null) : base(origin)
            {
                if (origin is null) return;
				// The origin's child is placed straight into Value instead of going through the
				// MultipleColumns setter, which calls SetValue with this builder.
				this.multipleColumns.Value = origin.MultipleColumns;
            }

            /// <inheritdoc />
            public override int TypeId { get { return TdConstants.MultipleColumnsPartitioning; } }

            /// <summary>
            /// Gets or sets the child <c>MultipleColumns</c> of the <c>MultipleColumnsPartitioning</c> node.
            /// </summary>
			public TdMultipleColumns MultipleColumns
            {
                get { return multipleColumns.Value; }
                // A null child is rejected at assignment time rather than being left for BuildImpl
                // to detect.
                set { multipleColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(MultipleColumns)} value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder for child member <c>MultipleColumns</c> associated to this builder. 
            /// </summary>
            public TBuilder GetMultipleColumnsBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdMultipleColumns where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder<TdMultipleColumns, TNode, TBuilder>(factory, ref this.multipleColumns);

            /// <summary>
            /// Gets the builder for child member <c>MultipleColumns</c> associated to this builder. 
            /// </summary>
            public TdMultipleColumns.Builder GetMultipleColumnsBuilder() => GetMultipleColumnsBuilder<TdMultipleColumns, TdMultipleColumns.Builder>(TdMultipleColumns.Factory);

            /// <summary>
            /// Sets a new builder <paramref name="builder"/> for child member <c>MultipleColumns</c>.
            /// </summary>
            public void SetMultipleColumnsBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdMultipleColumns => this.multipleColumns.SetBuilder(builder, this);

            /// <summary>
            /// Gets a proxy permitting assignment of the builder.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<TdMultipleColumns> GetMultipleColumnsSlot() => CreateMemberProxy<Builder, TdMultipleColumns>(this, (Builder b) => ref b.multipleColumns);

            /// <inheritdoc />
			protected override TdMultipleColumnsPartitioning BuildImpl()
            {
                // Unlike TdMultipleColumns.Builder, there is no Origin branch here. The node is
                // always created anew through TdEmit and never through Copy.
                try
                {
                    // A child builder, when present, wins over the stored value. The value is used
                    // only when no builder was set or obtained.
                    return TdEmit.Instance.MultipleColumnsPartitioning(this.multipleColumns.Builder?.Build() ?? this.multipleColumns.Value);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException, for example from a builder with no child set, is
                    // turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }    
    }
}
