// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// The FROM part of an IMPORT: the number of the first record to import.
	/// </summary>
	public class TdsCommonImportFrom : TdsCommonImportPart
	{
		public readonly TdsKeyword From;
		public readonly TdsLiteral FromValue;
		/// <summary>
		/// Hides the base class's NodeName with this node's own name.
		/// </summary>
		public new const string NodeName = "CommonImportFrom";
		private static readonly Nil InitToken = TdsLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// The serializer returns this as its Key. Each node class in these files carries a
		/// different constant.
		/// </summary>
		private const long uniqueKey = 639276790214804724L;

		[ExcludeFromCodeCoverage]
		internal TdsCommonImportFrom(TdsKeyword @from, TdsLiteral fromValue) : this(MemberValidation(@from, fromValue) ? @from : default, fromValue, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdsCommonImportFrom(TdsKeyword @from, TdsLiteral fromValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@from, fromValue) ? @from : default, fromValue)
		{
		}

		/// <summary>
		/// Members are checked in declaration order, and only the first null one is named. With
		/// both members null, the exception names From.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword @from, TdsLiteral fromValue)
		{
			string missingMember =
				@from == null ? "From" :
				fromValue == null ? "FromValue" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdsCommonImportFrom must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores both members without a null check. The validating internal constructor and the
		/// serializer's CreateObject both end here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportFrom(TdsKeyword @from, TdsLiteral fromValue, int __filler) : base(0)
		{
			// Reading the static field makes sure this class's static initializer has run before
			// the node exists, and with it the read of TdsLanguageServices.InitToken.
			_ = InitToken;
			From = @from;
			FromValue = fromValue;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportFrom(ref LocationInfo locationInfo, TdsKeyword @from, TdsLiteral fromValue) : base(ref locationInfo, false)
		{
			_ = InitToken;
			From = @from;
			FromValue = fromValue;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportFrom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportFrom(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor: it passes isError true to the base and leaves From and FromValue
		/// null. NodeFactory uses it for an error at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportFrom(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportFrom(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.CommonImportFrom;

		/// <summary>
		/// Slot indexes must agree with SlotCount 2. Index 0 is From, 1 is FromValue, and any other
		/// index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(From),
				1 => slot.Fill(FromValue),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdsLanguageServices.Instance;

		/// <summary>
		/// The factory is made on first access, and the same instance is returned after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsCommonImportFrom, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps this node's member, so Copy(fromValue: x) replaces only the
		/// literal. The copy comes from TdsEmit and is then linked to this node through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsCommonImportFrom Copy(TdsKeyword @from = null, TdsLiteral fromValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsCommonImportFrom copy = TdsEmit.Instance.CreateCommonImportFrom(@from ?? From, fromValue ?? FromValue);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from each child passed through ctx.Apply, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateCommonImportFrom(ctx.Apply(From), ctx.Apply(FromValue));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsCommonImportFrom, Builder>
		{
			protected override TdsCommonImportFrom CreateErrorNode(ref LocationInfo location)
			{
				return new TdsCommonImportFrom(ref location);
			}

			protected override TdsCommonImportFrom CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsCommonImportFrom(text);
			}

			public override Builder CreateBuilder(TdsCommonImportFrom node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so a composition container can discover
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsCommonImportFrom>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsCommonImportFrom node, SerializerContext ctx)
			{
				ctx.Write(node.From);
				ctx.Write(node.FromValue);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them, From then FromValue.
			/// Changing the order on one side only would cast the wrong value. The filler
			/// constructor stores them as read.
			/// </summary>
			protected override TdsCommonImportFrom CreateObject(SerializerContext ctx)
			{
				return new TdsCommonImportFrom((TdsKeyword)ctx.Read(), (TdsLiteral)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsCommonImportFrom>
		{
			private BaseBuilder.Member<TdsKeyword> fromMember;
			private BaseBuilder.Member<TdsLiteral> fromValueMember;

			/// <summary>
			/// An existing node seeds both members, so building without changes reproduces its
			/// children.
			/// </summary>
			public Builder(TdsCommonImportFrom origin = null) : base(origin)
			{
				if (origin != null)
				{
					fromMember.Value = origin.From;
					fromValueMember.Value = origin.FromValue;
				}
			}

			public override int TypeId => TdsConstants.CommonImportFrom;

			public TdsKeyword From
			{
				get => fromMember.Value;
				set => fromMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "From value can't be null."), this);
			}

			public TBuilder GetFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeyword, TNode, TBuilder>(factory, ref fromMember);
			}

			public void SetFromBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsKeyword
			{
				fromMember.SetBuilder(builder, this);
			}

			public TdsLiteral FromValue
			{
				get => fromValueMember.Value;
				set => fromValueMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FromValue value can't be null."), this);
			}

			public TBuilder GetFromValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteral, TNode, TBuilder>(factory, ref fromValueMember);
			}

			public void SetFromValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteral
			{
				fromValueMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an Origin, Copy's null fallback means a member whose GetValue returns null
			/// keeps the origin's value. Without an Origin, both values go straight to TdsEmit. An
			/// ArgumentNullException from either path is rethrown as the exception
			/// GetMissingMemberException makes from it.
			/// </summary>
			protected override TdsCommonImportFrom BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(fromMember.GetValue(), fromValueMember.GetValue(), CopyTrackerToken);
					return TdsEmit.Instance.CreateCommonImportFrom(fromMember.GetValue(), fromValueMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
