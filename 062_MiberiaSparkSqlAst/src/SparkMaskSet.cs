// Added: the first commit uses this node class (SparkEmit.CreateMaskSet, SparkConstants.MaskSet, the delegate
// provider and the matchers take it) but does not hold it; written from its callers, in the form of the other generated
// node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
	/// <summary>
	/// SET MASK ... of ALTER TABLE ... ALTER COLUMN.
	/// </summary>
	public class SparkMaskSet : SqlAlterColumnAction, ISparkAst
	{
		/// <summary>
		/// The builder has no member for this keyword: Copy and the builder's origin path reuse the
		/// existing token, and a builder with no origin leaves it to SparkEmit.MaskSet.
		/// </summary>
		public readonly SqlKeyword Set;
		public readonly SparkMaskClause Mask;

		public const string NodeName = "MaskSet";

		/// <summary>
		/// Reading this field in the member constructors first runs this class's static
		/// initialization, which reads SparkLanguageServices.InitToken and so runs that type's
		/// initializer before any node is built.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, so stored nodes are matched back to this class through
		/// it.
		/// </summary>
		private const long uniqueKey = 639276723799100004L;

		/// <summary>
		/// The validation call sits in the constructor initializer, so a null member throws before
		/// the base constructor runs; the conditional only passes set through, because the call
		/// either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkMaskSet(SqlKeyword set, SparkMaskClause mask)
			: this(MemberValidation(set, mask) ? set : null, mask, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set, SparkMaskClause mask)
		{
			// Example: with set null and mask given, missing is "Set"; with both null it is still
			// "Set", because set is tested first.
			string missing =
				set == null ? "Set" :
				mask == null ? "Mask" :
				null;
			if (missing != null)
			{
				// Builder.BuildImpl catches this and turns it into its missing-member exception.
				throw new ArgumentNullException(missing, "SparkMaskSet must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only selects this overload, which stores the members without
		/// checks; the validating constructor and the serializer reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkMaskSet(SqlKeyword set, SparkMaskClause mask, int __filler)
			: base(0)
		{
			_ = InitToken;
			Set = set;
			Mask = mask;
		}

		[ExcludeFromCodeCoverage]
		internal SparkMaskSet(SqlKeyword set, SparkMaskClause mask, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(set, mask) ? set : null, mask)
		{
		}

		/// <summary>
		/// Passing false to the base marks a node built from real members, unlike the error
		/// constructors below, which pass true or the caller's flag and leave Set and Mask null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkMaskSet(ref LocationInfo locationInfo, SqlKeyword set, SparkMaskClause mask)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Set = set;
			Mask = mask;
		}

		[ExcludeFromCodeCoverage]
		protected SparkMaskSet(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// An error node holding the raw tokens of text that did not parse; NodeFactory builds it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkMaskSet(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkMaskSet(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkMaskSet(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.MaskSet;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(Set);
				case 1:
					return slot.Fill(Mask);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SparkMaskSet, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkMaskSet Copy(SparkMaskClause mask = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Example: Copy() with no arguments keeps both Set and Mask, and Copy(m) keeps Set and
			// puts m in Mask.
			var copy = SparkEmit.Instance.CreateMaskSet(Set, mask ?? Mask);
			// Passes the copy and the optional token source to TrackCopy, linking the copy to this
			// node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context in slot order, and a new node is built
			// from the results.
			return SparkEmit.Instance.CreateMaskSet(ctx.Apply(Set), ctx.Apply(Mask));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkMaskSet, Builder>
		{
			/// <summary>
			/// Both CreateErrorNode overloads go to the error constructors, so the nodes they
			/// return have null Set and Mask.
			/// </summary>
			protected override SparkMaskSet CreateErrorNode(ref LocationInfo location)
			{
				return new SparkMaskSet(ref location);
			}

			protected override SparkMaskSet CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkMaskSet(text);
			}

			public override Builder CreateBuilder(SparkMaskSet node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute lets the composition container find this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkMaskSet>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SparkMaskSet node, SerializerContext ctx)
			{
				// Set is written before Mask, the order in which CreateObject reads them back.
				ctx.Write(node.Set);
				ctx.Write(node.Mask);
			}

			protected override SparkMaskSet CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SparkMaskSet((SqlKeyword)ctx.Read(), (SparkMaskClause)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkMaskSet>
		{
			private Member<SparkMaskClause> mask;

			public Builder(SparkMaskSet origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Starts from the origin's clause, so a builder that changes nothing builds a
					// copy with the same Mask.
					mask.Value = origin.Mask;
				}
			}

			public override int TypeId => SparkConstants.MaskSet;

			public SparkMaskClause Mask
			{
				get => mask.Value;
				// Null is rejected here, so the member cannot be cleared through this property.
				set => mask.SetValue(value ?? throw new ArgumentNullException("value", "Mask value can't be null."), this);
			}

			public TBuilder GetMaskBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkMaskClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref mask);
			}

			public void SetMaskBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkMaskClause
			{
				mask.SetBuilder(builder, this);
			}

			public MemberProxy<SparkMaskClause> GetMaskSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.mask);
			}

			protected override SparkMaskSet BuildImpl()
			{
				// With an origin, the result is a tracked copy of it that uses the builder's copy
				// tracker token.
				if (Origin != null)
				{
					return Origin.Copy(mask.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SparkEmit.Instance.MaskSet(mask.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// Reports a missing member through the builder's own exception instead of the
					// raw ArgumentNullException.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
