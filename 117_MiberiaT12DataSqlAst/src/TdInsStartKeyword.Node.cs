// Added: the generated half of TdInsStartKeyword (constructors, slots, factory, serializer, builder), which the
// first commit does not hold (TdInsStartKeyword.cs holds its field, for a source generator that is not in the
// tree); written from its callers (the parser, TdEmit, the delegate provider and matchers), in the form of the
// other node classes.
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
	public partial class TdInsStartKeyword
	{
		/// <summary>
		/// Hides a NodeName inherited from the base class with the name of this node kind.
		/// </summary>
		public new const string NodeName = "InsStartKeyword";
		/// <summary>
		/// Each constructor reads this field so the static initializer, and its read of
		/// TdLanguageServices.InitToken, has run before any node exists.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276713191833287L;

		/// <summary>
		/// MemberValidation either throws or returns true, so ins always passes through the
		/// ternary. The check runs in the initializer, before the chained constructor assigns Ins.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdInsStartKeyword(TdKeyword ins) : this(MemberValidation(ins) ? ins : default, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdInsStartKeyword(TdKeyword ins, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ins) ? ins : default)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword ins)
		{
			string missingMember =
				ins == null ? "Ins" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdInsStartKeyword must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns Ins with no check. The int only separates this overload from the checked one,
		/// and Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdInsStartKeyword(TdKeyword ins, int __filler) : base(0)
		{
			_ = InitToken;
			Ins = ins;
		}

		/// <summary>
		/// Records the location as well. The false is the isError argument, so this builds a normal
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdInsStartKeyword(ref LocationInfo locationInfo, TdKeyword ins) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Ins = ins;
		}

		[ExcludeFromCodeCoverage]
		protected TdInsStartKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdInsStartKeyword(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node: passes true as isError and leaves Ins null. NodeFactory.CreateErrorNode uses
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdInsStartKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdInsStartKeyword(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.InsStartKeyword;

		/// <summary>
		/// Index 0 is Ins and any other index throws, in line with SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Ins),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdInsStartKeyword, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null ins keeps the current keyword, so Copy() rebuilds an equal node via TdEmit and
		/// passes it to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdInsStartKeyword Copy(TdKeyword ins = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdInsStartKeyword copy = TdEmit.Instance.CreateInsStartKeyword(ins ?? Ins);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs Ins through the replacer context and builds a new node from the result; this
			// node is not changed.
			return TdEmit.Instance.CreateInsStartKeyword(ctx.Apply(Ins));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdInsStartKeyword, Builder>
		{
			protected override TdInsStartKeyword CreateErrorNode(ref LocationInfo location)
			{
				return new TdInsStartKeyword(ref location);
			}

			protected override TdInsStartKeyword CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdInsStartKeyword(text);
			}

			public override Builder CreateBuilder(TdInsStartKeyword node)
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
		internal class Serializer : Compound.CompoundSerializer<TdInsStartKeyword>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdInsStartKeyword node, SerializerContext ctx)
			{
				ctx.Write(node.Ins);
			}

			protected override TdInsStartKeyword CreateObject(SerializerContext ctx)
			{
				// Reads the one child written by WriteChildren, casts it to TdKeyword and uses the
				// unchecked constructor.
				return new TdInsStartKeyword((TdKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdInsStartKeyword>
		{
			private BaseBuilder.Member<TdKeyword> insMember;

			/// <summary>
			/// Copies origin's Ins into the member when an origin is given.
			/// </summary>
			public Builder(TdInsStartKeyword origin = null) : base(origin)
			{
				if (origin != null)
				{
					insMember.Value = origin.Ins;
				}
			}

			public override int TypeId => TdConstants.InsStartKeyword;

			public TdKeyword Ins
			{
				get => insMember.Value;
				// A null value throws at set time, not at build.
				set => insMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Ins value can't be null."), this);
			}

			public TBuilder GetInsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member field is passed by ref so GetBuilder can update the stored member in
				// place.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdKeyword, TNode, TBuilder>(factory, ref insMember);
			}

			public void SetInsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdKeyword
			{
				insMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an origin, the node is built through Copy, tracked with CopyTrackerToken, and a
			/// null member falls back to the origin's Ins. Without an origin, TdEmit builds the
			/// node. An ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override TdInsStartKeyword BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(insMember.GetValue(), CopyTrackerToken);
					return TdEmit.Instance.CreateInsStartKeyword(insMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
