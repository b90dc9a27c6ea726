/*
 * Holds a syntax-tree node made of a required OraTableSubpartitioningClause and an optional
 * OraSubpartitionTemplate. It follows the same pattern as its sibling nodes. Internal constructors
 * validate the required member, protected ones store members directly, and error-node constructors
 * leave members null for NodeFactory. GetSlot exposes the two members by index to tree walkers,
 * and Copy and Replace rebuild through OraEmit. The Serializer round-trips both members in a fixed
 * order. Builder lets either member be set directly or through a nested builder before BuildImpl
 * produces a copy or a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Miberia.Ora.Sql.Ast
{
	public class OraSubpartitionByList : OraCompound
	{
		public readonly OraTableSubpartitioningClause SubpartitioningClause;
		/// <summary>
		/// May be empty; GetSlot, Copy and the Serializer pass it on as an Option rather than as a
		/// nullable reference.
		/// </summary>
		public readonly Option<OraSubpartitionTemplate> SubpartitionTemplate;
		public const string NodeName = "SubpartitionByList";
		/// <summary>
		/// Cached NodeFactory, created lazily by the Factory property.
		/// </summary>
		private static OraSubpartitionByList.NodeFactory factory;
		/// <summary>
		/// MemberValidation runs in the initializer's argument expression, so a null clause throws
		/// before any base constructor runs. The 0 routes to the storing constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSubpartitionByList(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate) : this((!(OraSubpartitionByList.MemberValidation(subpartitioningClause)) ? null : subpartitioningClause), subpartitionTemplate, 0)
		{
		}
		/// <summary>
		/// Only the clause is checked; an empty template is allowed.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraTableSubpartitioningClause subpartitioningClause)
		{
			string text = subpartitioningClause == null ? "SubpartitioningClause" : null;
			if (text != null)
			{
				throw new ArgumentNullException(text, "OraSubpartitionByList must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Stores the members with no check. The Serializer uses this route, and the int parameter
		/// only keeps its signature apart from the validating one.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSubpartitionByList(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate, int __filler) : base(0)
		{
			SubpartitioningClause = subpartitioningClause;
			SubpartitionTemplate = subpartitionTemplate;
		}
		/// <summary>
		/// Validates, then stores the members on the location-based base with isError false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSubpartitionByList(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate, ref LocationInfo locationInfo) : this(ref locationInfo, (!(OraSubpartitionByList.MemberValidation(subpartitioningClause)) ? null : subpartitioningClause), subpartitionTemplate)
		{
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSubpartitionByList(ref LocationInfo locationInfo, OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate) : base(ref locationInfo, false)
		{
			SubpartitioningClause = subpartitioningClause;
			SubpartitionTemplate = subpartitionTemplate;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSubpartitionByList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Error node from raw text; both members stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraSubpartitionByList(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Error node at a location with isError true; both members stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraSubpartitionByList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSubpartitionByList(PlainAtom node) : base(node)
		{
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.SubpartitionByList;
			}
		}
		/// <summary>
		/// Index 0 fills the clause and 1 lets the template Option fill the slot. Other indexes
		/// return 0, matching SlotCount of 2.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return (index != 0) ? ((index != 1) ? 0 : SubpartitionTemplate.Fill(ref slot)) : slot.Fill(SubpartitioningClause);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraSubpartitionByList, OraSubpartitionByList.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraSubpartitionByList.NodeFactory());
			}
		}
		/// <summary>
		/// A null subpartitioningClause keeps the current clause through ??. A null
		/// subpartitionTemplate keeps the current Option, while a supplied Option, even an empty
		/// one, replaces it. For example, Copy(subpartitionTemplate: t) keeps the clause and swaps
		/// in t. TrackCopy then links the copy to this node through the given token source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraSubpartitionByList Copy(OraTableSubpartitioningClause subpartitioningClause = null, Option<OraSubpartitionTemplate>? subpartitionTemplate = default(Option<OraSubpartitionTemplate>?), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraSubpartitionByList oraSubpartitionByList = OraEmit.Instance.CreateSubpartitionByList(subpartitioningClause ?? SubpartitioningClause, (!subpartitionTemplate.HasValue) ? SubpartitionTemplate : subpartitionTemplate.Value);
			((Compound)(object)this).TrackCopy(oraSubpartitionByList, trackerTokenSource);
			return oraSubpartitionByList;
		}
		/// <summary>
		/// Applies ctx to each member in slot order and rebuilds the node from the results.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateSubpartitionByList(ctx.Apply<OraTableSubpartitioningClause>(SubpartitioningClause), ctx.Apply<OraSubpartitionTemplate>(SubpartitionTemplate));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSubpartitionByList, OraSubpartitionByList.Builder>
		{
			protected override OraSubpartitionByList CreateErrorNode(ref LocationInfo location)
			{
				return new OraSubpartitionByList(ref location);
			}
			protected override OraSubpartitionByList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSubpartitionByList(text);
			}
			public override OraSubpartitionByList.Builder CreateBuilder(OraSubpartitionByList node)
			{
				return new OraSubpartitionByList.Builder(node);
			}
			public NodeFactory()
			{
			}
		}
		/// <summary>
		/// Exported as an ISerializerDelegate and keyed by uniqueKey.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraSubpartitionByList>
		{
			public override long Key
			{
				get
				{
					return OraSubpartitionByList.uniqueKey;
				}
			}
			/// <summary>
			/// Writes the clause first and the template second; CreateObject must read them in that
			/// same order.
			/// </summary>
			protected override void WriteChildren(OraSubpartitionByList node, SerializerContext ctx)
			{
				ctx.Write<OraTableSubpartitioningClause>(node.SubpartitioningClause);
				node.SubpartitionTemplate.Serialize(ctx);
			}
			/// <summary>
			/// Left-to-right argument evaluation keeps the reads in the written order. The 0
			/// selects the unvalidated constructor, so MemberValidation is skipped on
			/// deserialization.
			/// </summary>
			protected override OraSubpartitionByList CreateObject(SerializerContext ctx)
			{
				return new OraSubpartitionByList((OraTableSubpartitioningClause)ctx.Read(), Option<OraSubpartitionTemplate>.Read(ctx), 0);
			}
			public Serializer()
			{
			}
		}
		/// <summary>
		/// Both members are held as builder members, so each can hold either a value or a nested
		/// builder.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraSubpartitionByList>
		{
			private BaseBuilder.Member<OraTableSubpartitioningClause> subpartitioningClause;
			private BaseBuilder.Member<OraSubpartitionTemplate> subpartitionTemplate;
			/// <summary>
			/// Copies the origin's clause, and its template only when present; with no origin both
			/// start unset.
			/// </summary>
			public Builder(OraSubpartitionByList origin = null) : base(origin)
			{
				if (origin != null)
				{
					subpartitioningClause.Value = origin.SubpartitioningClause;
					if (origin.SubpartitionTemplate.HasValue)
					{
						subpartitionTemplate.Value = origin.SubpartitionTemplate.Value;
					}
				}
			}
			public override int TypeId
			{
				get
				{
					return OraConstants.SubpartitionByList;
				}
			}
			public OraTableSubpartitioningClause SubpartitioningClause
			{
				get
				{
					return subpartitioningClause.Value;
				}
				// Null is always refused here, even when there is an origin, because the clause is
				// required.
				set
				{
					subpartitioningClause.SetValue(value ?? throw new ArgumentNullException("value", "SubpartitioningClause value can't be null."), this);
				}
			}
			/// <summary>
			/// Returns a nested builder for the clause member by reference to its field; BuildImpl
			/// reads the member through GetValue.
			/// </summary>
			public TBuilder GetSubpartitioningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTableSubpartitioningClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(object)this).GetBuilder<OraTableSubpartitioningClause, TNode, TBuilder>(factory, ref subpartitioningClause);
			}
			public OraTableSubpartitioningClause.Builder GetSubpartitioningClauseBuilder()
			{
				return GetSubpartitioningClauseBuilder(OraTableSubpartitioningClause.Factory);
			}
			/// <summary>
			/// Attaches an external builder as the clause's source; the cast widens it to the
			/// member's type.
			/// </summary>
			public void SetSubpartitioningClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTableSubpartitioningClause
			{
				subpartitioningClause.SetBuilder((IAstBuilder<OraTableSubpartitioningClause>)builder, this);
			}
			public MemberProxy<OraTableSubpartitioningClause> GetSubpartitioningClauseSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, (OraSubpartitionByList.Builder builder) => ref builder.subpartitioningClause);
			}
			public OraSubpartitionTemplate SubpartitionTemplate
			{
				get
				{
					return subpartitionTemplate.Value;
				}
				set
				{
					subpartitionTemplate.SetValue(value, this);
				}
			}
			/// <summary>
			/// Returns a nested builder for the template; BuildImpl prefers its Build result over
			/// the stored Value.
			/// </summary>
			public TBuilder GetSubpartitionTemplateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSubpartitionTemplate where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(object)this).GetBuilder<OraSubpartitionTemplate, TNode, TBuilder>(factory, ref subpartitionTemplate);
			}
			public OraSubpartitionTemplate.Builder GetSubpartitionTemplateBuilder()
			{
				return GetSubpartitionTemplateBuilder(OraSubpartitionTemplate.Factory);
			}
			public void SetSubpartitionTemplateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSubpartitionTemplate
			{
				subpartitionTemplate.SetBuilder((IAstBuilder<OraSubpartitionTemplate>)builder, this);
			}
			/// <summary>
			/// The proxy reaches the template field by reference.
			/// </summary>
			public MemberProxy<OraSubpartitionTemplate> GetSubpartitionTemplateSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, (OraSubpartitionByList.Builder builder) => ref builder.subpartitionTemplate);
			}
			/// <summary>
			/// With an origin, the template is always wrapped by Option.New, so Copy takes the
			/// builder's template state instead of the origin's. If GetValue yields null, Copy's ??
			/// keeps the origin's clause. Without an origin, OraEmit builds a new node, and an
			/// ArgumentNullException becomes the base class's missing-member exception.
			/// </summary>
			protected override OraSubpartitionByList BuildImpl()
			{
				if (Origin != null)
				{
					return base.Origin.Copy(subpartitioningClause.GetValue(), Option.New<OraSubpartitionTemplate>(((IBuilder<OraSubpartitionTemplate>)subpartitionTemplate.Builder)?.Build() ?? subpartitionTemplate.Value), base.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.SubpartitionByList(subpartitioningClause.GetValue(), ((IBuilder<OraSubpartitionTemplate>)subpartitionTemplate.Builder)?.Build() ?? subpartitionTemplate.Value);
				}
				catch (ArgumentNullException cause)
				{
					throw base.GetMissingMemberException(cause);
				}
			}
		}
		/// <summary>
		/// Value the Serializer reports as its Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723778903836L;
	}
}
