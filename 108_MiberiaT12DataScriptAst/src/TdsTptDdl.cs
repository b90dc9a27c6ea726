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
	/// The DDL operator type of a TPT DEFINE OPERATOR.
	/// </summary>
	public class TdsTptDdl : TdsTptOperatorTypeOption
	{
		public readonly TdsKeyword DDL;
		public new const string NodeName = "TptDdl";
		/// <summary>
		/// Every constructor reads this field, so TdsLanguageServices.InitToken is evaluated before
		/// the first node of this type is built.
		/// </summary>
		private static readonly Nil InitToken = TdsLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type; written data is matched back to this class through
		/// it, so the value has to stay fixed.
		/// </summary>
		private const long uniqueKey = 639276719416099695L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional only makes the null
		/// check run before the chained constructor stores the keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDdl(TdsKeyword dDL) : this(MemberValidation(dDL) ? dDL : default, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdsTptDdl(TdsKeyword dDL, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dDL) ? dDL : default)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming DDL when the keyword is null and returns true
		/// otherwise.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword dDL)
		{
			string missingMember =
				dDL == null ? "DDL" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdsTptDdl must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only tells this overload apart from the validating one; it stores the
		/// keyword without checking it, and the serializer builds through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDdl(TdsKeyword dDL, int __filler) : base(0)
		{
			_ = InitToken;
			DDL = dDL;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDdl(ref LocationInfo locationInfo, TdsKeyword dDL) : base(ref locationInfo, false)
		{
			_ = InitToken;
			DDL = dDL;
		}

		/// <summary>
		/// Error-node constructor: DDL is not assigned and stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDdl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDdl(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// NodeFactory uses this for an error node at a location, passing isError as true to the
		/// base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDdl(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDdl(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptDdl;

		/// <summary>
		/// Index 0 is the only slot, matching SlotCount 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(DDL),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdsLanguageServices.Instance;

		/// <summary>
		/// Created on first access without locking, so racing first callers may each build a
		/// NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDdl, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null dDL keeps the current keyword, so Copy() yields a new node with the same DDL and
		/// cannot clear it; the new node is recorded against trackerTokenSource.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptDdl Copy(TdsKeyword dDL = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptDdl copy = TdsEmit.Instance.CreateTptDdl(dDL ?? DDL);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The replacer is applied to the single child and a new node is emitted from whatever it
		/// returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptDdl(ctx.Apply(DDL));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDdl, Builder>
		{
			protected override TdsTptDdl CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDdl(ref location);
			}

			protected override TdsTptDdl CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDdl(text);
			}

			public override Builder CreateBuilder(TdsTptDdl node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTptDdl>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the one child; CreateObject reads it back from the same position.
			/// </summary>
			protected override void WriteChildren(TdsTptDdl node, SerializerContext ctx)
			{
				ctx.Write(node.DDL);
			}

			protected override TdsTptDdl CreateObject(SerializerContext ctx)
			{
				return new TdsTptDdl((TdsKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsTptDdl>
		{
			/// <summary>
			/// Holds either a DDL keyword or a child builder for it, filled from the origin when
			/// there is one.
			/// </summary>
			private BaseBuilder.Member<TdsKeyword> dDLMember;

			public Builder(TdsTptDdl origin = null) : base(origin)
			{
				if (origin != null)
				{
					dDLMember.Value = origin.DDL;
				}
			}

			public override int TypeId => TdsConstants.TptDdl;

			public TdsKeyword DDL
			{
				get => dDLMember.Value;
				// Null is rejected here, so a DDL can be replaced through the builder but not
				// removed.
				set => dDLMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DDL value can't be null."), this);
			}

			public TBuilder GetDDLBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeyword, TNode, TBuilder>(factory, ref dDLMember);
			}

			public void SetDDLBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsKeyword
			{
				dDLMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an origin the member value goes to Copy, where null keeps the origin's keyword;
			/// without one the emitter receives it directly, and an ArgumentNullException from
			/// either path becomes the builder's missing-member exception.
			/// </summary>
			protected override TdsTptDdl BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(dDLMember.GetValue(), CopyTrackerToken);
					return TdsEmit.Instance.CreateTptDdl(dDLMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
