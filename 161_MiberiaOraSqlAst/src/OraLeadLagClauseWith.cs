/*
 * Represents a node made of a Within keyword and an OraLevelParentKeyword, as one concrete form of
 * OraLeadLagClauseWithinAcross. The internal constructors reject a null part before storing
 * anything, while the protected ones used by deserialization and subclasses store the parts as
 * given. GetSlot, Copy, Replace and the nested Serializer all handle the parts in the same order,
 * Within then Keyword. The Builder exposes only Keyword and takes Within from the origin node or
 * from OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraLeadLagClauseWith : OraLeadLagClauseWithinAcross
	{
		public readonly SqlKeyword Within;
		public readonly OraLevelParentKeyword Keyword;

		public const string NodeName = "LeadLagClauseWith";

		
		/// <summary>
		/// Validation runs in the argument list, before the fields are set; it either throws or
		/// returns true, so within passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLeadLagClauseWith(SqlKeyword within, OraLevelParentKeyword keyword)
			: this(MemberValidation(within, keyword) ? within : default, keyword, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword within, OraLevelParentKeyword keyword)
		{
			// Within is checked first, so when both parts are null the exception names Within.
			string outArgName = within is null ? nameof(Within) : keyword is null ? nameof(Keyword) : default;
			if (outArgName != null)
			{
				throw new ArgumentNullException(outArgName, "OraLeadLagClauseWith must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this unchecked constructor apart from the checked one; the
		/// Serializer passes default(int) to reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWith(SqlKeyword within, OraLevelParentKeyword keyword, int __filler)
			: base(0)
		{
			Within = within;
			this.Keyword = keyword;

		}
		[ExcludeFromCodeCoverage]
		internal OraLeadLagClauseWith(SqlKeyword within, OraLevelParentKeyword keyword, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(within, keyword) ? within : default,
				keyword)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWith(ref LocationInfo locationInfo, SqlKeyword within, OraLevelParentKeyword keyword)
			: base(ref locationInfo, default)
		{
			Within = within;
			this.Keyword = keyword;

		}

		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWith(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLeadLagClauseWith(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLeadLagClauseWith(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWith(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.LeadLagClauseWith; }
		}

		/// <summary>
		/// Slot 0 is Within and slot 1 is Keyword, matching SlotCount; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Within);
				case 1:
					return slot.Fill(Keyword);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraLeadLagClauseWith, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only Keyword can be replaced. A null argument keeps the current Keyword, and Within is
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLeadLagClauseWith Copy(OraLevelParentKeyword keyword = default(OraLevelParentKeyword), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var node = OraEmit.Instance.CreateLeadLagClauseWith(Within, keyword ?? Keyword);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Both parts go through the context, so this can change Within as well, which Copy cannot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		 => OraEmit.Instance.CreateLeadLagClauseWith(ctx.Apply(Within), ctx.Apply(Keyword));

		private static NodeFactory factory;
		private const long uniqueKey = 639276723780058997L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLeadLagClauseWith, Builder>
		{
			protected override OraLeadLagClauseWith CreateErrorNode(ref LocationInfo location)
			{
				return new OraLeadLagClauseWith(ref location);
			}

			protected override OraLeadLagClauseWith CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLeadLagClauseWith(text);
			}

			public override Builder CreateBuilder(OraLeadLagClauseWith node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLeadLagClauseWith>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraLeadLagClauseWith node, SerializerContext ctx)
			{
				ctx.Write(node.Within);
				ctx.Write(node.Keyword);
			}

			protected override OraLeadLagClauseWith CreateObject(SerializerContext ctx)
			{
				// Reads the parts back in the order WriteChildren writes them.
				return new OraLeadLagClauseWith((SqlKeyword)ctx.Read(), (OraLevelParentKeyword)ctx.Read(), default(int));
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLeadLagClauseWith>
		{
			/// <summary>
			/// A plain field rather than a builder member, so no nested builder or slot proxy is
			/// offered for it.
			/// </summary>
			private OraLevelParentKeyword keyword;

			public Builder(OraLeadLagClauseWith origin = default)
				: base(origin)
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.LeadLagClauseWith; }
			}

			public OraLevelParentKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// Null is refused only when there is no origin. With an origin, a null Keyword
					// reaches Copy, which then keeps the origin's Keyword.
					if (Origin is null && value is null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
					keyword = value;
					// Marks the builder as changed even when the same value is assigned again.
					SetModified();
				}
			}


			protected override OraLeadLagClauseWith BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(keyword: keyword, CopyTrackerToken);
				}
				// Any ArgumentNullException raised while creating the node is rethrown as the
				// exception GetMissingMemberException builds from it.
				try
				{
					return OraEmit.Instance.LeadLagClauseWith(keyword, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
