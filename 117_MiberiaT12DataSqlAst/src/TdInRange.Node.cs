// Added: the generated half of TdInRange (constructors, slots, factory, serializer, builder), which the first
// commit does not hold (TdInRange.cs holds its fields, for a source generator that is not in the tree); written
// from its callers (the parser, TdEmit, the delegate provider and matchers), in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdInRange
	{
		/// <summary>
		/// Hides a NodeName inherited from the base class with the name of this node kind.
		/// </summary>
		public new const string NodeName = "InRange";
		/// <summary>
		/// Every constructor reads this field. That makes sure the static initializer, and with it
		/// the read of TdLanguageServices.InitToken, has run before a node is built. A type with no
		/// static constructor may otherwise put that initializer off.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// Stays null until Factory is first read, then holds the NodeFactory created there.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639276707637840571L;

		/// <summary>
		/// MemberValidation throws on the first null required member and otherwise returns true, so
		/// the ternary always passes previousExpr on. The ternary is there only so the check can
		/// run inside the constructor initializer, before the chained constructor assigns anything.
		/// Is and Not are Options and are not checked, so either may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdInRange(SqlExpr previousExpr, Option<SqlKeyword> @is, Option<SqlKeyword> @not, SqlKeyword @in, SqlPunctuator lpar, SqlExpr rangeStart, SqlKeyword @to, SqlExpr rangeEnd, SqlPunctuator rpar) : this(MemberValidation(previousExpr, @in, lpar, rangeStart, @to, rangeEnd, rpar) ? previousExpr : default, @is, @not, @in, lpar, rangeStart, @to, rangeEnd, rpar, 0)
		{
		}

		/// <summary>
		/// Runs the same check as the constructor above, but chains to the overload that also
		/// records the location passed by ref.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdInRange(SqlExpr previousExpr, Option<SqlKeyword> @is, Option<SqlKeyword> @not, SqlKeyword @in, SqlPunctuator lpar, SqlExpr rangeStart, SqlKeyword @to, SqlExpr rangeEnd, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(previousExpr, @in, lpar, rangeStart, @to, rangeEnd, rpar) ? previousExpr : default, @is, @not, @in, lpar, rangeStart, @to, rangeEnd, rpar)
		{
		}

		/// <summary>
		/// Checks the seven required members in parameter order. The ArgumentNullException names
		/// the first null one: with both Lpar and RangeEnd null, the reported parameter is Lpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr previousExpr, SqlKeyword @in, SqlPunctuator lpar, SqlExpr rangeStart, SqlKeyword @to, SqlExpr rangeEnd, SqlPunctuator rpar)
		{
			string missingMember =
				previousExpr == null ? "PreviousExpr" :
				@in == null ? "In" :
				lpar == null ? "Lpar" :
				rangeStart == null ? "RangeStart" :
				@to == null ? "To" :
				rangeEnd == null ? "RangeEnd" :
				rpar == null ? "Rpar" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdInRange must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns members with no check. The trailing int only tells this overload apart from the
		/// validating one with the same member list. Serializer.CreateObject calls it with 0, so
		/// values read back skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdInRange(SqlExpr previousExpr, Option<SqlKeyword> @is, Option<SqlKeyword> @not, SqlKeyword @in, SqlPunctuator lpar, SqlExpr rangeStart, SqlKeyword @to, SqlExpr rangeEnd, SqlPunctuator rpar, int __filler) : base(0)
		{
			_ = InitToken;
			PreviousExpr = previousExpr;
			Is = @is;
			Not = @not;
			In = @in;
			Lpar = lpar;
			RangeStart = rangeStart;
			To = @to;
			RangeEnd = rangeEnd;
			Rpar = rpar;
		}

		/// <summary>
		/// Unchecked overload that also takes a location. The false fills the same isError argument
		/// as the overload below, so this builds a normal node, not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdInRange(ref LocationInfo locationInfo, SqlExpr previousExpr, Option<SqlKeyword> @is, Option<SqlKeyword> @not, SqlKeyword @in, SqlPunctuator lpar, SqlExpr rangeStart, SqlKeyword @to, SqlExpr rangeEnd, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			_ = InitToken;
			PreviousExpr = previousExpr;
			Is = @is;
			Not = @not;
			In = @in;
			Lpar = lpar;
			RangeStart = rangeStart;
			To = @to;
			RangeEnd = rangeEnd;
			Rpar = rpar;
		}

		/// <summary>
		/// Passes isError through and assigns no members, so the required ones stay null and Is and
		/// Not stay at their default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdInRange(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds a node from raw text with no members set. NodeFactory uses it for error nodes
		/// made from text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdInRange(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always passes true as isError and assigns no members. NodeFactory.CreateErrorNode(ref
		/// location) calls this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdInRange(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdInRange(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builder.TypeId returns the same constant, so a node and its builder report the same
		/// kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.InRange;

		/// <summary>
		/// Maps each index to a child in constructor order: index 0 is PreviousExpr and index 5 is
		/// RangeStart. The optional Is and Not fill the slot through their Option instead of
		/// slot.Fill. Indexes outside 0 to 8 throw, in line with SlotCount, so adding a member
		/// means changing this switch and SlotCount together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(PreviousExpr),
				1 => Is.Fill(ref slot),
				2 => Not.Fill(ref slot),
				3 => slot.Fill(In),
				4 => slot.Fill(Lpar),
				5 => slot.Fill(RangeStart),
				6 => slot.Fill(To),
				7 => slot.Fill(RangeEnd),
				8 => slot.Fill(Rpar),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		/// <summary>
		/// The number of indexes GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 9;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		/// <summary>
		/// Creates the NodeFactory on first access and returns the cached instance after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdInRange, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each argument left null keeps this node's current value, so Copy() with no arguments
		/// rebuilds an equal node through TdEmit, and a required member can't be cleared this way.
		/// Is and Not are nullable Options: null keeps the current Option, while passing an empty
		/// Option replaces it. The new node and the token source then go to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdInRange Copy(SqlExpr previousExpr = null, Option<SqlKeyword>? @is = null, Option<SqlKeyword>? @not = null, SqlKeyword @in = null, SqlPunctuator lpar = null, SqlExpr rangeStart = null, SqlKeyword @to = null, SqlExpr rangeEnd = null, SqlPunctuator rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdInRange copy = TdEmit.Instance.CreateInRange(previousExpr ?? PreviousExpr, @is ?? Is, @not ?? Not, @in ?? In, lpar ?? Lpar, rangeStart ?? RangeStart, @to ?? To, rangeEnd ?? RangeEnd, rpar ?? Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs every child, the optional ones included, through the replacer context and
			// builds a new node from the results via TdEmit; this node is left as it was.
			return TdEmit.Instance.CreateInRange(ctx.Apply(PreviousExpr), ctx.Apply(Is), ctx.Apply(Not), ctx.Apply(In), ctx.Apply(Lpar), ctx.Apply(RangeStart), ctx.Apply(To), ctx.Apply(RangeEnd), ctx.Apply(Rpar));
		}

		/// <summary>
		/// Serves Factory: makes error nodes from a location or from text, and makes Builders
		/// seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdInRange, Builder>
		{
			protected override TdInRange CreateErrorNode(ref LocationInfo location)
			{
				return new TdInRange(ref location);
			}

			protected override TdInRange CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdInRange(text);
			}

			public override Builder CreateBuilder(TdInRange node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute lets a MEF composition container find this class as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdInRange>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the nine children in constructor order. CreateObject reads them back in that
			/// same order and casts each one, so the two must change together or a read lands on
			/// the wrong member type.
			/// </summary>
			protected override void WriteChildren(TdInRange node, SerializerContext ctx)
			{
				ctx.Write(node.PreviousExpr);
				node.Is.Serialize(ctx);
				node.Not.Serialize(ctx);
				ctx.Write(node.In);
				ctx.Write(node.Lpar);
				ctx.Write(node.RangeStart);
				ctx.Write(node.To);
				ctx.Write(node.RangeEnd);
				ctx.Write(node.Rpar);
			}

			protected override TdInRange CreateObject(SerializerContext ctx)
			{
				return new TdInRange((SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node. Each member can be given a value or a child builder,
		/// and BuildImpl turns them into a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdInRange>
		{
			private BaseBuilder.Member<SqlExpr> previousExprMember;
			private BaseBuilder.Member<SqlKeyword> isMember;
			private BaseBuilder.Member<SqlKeyword> notMember;
			private BaseBuilder.Member<SqlKeyword> inMember;
			private BaseBuilder.Member<SqlPunctuator> lparMember;
			private BaseBuilder.Member<SqlExpr> rangeStartMember;
			private BaseBuilder.Member<SqlKeyword> toMember;
			private BaseBuilder.Member<SqlExpr> rangeEndMember;
			private BaseBuilder.Member<SqlPunctuator> rparMember;

			/// <summary>
			/// Seeds the members from origin when there is one. Is and Not are set only when their
			/// Option has a value, so an empty Option leaves that member unset.
			/// </summary>
			public Builder(TdInRange origin = null) : base(origin)
			{
				if (origin != null)
				{
					previousExprMember.Value = origin.PreviousExpr;
					if (origin.Is.HasValue)
						isMember.Value = origin.Is.Value;
					if (origin.Not.HasValue)
						notMember.Value = origin.Not.Value;
					inMember.Value = origin.In;
					lparMember.Value = origin.Lpar;
					rangeStartMember.Value = origin.RangeStart;
					toMember.Value = origin.To;
					rangeEndMember.Value = origin.RangeEnd;
					rparMember.Value = origin.Rpar;
				}
			}

			public override int TypeId => TdConstants.InRange;

			public SqlExpr PreviousExpr
			{
				get => previousExprMember.Value;
				// Required member: a null value throws here, at set time, not later at build.
				set => previousExprMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PreviousExpr value can't be null."), this);
			}

			public TBuilder GetPreviousExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member field is passed by ref so GetBuilder can update the stored member in
				// place.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref previousExprMember);
			}

			public void SetPreviousExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				previousExprMember.SetBuilder(builder, this);
			}

			public SqlKeyword Is
			{
				get => isMember.Value;
				// Unlike the required members, Is takes null with no check; Not below does the
				// same.
				set => isMember.SetValue(value, this);
			}

			public TBuilder GetIsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref isMember);
			}

			public void SetIsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				isMember.SetBuilder(builder, this);
			}

			public SqlKeyword Not
			{
				get => notMember.Value;
				set => notMember.SetValue(value, this);
			}

			public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref notMember);
			}

			public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				notMember.SetBuilder(builder, this);
			}

			public SqlKeyword In
			{
				get => inMember.Value;
				set => inMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "In value can't be null."), this);
			}

			public TBuilder GetInBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref inMember);
			}

			public void SetInBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				inMember.SetBuilder(builder, this);
			}

			public SqlPunctuator Lpar
			{
				get => lparMember.Value;
				set => lparMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Lpar value can't be null."), this);
			}

			public TBuilder GetLparBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPunctuator
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPunctuator, TNode, TBuilder>(factory, ref lparMember);
			}

			public void SetLparBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPunctuator
			{
				lparMember.SetBuilder(builder, this);
			}

			public SqlExpr RangeStart
			{
				get => rangeStartMember.Value;
				set => rangeStartMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RangeStart value can't be null."), this);
			}

			public TBuilder GetRangeStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref rangeStartMember);
			}

			public void SetRangeStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				rangeStartMember.SetBuilder(builder, this);
			}

			public SqlKeyword To
			{
				get => toMember.Value;
				set => toMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "To value can't be null."), this);
			}

			public TBuilder GetToBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref toMember);
			}

			public void SetToBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				toMember.SetBuilder(builder, this);
			}

			public SqlExpr RangeEnd
			{
				get => rangeEndMember.Value;
				set => rangeEndMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RangeEnd value can't be null."), this);
			}

			public TBuilder GetRangeEndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref rangeEndMember);
			}

			public void SetRangeEndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				rangeEndMember.SetBuilder(builder, this);
			}

			public SqlPunctuator Rpar
			{
				get => rparMember.Value;
				set => rparMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Rpar value can't be null."), this);
			}

			public TBuilder GetRparBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPunctuator
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPunctuator, TNode, TBuilder>(factory, ref rparMember);
			}

			public void SetRparBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPunctuator
			{
				rparMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an origin, the node is built through Copy, so the result is tracked with
			/// CopyTrackerToken. In that path a null required member falls back to the origin's
			/// value, but Is and Not arrive as non-null Options and always replace the origin's.
			/// Without an origin, TdEmit gets the values as they stand.
			/// </summary>
			protected override TdInRange BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(previousExprMember.GetValue(), Option.New(isMember.GetValue()), Option.New(notMember.GetValue()), inMember.GetValue(), lparMember.GetValue(), rangeStartMember.GetValue(), toMember.GetValue(), rangeEndMember.GetValue(), rparMember.GetValue(), CopyTrackerToken);
					return TdEmit.Instance.CreateInRange(previousExprMember.GetValue(), Option.New(isMember.GetValue()), Option.New(notMember.GetValue()), inMember.GetValue(), lparMember.GetValue(), rangeStartMember.GetValue(), toMember.GetValue(), rangeEndMember.GetValue(), rparMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					// Any ArgumentNullException raised while building is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
