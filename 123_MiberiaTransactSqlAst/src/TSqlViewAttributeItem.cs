/*
 * An immutable syntax-tree node that wraps exactly one view-attribute keyword, with a nested
 * Builder for making or editing it, a lazily created factory for builders and error nodes, and a
 * serializer. The internal constructors validate the keyword and throw on null, then chain to
 * protected constructors that skip the check; error-node and deserialization paths use those
 * protected constructors. The Builder copies its origin with the edited keyword, or asks
 * TSqlEmit.Instance to create a fresh node when there is no origin. GetSlot exposes the keyword as
 * the only slot for generic traversal.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Miberia.Transact.Sql.Ast.TSqlConstants;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Transact.Sql.Ast {
	[SuppressMessage("ReSharper", "UnusedMember.Global")]
	[SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
	public class TSqlViewAttributeItem: TSqlCompound, ITSqlViewAttribute
	{

		/// <summary>
		/// The node's single child, set once by a constructor and exposed through slot 0.
		/// </summary>
		public readonly TSqlViewAttributeKeyword
			ItemKeyword;

		public new const string NodeName = "ViewAttributeItem";

		[SuppressMessage("ReSharper", "UnusedMember.Global")]
		[SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlViewAttributeItem> {

			public override int TypeId => ViewAttributeItem;

			private TSqlViewAttributeKeyword
				itemKeyword;

			public TSqlViewAttributeKeyword ItemKeyword {
				get => itemKeyword;
				set {
					// Null is refused only when building from scratch; with an origin, null is
					// allowed and later means "keep the origin's keyword", because Copy falls back
					// to ItemKeyword on null.
					if(Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "ItemKeyword value can't be null.");
					itemKeyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// Seeding from the origin means a builder that is never edited rebuilds the same
			/// keyword.
			/// </summary>
			public Builder(TSqlViewAttributeItem origin = null): base(origin) {
				if(origin != null) {
					itemKeyword = origin.ItemKeyword;
				}
			}


			protected override TSqlViewAttributeItem BuildImpl() {
				// With an origin the build goes through Copy, so the new node is linked to the
				// original via CopyTrackerToken.
				if(Origin != null) return Origin.Copy(itemKeyword, CopyTrackerToken);
				try {
					// Any ArgumentNullException raised while creating the node is rethrown as the
					// base class's missing-member exception.
					return TSqlEmit.Instance.ViewAttributeItem(itemKeyword == null ? ItemKeyword : itemKeyword);
				} catch(ArgumentNullException ex) {
					throw base.GetMissingMemberException(ex);
				}
			} // BuildImpl

		} // Builder

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		internal TSqlViewAttributeItem(TSqlViewAttributeKeyword itemKeyword): this((MemberValidation(itemKeyword) ? itemKeyword : null), 0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlViewAttributeKeyword itemKeyword) {
			var nullArg = itemKeyword == null ? nameof(ItemKeyword) : null;
			if(nullArg != null) {
				throw new ArgumentNullException(nullArg, "TSqlViewAttributeItem must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlViewAttributeItem(TSqlViewAttributeKeyword itemKeyword, int __filler): base(0) {
			this.ItemKeyword = itemKeyword;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlViewAttributeItem(TSqlViewAttributeKeyword itemKeyword, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(itemKeyword) ? itemKeyword : null)) {
		}

		[ExcludeFromCodeCoverage]
		protected TSqlViewAttributeItem(ref LocationInfo locationInfo, TSqlViewAttributeKeyword itemKeyword): base(ref locationInfo) {
			this.ItemKeyword = itemKeyword;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlViewAttributeItem(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Constructor used to deserialize error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlViewAttributeItem(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Constructor used to deserialize error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlViewAttributeItem(ref LocationInfo locationInfo): base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TSqlViewAttributeItem(PlainAtom node): base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => ViewAttributeItem;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Only index 0 exists, matching SlotCount of 1.
			switch(index) {
				case 0: return slot.Fill(this.ItemKeyword);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlViewAttributeItem, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TSqlViewAttributeItem Copy(TSqlViewAttributeKeyword itemKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = TSqlEmit.Instance.CreateViewAttributeItem(itemKeyword == null ? ItemKeyword : itemKeyword);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// The keyword is passed through ctx.Apply, and the result is rebuilt from whatever
			// that returns.
			return TSqlEmit.Instance.CreateViewAttributeItem(ctx.Apply(this.ItemKeyword));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory: Factory<TSqlViewAttributeItem, Builder> {
			protected override TSqlViewAttributeItem CreateErrorNode(ref LocationInfo location) {
				return new TSqlViewAttributeItem(ref location);
			}
			protected override TSqlViewAttributeItem CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlViewAttributeItem(text);
			}
			public override Builder CreateBuilder(TSqlViewAttributeItem node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlViewAttributeItem> {
			public override long Key => uniqueKey;
			const long uniqueKey = 639276723842250639L;
			protected override void WriteChildren(TSqlViewAttributeItem node, SerializerContext ctx) {
				ctx.Write(node.ItemKeyword);
			}
			protected override TSqlViewAttributeItem CreateObject(SerializerContext ctx) {
				// Reads back the single child that WriteChildren wrote, casting it to the keyword
				// type and using the unvalidated constructor.
				return new TSqlViewAttributeItem((TSqlViewAttributeKeyword)ctx.Read(), 0);
			}
		}
	} // TSqlViewAttributeItem

} // Miberia.Transact.Sql.Ast
