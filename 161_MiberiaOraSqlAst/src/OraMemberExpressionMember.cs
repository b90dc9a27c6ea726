/*
 * Represents an Oracle SQL member expression whose single child is an OraCurrentMember, as an
 * immutable syntax tree node. The internal constructors check that the child is non-null before
 * storing it, while the protected ones store whatever they get. The child is exposed through slot
 * 0, rewritten and copied through OraEmit, and round-tripped by the nested Serializer. The nested
 * Builder holds either a child value or a child builder and assembles a fresh node from them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	#region Node Constructor
	public class OraMemberExpressionMember : OraMemberExpression
	{
		/// <summary>
		/// Set once by a constructor and left null on error nodes built from a location or raw
		/// text, which Copy handles by cloning the node as it is.
		/// </summary>
		public readonly OraCurrentMember CurrentMember;
		public const string NodeName = "MemberExpressionMember";

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the constructor chain, so a null child throws before the
		/// base constructor runs; the ternary's null branch is never taken because validation
		/// returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMemberExpressionMember(OraCurrentMember currentMember)
			: this(MemberValidation(currentMember) ? currentMember : null, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
		OraCurrentMember currentMember)
		{
			// The ?? chain yields the name of the first null member, here only "CurrentMember", or
			// null when the child is present; that name becomes the exception's parameter name.
			string nullMemberName = null
										 ?? (currentMember == null ? "CurrentMember" : null);
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "OraMemberExpressionMember must not contain null members.");


			return true;
		}
		/// <summary>
		/// Stores the child without validation; the Serializer uses this overload, so a child read
		/// back from a stream is taken as is. The int only separates this overload from the
		/// validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionMember(
		OraCurrentMember currentMember,
		int __filler) : base(0)
		{
			CurrentMember = currentMember;
		}

		[ExcludeFromCodeCoverage]
		internal OraMemberExpressionMember(OraCurrentMember currentMember, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(currentMember) ? currentMember : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionMember(
		ref LocationInfo locationInfo,
		OraCurrentMember currentMember)
			: base(ref locationInfo, false)
		{
			CurrentMember = currentMember;
		}


		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionMember(
		ref LocationInfo locationInfo,
		bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMemberExpressionMember(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMemberExpressionMember(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraMemberExpressionMember(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// AstType reports OraConstants.MemberExpressionMember, the same id the Builder's TypeId
		/// gives.
		/// </summary>
		[ExcludeFromCodeCoverage]
		#endregion

		protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return OraConstants.MemberExpressionMember;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only slot, matching SlotCount of 1; any other index, including a
			// negative one, throws ArgumentException.
			if (index == 0)
				return slot.Fill(CurrentMember);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return 1;
			}
		}

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraMemberExpressionMember, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		const long uniqueKey = 639276723780119960L;

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Copy
		/// </summary>
		public OraMemberExpressionMember Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The child is copied too, so the copy shares no subtree with this node; an error
			// node with no CurrentMember is cloned as it is.
			var copy = CurrentMember == null
				? (OraMemberExpressionMember)MemberwiseClone()
				: OraEmit.Instance.CreateMemberExpressionMember(CurrentMember.Copy(trackerTokenSource));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The child goes through ctx.Apply before a new node is built, so a rewrite always
			// returns a fresh node and this one keeps its readonly child.
			return OraEmit.Instance.CreateMemberExpressionMember(
				ctx.Apply<OraCurrentMember>(CurrentMember));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraMemberExpressionMember, Builder>
		{
			protected override OraMemberExpressionMember CreateErrorNode(ref LocationInfo location)
			{
				return new OraMemberExpressionMember(ref location);
			}

			protected override OraMemberExpressionMember CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraMemberExpressionMember(text);
			}

			public override Builder CreateBuilder(OraMemberExpressionMember node)
			{
				return new Builder(node);
			}
		}
		#region Serializer
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraMemberExpressionMember>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(
			OraMemberExpressionMember node,
			SerializerContext ctx)
			{
				// CreateObject reads the child back from this same position, so the write order
				// and the read order must stay aligned.
				ctx.Write(node.CurrentMember);
			}

			protected override OraMemberExpressionMember CreateObject(SerializerContext ctx)
			{
				return new OraMemberExpressionMember((OraCurrentMember)ctx.Read(), 0);
			}
		}

		#endregion Serializer


		#region Node Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMemberExpressionMember>
		{
			private Member<OraCurrentMember> currentMember;

			public Builder(OraMemberExpressionMember origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Seeds the builder with the origin's child so that a builder left untouched
					// rebuilds the same content.
					currentMember.Value = origin.CurrentMember;
				}
			}
			public override int TypeId
			{
				get { return OraConstants.MemberExpressionMember; }

			}


			public OraCurrentMember CurrentMember
			{
				get
				{
					return currentMember.Value;
				}
				set
				{
					// Rejects null with ArgumentNullException instead of storing it, and hands the
					// value to SetValue together with this builder.
					currentMember.SetValue(value ?? throw new System.ArgumentNullException("value", "CurrentMember value can't be null."), this);
				}
			}
			public TBuilder GetCurrentMemberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraCurrentMember
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref currentMember);
			}
			public void SetCurrentMemberBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraCurrentMember
			{
				currentMember.SetBuilder(builder, this);
			}
			public MemberProxy<OraCurrentMember> GetCurrentMemberSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<OraCurrentMember, Builder>(b => ref b.currentMember));
			}

			protected override OraMemberExpressionMember BuildImpl()
			{
				try
				{
					// A child builder, when set, takes precedence: its Build() result is used, and
					// the stored value is used only when there is no builder or it builds null. A
					// null reaching OraEmit raises ArgumentNullException, which is rethrown as the
					// missing-member exception.
					return OraEmit.Instance.MemberExpressionMember(currentMember.Builder?.Build()
										?? currentMember.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion Node Builder
	}


	#endregion Node Constructor

}
