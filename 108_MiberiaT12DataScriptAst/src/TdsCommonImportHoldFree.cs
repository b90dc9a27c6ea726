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
	/// The HOLD or FREE part of an IMPORT (whether the input file is held open).
	/// </summary>
	public class TdsCommonImportHoldFree : TdsCommonImportInModOrHoldFree
	{
		/// <summary>
		/// The only child of this node. Error nodes made by the location, text or PlainAtom
		/// constructors leave it null.
		/// </summary>
		public readonly TdsHoldFreeKeyword HoldFree;
		public new const string NodeName = "CommonImportHoldFree";
		private static readonly Nil InitToken = TdsLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this class, distinct from the constants of the other node classes
		/// here.
		/// </summary>
		private const long uniqueKey = 639276747386892715L;

		/// <summary>
		/// MemberValidation runs before chaining and throws ArgumentNullException naming HoldFree
		/// when it is null. Otherwise the conditional passes holdFree through, and 0 selects the
		/// filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsCommonImportHoldFree(TdsHoldFreeKeyword holdFree) : this(MemberValidation(holdFree) ? holdFree : default, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdsCommonImportHoldFree(TdsHoldFreeKeyword holdFree, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(holdFree) ? holdFree : default)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsHoldFreeKeyword holdFree)
		{
			string missingMember =
				holdFree == null ? "HoldFree" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdsCommonImportHoldFree must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the member without a check. It is used after validation and by the serializer
		/// when reading.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportHoldFree(TdsHoldFreeKeyword holdFree, int __filler) : base(0)
		{
			_ = InitToken;
			HoldFree = holdFree;
		}

		/// <summary>
		/// Works like the filler constructor but also records the source location, passing isError
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportHoldFree(ref LocationInfo locationInfo, TdsHoldFreeKeyword holdFree) : base(ref locationInfo, false)
		{
			_ = InitToken;
			HoldFree = holdFree;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportHoldFree(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportHoldFree(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node at a location: isError is true and HoldFree stays unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportHoldFree(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportHoldFree(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.CommonImportHoldFree;

		/// <summary>
		/// There is one slot only. Index 0 returns HoldFree and every other index throws, which
		/// matches SlotCount 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(HoldFree),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdsLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsCommonImportHoldFree, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Passing null keeps the current keyword. The new node is created by TdsEmit and
		/// registered as a copy through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsCommonImportHoldFree Copy(TdsHoldFreeKeyword holdFree = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsCommonImportHoldFree copy = TdsEmit.Instance.CreateCommonImportHoldFree(holdFree ?? HoldFree);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Maps the single child through the replacer context and emits a fresh node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateCommonImportHoldFree(ctx.Apply(HoldFree));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsCommonImportHoldFree, Builder>
		{
			protected override TdsCommonImportHoldFree CreateErrorNode(ref LocationInfo location)
			{
				return new TdsCommonImportHoldFree(ref location);
			}

			protected override TdsCommonImportHoldFree CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsCommonImportHoldFree(text);
			}

			public override Builder CreateBuilder(TdsCommonImportHoldFree node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported via MEF as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsCommonImportHoldFree>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsCommonImportHoldFree node, SerializerContext ctx)
			{
				ctx.Write(node.HoldFree);
			}

			/// <summary>
			/// Reads back the one child that WriteChildren wrote and casts it to
			/// TdsHoldFreeKeyword. Data holding another type at that position makes the cast throw
			/// InvalidCastException.
			/// </summary>
			protected override TdsCommonImportHoldFree CreateObject(SerializerContext ctx)
			{
				return new TdsCommonImportHoldFree((TdsHoldFreeKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsCommonImportHoldFree>
		{
			private BaseBuilder.Member<TdsHoldFreeKeyword> holdFreeMember;

			/// <summary>
			/// Seeds the member from origin, so the builder starts with the same child as that
			/// node.
			/// </summary>
			public Builder(TdsCommonImportHoldFree origin = null) : base(origin)
			{
				if (origin != null)
				{
					holdFreeMember.Value = origin.HoldFree;
				}
			}

			public override int TypeId => TdsConstants.CommonImportHoldFree;

			public TdsHoldFreeKeyword HoldFree
			{
				get => holdFreeMember.Value;
				// This setter rejects null, so the member cannot be cleared through it, only
				// replaced.
				set => holdFreeMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "HoldFree value can't be null."), this);
			}

			public TBuilder GetHoldFreeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsHoldFreeKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsHoldFreeKeyword, TNode, TBuilder>(factory, ref holdFreeMember);
			}

			public void SetHoldFreeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsHoldFreeKeyword
			{
				holdFreeMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// For a builder with an origin, a null from GetValue makes Copy fall back to
			/// origin.HoldFree. A fresh builder sends the value straight to TdsEmit. An
			/// ArgumentNullException is turned into the exception that GetMissingMemberException
			/// builds.
			/// </summary>
			protected override TdsCommonImportHoldFree BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(holdFreeMember.GetValue(), CopyTrackerToken);
					return TdsEmit.Instance.CreateCommonImportHoldFree(holdFreeMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
