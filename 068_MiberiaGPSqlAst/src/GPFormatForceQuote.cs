/*
 * Defines an immutable syntax-tree node that holds a Force keyword, a Quote keyword and a
 * names-or-asterisk child, for use as an external-table format option. The public constructors
 * check the three members first and then pass them to protected constructors that store them.
 * Slots, Copy, Replace and the Serializer all visit the children in one order: Force, Quote,
 * NamesOrExpr. The Builder edits only NamesOrExpr and produces nodes through GPEmit.
 */
#nullable disable
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.GP.Sql.Ast
{
	public class GPFormatForceQuote : GPExternalTableFormatOption
    {
        public readonly SqlKeyword Force;
        public readonly GPKeyword Quote;
        public readonly GPFormatNamesOrAsterisk NamesOrExpr;

		public const string NodeName = "FormatForceQuote";
		/// <summary>
		/// Backing field for the Factory property: it stays null until the first access and is then
		/// reused.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Chaining through MemberValidation makes the null check run before any member is stored.
		/// The check returns true or throws, so the conditional always passes force on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPFormatForceQuote(SqlKeyword force, GPKeyword quote, GPFormatNamesOrAsterisk namesOrExpr) : this(MemberValidation(force, quote, namesOrExpr) ? force : null, quote, namesOrExpr, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword force, GPKeyword quote, GPFormatNamesOrAsterisk namesOrExpr)
		{
			// Reports only the first null member, in field order: with a non-null force and a null
			// quote, the exception names "Quote" even if namesOrExpr is null too.
			var memberName = force == null ? "Force" :
				quote == null ? "Quote" :
				namesOrExpr == null ? "NamesOrExpr" : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "GPFormatForceQuote must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members without validation. The Serializer uses it directly, and the int
		/// argument only makes this overload distinct from the public one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPFormatForceQuote(SqlKeyword force, GPKeyword quote, GPFormatNamesOrAsterisk namesOrExpr, int __filler) : base(0)
		{
			Force = force;
			Quote = quote;
			NamesOrExpr = namesOrExpr;
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatForceQuote(SqlKeyword force, GPKeyword quote, GPFormatNamesOrAsterisk namesOrExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(force, quote, namesOrExpr) ? force : null, quote, namesOrExpr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPFormatForceQuote(ref LocationInfo locationInfo, SqlKeyword force, GPKeyword quote, GPFormatNamesOrAsterisk namesOrExpr) : base(ref locationInfo, false)
		{
			Force = force;
			Quote = quote;
			NamesOrExpr = namesOrExpr;
		}

		/// <summary>
		/// The constructors below build error nodes from a location or raw text. They leave all
		/// three members null, so slot readers must allow for null children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPFormatForceQuote(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal GPFormatForceQuote(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal GPFormatForceQuote(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected GPFormatForceQuote(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return GPConstants.FormatForceQuote; } }

		/// <summary>
		/// Index 0 is Force, 1 is Quote and 2 is NamesOrExpr, matching SlotCount of 3. Any other
		/// index, such as 3, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Force);
				case 1: return slot.Fill(Quote);
				case 2: return slot.Fill(NamesOrExpr);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Factory<GPFormatForceQuote, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Only NamesOrExpr can be swapped, and the Force and Quote tokens are reused. Passing null
		/// keeps the current child, so a copy can never clear it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPFormatForceQuote Copy(
            GPFormatNamesOrAsterisk namesOrExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = GPEmit.Instance.CreateFormatForceQuote(
                    Force, 
                    Quote, 
                    namesOrExpr ?? NamesOrExpr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Runs the context over every child, including both keywords, and builds a fresh node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateFormatForceQuote(
                    ctx.Apply(Force),
                    ctx.Apply(Quote),
                    ctx.Apply(NamesOrExpr));
		}

		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<GPFormatForceQuote, Builder>
		{
			protected override GPFormatForceQuote CreateErrorNode(ref LocationInfo location)
			{
				return new GPFormatForceQuote(ref location);
			}

			protected override GPFormatForceQuote CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPFormatForceQuote(text);
			}

			public override Builder CreateBuilder(GPFormatForceQuote node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPFormatForceQuote>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(GPFormatForceQuote node, SerializerContext ctx)
			{
				ctx.Write(node.Force);
				ctx.Write(node.Quote);
				ctx.Write(node.NamesOrExpr);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them. It uses the unvalidated
			/// constructor, so stored nulls come back as nulls and raise no exception.
			/// </summary>
			protected override GPFormatForceQuote CreateObject(SerializerContext ctx)
			{
				return new GPFormatForceQuote((SqlKeyword)ctx.Read(), (GPKeyword)ctx.Read(), (GPFormatNamesOrAsterisk)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPFormatForceQuote>
		{
			/// <summary>
			/// Only NamesOrExpr is seeded from the origin. Force and Quote have no builder members,
			/// so they come from the origin or from GPEmit.
			/// </summary>
			public Builder(GPFormatForceQuote origin = null) : base(origin) 
			{ 
				if (origin != null)
				{
					namesOrExpr.Value = origin.NamesOrExpr;
				}
			}

			public override int TypeId { get { return GPConstants.FormatForceQuote; } }

			public GPFormatNamesOrAsterisk NamesOrExpr
			{
				get { return namesOrExpr.Value; }
				set
				{
					if (value == null) throw new ArgumentNullException("value", "NamesOrExpr value can't be null.");
					namesOrExpr.SetValue(value, this);
				}
			}
			public TBuilder GetNamesOrExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : GPFormatNamesOrAsterisk
			{
				return this.GetBuilder(factory, ref namesOrExpr);
			}

			public void SetNamesOrExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : GPFormatNamesOrAsterisk
			{
				namesOrExpr.SetBuilder(builder, this);
			}

			public MemberProxy<GPFormatNamesOrAsterisk> GetNamesOrExprSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.namesOrExpr);
			}

			/// <summary>
			/// With an origin, the result is a Copy that keeps the origin's keywords. Otherwise
			/// GPEmit builds the node from NamesOrExpr and the builder's Comments.
			/// </summary>
			protected override GPFormatForceQuote BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
                        namesOrExpr.GetValue(), 
                        CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.FormatForceQuote(
                        namesOrExpr.GetValue(), 
                        Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Turns a null-member failure from GPEmit into the builder's missing-member
					// exception, which stops an unset NamesOrExpr from surfacing as a raw
					// ArgumentNullException.
					throw GetMissingMemberException(ex);
				}
			}
			private Member<GPFormatNamesOrAsterisk> namesOrExpr;
		}

        private const long uniqueKey = 639276723827932508L;
	}
}
