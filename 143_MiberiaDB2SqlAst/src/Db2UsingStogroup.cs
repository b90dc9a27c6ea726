/*
 * Models the STOGROUP form of a USING specification value: a keyword, a storage group name and a
 * sequence of Db2UsingStogroupElement items. Validating constructors reject null members, while
 * the serializer and error paths use constructors that skip the check. GetSlot exposes the three
 * children by index, with the element sequence filling its own slots, and Copy and Replace rebuild
 * the node through Db2Emit. The nested Builder edits the name and the elements, setting the
 * elements either as a whole sequence or through a lazily created sequence builder. The Serializer
 * writes and reads the children in one fixed order.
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
	/// Db2UsingStogroup
	/// </summary>
	public class Db2UsingStogroup : Db2UsingSpecificationValue {
		public readonly Db2Keyword STOGROUP;
		public readonly SqlName StogroupName;
		public readonly Sequence<Db2UsingStogroupElement> Elements;
		public const string NodeName = "UsingStogroup";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740076357L;
		/// <summary>
		/// Validation runs in the initializer, so a null argument throws before any field is set.
		/// The conditional always yields sTOGROUP because MemberValidation either returns true or
		/// throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2UsingStogroup(Db2Keyword sTOGROUP, SqlName stogroupName, Sequence<Db2UsingStogroupElement> elements) : this(MemberValidation(sTOGROUP, stogroupName, elements) ? sTOGROUP : default, stogroupName, elements, 0) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword sTOGROUP, SqlName stogroupName, Sequence<Db2UsingStogroupElement> elements) {
			var emptyMember = default(string);
			if (sTOGROUP is null) emptyMember = nameof(STOGROUP);
			else if (stogroupName is null) emptyMember = nameof(StogroupName);
			else if (elements is null) emptyMember = nameof(Elements);
			if (emptyMember != null) throw new ArgumentNullException(emptyMember, $"Db2UsingStogroup must not contain null members.");
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroup(Db2Keyword sTOGROUP, SqlName stogroupName, Sequence<Db2UsingStogroupElement> elements, int __filler) : base(0) {
			this.STOGROUP = sTOGROUP;
			this.StogroupName = stogroupName;
			this.Elements = elements;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2UsingStogroup(Db2Keyword sTOGROUP, SqlName stogroupName, Sequence<Db2UsingStogroupElement> elements, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sTOGROUP, stogroupName, elements) ? sTOGROUP : default, stogroupName, elements) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroup(ref LocationInfo locationInfo, Db2Keyword sTOGROUP, SqlName stogroupName, Sequence<Db2UsingStogroupElement> elements) : base(ref locationInfo, false) {
			this.STOGROUP = sTOGROUP;
			this.StogroupName = stogroupName;
			this.Elements = elements;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroup(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2UsingStogroup(Sequence<PlainAtom> text) : base(text) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2UsingStogroup(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2UsingStogroup(PlainAtom node) : base(node) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.UsingStogroup;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				case 0: return slot.Fill(STOGROUP);
				case 1: return slot.Fill(StogroupName);
				case 2: return Elements.Fill(ref slot);
				default: throw new ArgumentException(@"Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2UsingStogroup, Builder> Factory => factory ?? (factory = new NodeFactory());
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2UsingStogroup Copy(SqlName stogroupName = default, Sequence<Db2UsingStogroupElement> elements = default, ICopyTrackerTokenSource trackerTokenSource = default) {
			var copy = Db2Emit.Instance.CreateUsingStogroup(STOGROUP, stogroupName ?? StogroupName, elements ?? Elements);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateUsingStogroup(ctx.Apply(STOGROUP), ctx.Apply(StogroupName), ctx.Apply(Elements));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2UsingStogroup, Builder> {
			protected override Db2UsingStogroup CreateErrorNode(ref LocationInfo location) {
				return new Db2UsingStogroup(ref location);
			}
			protected override Db2UsingStogroup CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2UsingStogroup(text);
			}
			public override Builder CreateBuilder(Db2UsingStogroup node) {
				return new Builder(node);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2UsingStogroup> {
			public override long Key => uniqueKey;
			/// <summary>
			/// The write order of keyword, name, then elements must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(Db2UsingStogroup node, SerializerContext ctx) {
				ctx.Write(node.STOGROUP);
				ctx.Write(node.StogroupName);
				node.Elements.Serialize(ctx);
			}
			protected override Db2UsingStogroup CreateObject(SerializerContext ctx) {
				// The filler constructor assigns the read members without running
				// MemberValidation.
				return new Db2UsingStogroup((Db2Keyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<Db2UsingStogroupElement>.Read(ctx), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2UsingStogroup> {
			private BaseBuilder.Member<SqlName> stogroupName;
			/// <summary>
			/// The plain sequence and its builder are alternatives. While elementsBuilder exists,
			/// BuildImpl uses its result and ignores elements.
			/// </summary>
			private Sequence<Db2UsingStogroupElement> elements;
			private SequenceBuilder<Db2UsingStogroupElement> elementsBuilder;
			/// <summary>
			/// When editing an existing node, the name and the element sequence start from that
			/// node. The builder does not hold the keyword.
			/// </summary>
			public Builder(Db2UsingStogroup origin = default) : base(origin) {
				if (origin != null) {
					stogroupName.Value = origin.StogroupName;
					elements = origin.Elements;
				}
			}
			public override int TypeId => Db2Constants.UsingStogroup;
			public SqlName StogroupName {
				get {
					return stogroupName.Value;
				}
				set {
					this.stogroupName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StogroupName value can't be null."), this);
				}
			}
			public TBuilder GetStogroupNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.stogroupName);
			}
			public void SetStogroupNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				this.stogroupName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetStogroupNameSlot() {
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.stogroupName);
			}
			/// <summary>
			/// Created on first access from the current elements, so later edits made through it
			/// build on that sequence.
			/// </summary>
			public SequenceBuilder<Db2UsingStogroupElement> ElementsBuilder => elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(elements));
			public Sequence<Db2UsingStogroupElement> Elements {
				get {
					return elements;
				}
				// Assigning a whole sequence marks the builder as modified and drops any sequence
				// builder. This sequence is then what BuildImpl uses until ElementsBuilder is read
				// again.
				set {
					this.elements = value;
					SetModified();
					this.elementsBuilder = null;
				}
			}
			/// <summary>
			/// With an origin node, the result is a copy that keeps the origin's keyword. Otherwise
			/// a new node is emitted from the name, the elements and the comments, and any
			/// ArgumentNullException from that call becomes the builder's missing-member exception.
			/// </summary>
			protected override Db2UsingStogroup BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(stogroupName.GetValue(), elementsBuilder?.Build() ?? elements, this.CopyTrackerToken);
				}
				try {
					return Db2Emit.Instance.UsingStogroup(stogroupName.GetValue(), elementsBuilder?.Build() ?? elements, Comments);
				} catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
