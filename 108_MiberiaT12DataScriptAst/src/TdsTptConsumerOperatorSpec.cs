/*
 * Holds a parsed node with five children in a fixed order: an opening punctuator, a required
 * Literal, two optional parts (InstantCount, AssignmentList) and a closing punctuator. The
 * internal constructors check for nulls through MemberValidation and then chain to protected
 * constructors that store the fields, while the error-node constructors leave every child unset.
 * GetSlot, the Serializer and Replace all walk the children in the same order 0 to 4, so a change
 * to one must be mirrored in the others. The nested Builder edits only the three inner members and
 * produces a node either by copying an origin node or through TdsEmit.
 */
namespace Miberia.T12Data.Script.Ast {
	public class TdsTptConsumerOperatorSpec : TdsCompound, ITptAst {
		public readonly TdsPunctuator Lpar;
		public readonly TdsTptProducerOperatorName Literal;
		public readonly Zenletia.Common.AST.Option<TdsTptBracketCount> InstantCount;
		public readonly Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList> AssignmentList;
		public readonly TdsPunctuator Rpar;
		public const string NodeName = "TptConsumerOperatorSpec";
		private static NodeFactory? factory;
		private const long uniqueKey = 639276723739151811L;

		/// <summary>
		/// Validation runs inside the this(...) argument list, so it happens before the chained
		/// constructor stores anything. The ternary always yields lpar because MemberValidation
		/// either returns true or throws. The two Option members are not checked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptConsumerOperatorSpec(TdsPunctuator lpar, TdsTptProducerOperatorName literal, Zenletia.Common.AST.Option<TdsTptBracketCount> instantCount, Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList> assignmentList, TdsPunctuator rpar) : this(MemberValidation(lpar, literal, rpar) ? lpar : default!, literal, instantCount, assignmentList, rpar, __filler: default) {
		}

		/// <summary>
		/// Only the first null in the order Lpar, Literal, Rpar is reported. For example, with lpar
		/// set and both literal and rpar null, the exception names "Literal".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsPunctuator lpar, TdsTptProducerOperatorName literal, TdsPunctuator rpar) {
			var n = lpar is null? nameof(Lpar) : literal is null? nameof(Literal) : rpar is null? nameof(Rpar) : default;
			if (n is not null) {
				throw new System.ArgumentNullException(n, "TdsTptConsumerOperatorSpec must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The extra __filler parameter gives this constructor a signature distinct from the
		/// validating internal one. Calls that pass __filler therefore store the members without
		/// any null check, which is how the Serializer rebuilds nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptConsumerOperatorSpec(TdsPunctuator lpar, TdsTptProducerOperatorName literal, Zenletia.Common.AST.Option<TdsTptBracketCount> instantCount, Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList> assignmentList, TdsPunctuator rpar, int __filler = default) : base(0) {
			this.Lpar = lpar;
			Literal = literal;
			InstantCount = instantCount;
			AssignmentList = assignmentList;
			this.Rpar = rpar;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptConsumerOperatorSpec(TdsPunctuator lpar, TdsTptProducerOperatorName literal, Zenletia.Common.AST.Option<TdsTptBracketCount> instantCount, Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList> assignmentList, TdsPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, literal, rpar) ? lpar : default!, literal, instantCount, assignmentList, rpar) {
		}

		/// <summary>
		/// This is the location-carrying counterpart of the constructor above. It passes false to
		/// the base, so the node is not marked as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptConsumerOperatorSpec(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsPunctuator lpar, TdsTptProducerOperatorName literal, Zenletia.Common.AST.Option<TdsTptBracketCount> instantCount, Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList> assignmentList, TdsPunctuator rpar) : base(ref locationInfo, false) {
			this.Lpar = lpar;
			Literal = literal;
			InstantCount = instantCount;
			AssignmentList = assignmentList;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Only the base state is set here; every child field keeps its default null or empty
		/// value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptConsumerOperatorSpec(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		/// <summary>
		/// This builds an error node from raw atom text, which is how NodeFactory recovers when the
		/// children could not be parsed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptConsumerOperatorSpec(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// Passing true marks the node as an error at the given location. NodeFactory uses this
		/// constructor for error nodes, so all children stay unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptConsumerOperatorSpec(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptConsumerOperatorSpec(Zenletia.Common.AST.PlainAtom node) : base(node) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptConsumerOperatorSpec;

		/// <summary>
		/// The optional members fill the slot through their Option's own Fill instead of slot.Fill.
		/// Any index outside 0 to 4 throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			return index switch {
				0 => slot.Fill(Lpar),
				1 => slot.Fill(Literal),
				2 => InstantCount.Fill(ref slot),
				3 => AssignmentList.Fill(ref slot),
				4 => slot.Fill(Rpar),
				_ => throw new System.ArgumentException("Index out of bounds"),
			};
		}

		/// <summary>
		/// This count must equal the number of non-throwing cases in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;
		/// <summary>
		/// The NodeFactory is created on first access and reused after that.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdsTptConsumerOperatorSpec, Builder> Factory => factory ??= new NodeFactory();

		/// <summary>
		/// A null literal keeps this node's Literal. The Option arguments are wrapped in Nullable
		/// so that "not passed" (null) differs from an explicitly passed empty Option, which clears
		/// that member. Lpar and Rpar are always taken from this node. TrackCopy then links the new
		/// node to this one using the optional token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTptConsumerOperatorSpec Copy(TdsTptProducerOperatorName? literal = default, System.Nullable<Zenletia.Common.AST.Option<TdsTptBracketCount>> instantCount = default, System.Nullable<Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList>> assignmentList = default, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default) {
			var newNode = TdsEmit.Instance.CreateTptConsumerOperatorSpec(Lpar, literal ?? this.Literal, instantCount.HasValue? instantCount.Value : this.InstantCount, assignmentList.HasValue? assignmentList.Value : this.AssignmentList, Rpar);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Each child, including both punctuators, goes through ctx.Apply in slot order, and the
		/// result is a freshly emitted node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return TdsEmit.Instance.CreateTptConsumerOperatorSpec(ctx.Apply(Lpar)!, ctx.Apply(Literal)!, ctx.Apply(InstantCount)!, ctx.Apply(AssignmentList)!, ctx.Apply(Rpar)!);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdsTptConsumerOperatorSpec, Builder> {
			protected override TdsTptConsumerOperatorSpec CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new TdsTptConsumerOperatorSpec(ref location);
			}

			protected override TdsTptConsumerOperatorSpec CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
				return new TdsTptConsumerOperatorSpec(text);
			}

			public override Builder CreateBuilder(TdsTptConsumerOperatorSpec node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute lets the serialization system discover this delegate as an
		/// ISerializerDelegate. Key identifies this node type in serialized data.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTptConsumerOperatorSpec> {
			public override long Key => uniqueKey;

			/// <summary>
			/// Children are written in slot order, and CreateObject must read them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(TdsTptConsumerOperatorSpec node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write(node.Lpar);
				ctx.Write(node.Literal);
				node.InstantCount.Serialize(ctx);
				node.AssignmentList.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// This uses the __filler constructor, so deserialized members skip null validation.
			/// </summary>
			protected override TdsTptConsumerOperatorSpec CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new TdsTptConsumerOperatorSpec((TdsPunctuator)ctx.Read(), (TdsTptProducerOperatorName)ctx.Read(), Zenletia.Common.AST.Option<TdsTptBracketCount>.Read(ctx), Zenletia.Common.AST.Option<TdsTptAttributeAssignmentList>.Read(ctx), (TdsPunctuator)ctx.Read(), __filler: default);
			}
		}

		/// <summary>
		/// The builder keeps editable state only for Literal, InstantCount and AssignmentList. The
		/// punctuators cannot be set here and come from the origin when copying.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptConsumerOperatorSpec> {
			private Zenletia.Common.AST.BaseBuilder.Member<TdsTptProducerOperatorName> literal;
			private Zenletia.Common.AST.BaseBuilder.Member<TdsTptBracketCount> instantCount;
			private Zenletia.Common.AST.BaseBuilder.Member<TdsTptAttributeAssignmentList> assignmentList;
			/// <summary>
			/// When an origin is given, its members seed the builder. Optional members are copied
			/// only when present, so an absent one stays unset.
			/// </summary>
			public Builder(TdsTptConsumerOperatorSpec? origin = default) : base(origin) {
				if (origin is not null) {
					literal.Value = origin.Literal;
					if (origin.InstantCount.HasValue) {
						instantCount.Value = origin.InstantCount.Value;
					}
					if (origin.AssignmentList.HasValue) {
						assignmentList.Value = origin.AssignmentList.Value;
					}
				}
			}

			public override int TypeId => TdsConstants.TptConsumerOperatorSpec;

			public TdsTptProducerOperatorName Literal {
				get => literal.Value;
				// Literal is required, so null throws. The optional members below accept null
				// instead.
				set => literal.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Literal value can't be null."), this);
			}

			public TBuilder GetLiteralBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptProducerOperatorName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref literal);

			public void SetLiteralBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsTptProducerOperatorName {
				literal.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<TdsTptProducerOperatorName> GetLiteralSlot() {
				return CreateMemberProxy(this, builder => ref builder.literal);
			}

			public TdsTptBracketCount? InstantCount {
				get => instantCount.Value;
				set => instantCount.SetValue(value, this);
			}

			public TBuilder GetInstantCountBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptBracketCount where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref instantCount);
			public TdsTptBracketCount.Builder GetInstantCountBuilder() => GetInstantCountBuilder(TdsTptBracketCount.Factory);


			public void SetInstantCountBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsTptBracketCount {
				instantCount.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<TdsTptBracketCount> GetInstantCountSlot() {
				return CreateMemberProxy(this, builder => ref builder.instantCount);
			}

			public TdsTptAttributeAssignmentList? AssignmentList {
				get => assignmentList.Value;
				set => assignmentList.SetValue(value, this);
			}

			public TBuilder GetAssignmentListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptAttributeAssignmentList where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref assignmentList);
			public TdsTptAttributeAssignmentList.Builder GetAssignmentListBuilder() => GetAssignmentListBuilder(TdsTptAttributeAssignmentList.Factory);


			public void SetAssignmentListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsTptAttributeAssignmentList {
				assignmentList.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<TdsTptAttributeAssignmentList> GetAssignmentListSlot() {
				return CreateMemberProxy(this, builder => ref builder.assignmentList);
			}

			/// <summary>
			/// With an origin, the node is built by Copy, and a nested builder's result takes
			/// precedence over a stored value. Because each optional member is wrapped by
			/// Option.New, Copy always sees HasValue and replaces that member rather than keeping
			/// the origin's. A null Literal keeps the origin's value. Without an origin, TdsEmit
			/// creates the node, and a missing required member surfaces as an
			/// ArgumentNullException, which GetMissingMemberException rethrows.
			/// </summary>
			protected override TdsTptConsumerOperatorSpec BuildImpl() {
				if (Origin is not null) {
					return Origin.Copy(literal: this.literal.GetValue(), instantCount: Zenletia.Common.AST.Option.New((instantCount.Builder?.Build()) ?? instantCount.Value), assignmentList: Zenletia.Common.AST.Option.New((assignmentList.Builder?.Build()) ?? assignmentList.Value), trackerTokenSource: CopyTrackerToken);
				}
				try { return TdsEmit.Instance.TptConsumerOperatorSpec(this.literal.GetValue(), (instantCount.Builder?.Build()) ?? instantCount.Value, (assignmentList.Builder?.Build()) ?? assignmentList.Value, comments: Comments); } catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
