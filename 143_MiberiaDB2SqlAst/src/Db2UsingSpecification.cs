/*
 * Represents a DB2 USING clause as an immutable syntax node made of a keyword and a
 * Db2UsingSpecificationValue, and serves as an index option through the interfaces it implements.
 * Public construction goes through validating constructors, while the serializer and the error
 * paths use constructors that skip validation. GetSlot and SlotCount expose the two children by
 * index, and Copy and Replace rebuild the node through Db2Emit. The nested Builder edits the value
 * before producing either a copy or a new node. The Serializer writes and reads the children in
 * one fixed order.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Db2UsingSpecification
	/// </summary>
	public class Db2UsingSpecification : Db2Compound, ISqlCreateIndexOption, IDb2PartitionByIndexElementOption {
		public readonly SqlKeyword Using;
		public readonly Db2UsingSpecificationValue Value;
		public const string NodeName = "UsingSpecification";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740074031L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2UsingSpecification(SqlKeyword @using, Db2UsingSpecificationValue value) : this(MemberValidation(@using, value) ? @using : default, value, 0) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @using, Db2UsingSpecificationValue value) {
			var emptyMember = default(string);
			if (@using is null) emptyMember = nameof(Using);
			else if (value is null) emptyMember = nameof(Value);
			if (emptyMember != null) throw new ArgumentNullException(emptyMember, $"Db2UsingSpecification must not contain null members.");
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecification(SqlKeyword @using, Db2UsingSpecificationValue value, int __filler) : base(0) {
			this.Using = @using;
			this.Value = value;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2UsingSpecification(SqlKeyword @using, Db2UsingSpecificationValue value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@using, value) ? @using : default, value) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecification(ref LocationInfo locationInfo, SqlKeyword @using, Db2UsingSpecificationValue value) : base(ref locationInfo, false) {
			this.Using = @using;
			this.Value = value;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2UsingSpecification(Sequence<PlainAtom> text) : base(text) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2UsingSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingSpecification(PlainAtom node) : base(node) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.UsingSpecification;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				case 0: return slot.Fill(Using);
				case 1: return slot.Fill(Value);
				default: throw new ArgumentException(@"Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2UsingSpecification, Builder> Factory => factory ?? (factory = new NodeFactory());
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2UsingSpecification Copy(Db2UsingSpecificationValue value = default, ICopyTrackerTokenSource trackerTokenSource = default) {
			var copy = Db2Emit.Instance.CreateUsingSpecification(Using, value ?? Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateUsingSpecification(ctx.Apply(Using), ctx.Apply(Value));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2UsingSpecification, Builder> {
			protected override Db2UsingSpecification CreateErrorNode(ref LocationInfo location) {
				return new Db2UsingSpecification(ref location);
			}
			protected override Db2UsingSpecification CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2UsingSpecification(text);
			}
			public override Builder CreateBuilder(Db2UsingSpecification node) {
				return new Builder(node);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2UsingSpecification> {
			public override long Key => uniqueKey;
			/// <summary>
			/// Children are written as Using, then Value. CreateObject reads them back in that same
			/// order, so the two must change together.
			/// </summary>
			protected override void WriteChildren(Db2UsingSpecification node, SerializerContext ctx) {
				ctx.Write(node.Using);
				ctx.Write(node.Value);
			}
			protected override Db2UsingSpecification CreateObject(SerializerContext ctx) {
				// Uses the filler constructor, which assigns the read members without running
				// MemberValidation.
				return new Db2UsingSpecification((SqlKeyword)ctx.Read(), (Db2UsingSpecificationValue)ctx.Read(), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2UsingSpecification> {
			private BaseBuilder.Member<Db2UsingSpecificationValue> value;
			/// <summary>
			/// The builder tracks only Value. When editing an existing node, it starts from that
			/// node's Value.
			/// </summary>
			public Builder(Db2UsingSpecification origin = default) : base(origin) {
				if (origin != null) {
					value.Value = origin.Value;
				}
			}
			public override int TypeId => Db2Constants.UsingSpecification;
			public Db2UsingSpecificationValue Value {
				get {
					return value.Value;
				}
				set {
					this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
				}
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2UsingSpecificationValue where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.value);
			}
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2UsingSpecificationValue {
				this.value.SetBuilder(builder, this);
			}
			public MemberProxy<Db2UsingSpecificationValue> GetValueSlot() {
				return CreateMemberProxy<Builder, Db2UsingSpecificationValue>(this, builder => ref builder.value);
			}
			/// <summary>
			/// With an origin node, the result is a copy that keeps the origin's Using keyword.
			/// Otherwise a new node is emitted from the value and the comments, and any
			/// ArgumentNullException from that call is rethrown as the builder's missing-member
			/// exception.
			/// </summary>
			protected override Db2UsingSpecification BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(value.GetValue(), this.CopyTrackerToken);
				}
				try {
					return Db2Emit.Instance.UsingSpecification(value.GetValue(), Comments);
				} catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
