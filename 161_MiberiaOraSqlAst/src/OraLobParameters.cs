/*
 * Defines a syntax-tree node holding an ordered sequence of LOB parameter items, such as keyword
 * parameters and retention clauses. The Items sequence must be non-null but may be empty, since
 * MemberValidation checks only for null. Edits go through the nested Builder, which keeps either a
 * whole replacement sequence or a lazily made SequenceBuilder. On build, it copies the origin with
 * the new items or asks OraEmit for a fresh node. Serializer writes and reads the sequence as the
 * single child, and slot 0 exposes it to tree walks.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using System;
	using System.ComponentModel.Composition;

	public class OraLobParameters : OraCompound
	{
		/// <summary>
		/// The name used in the <see cref="Copy"/> operations to enable serialization.
		/// </summary>
		public const string NodeName = "LobParameters";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// The single child edge; the whole sequence fills slot 0 rather than taking one slot per
		/// item.
		/// </summary>
		public readonly Sequence<OraLobParametersItem> Items;
		private const long uniqueKey = 639276723778596501L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLobParameters (Sequence<OraLobParametersItem> items) : this(MemberValidation(items) ? items : null, 0) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation (Sequence<OraLobParametersItem> items)
		{
			var ___memberName = items == null ? "Items" : null;
			if (___memberName != null) throw new ArgumentNullException(___memberName, "OraLobParameters must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobParameters (Sequence<OraLobParametersItem> items, int __filler) : base(0)
		{
			Items = items;
		}


		/// <param name="items">Non-null <see cref="Sequence{OraLobParametersItem}" /> value for the Items child.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="items" /> is <c>null</c>.</exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLobParameters (Sequence<OraLobParametersItem> items, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(items) ? items : null)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobParameters (ref LocationInfo locationInfo, Sequence<OraLobParametersItem> items) : base(ref locationInfo, false)
		{
			Items = items;
		}

		/// <summary>
		/// Items is left unset here and in the error constructors that follow, so error nodes carry
		/// a null sequence.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobParameters (
			ref LocationInfo locationInfo,
			bool isError) : base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLobParameters (Sequence<PlainAtom> text) : base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLobParameters (ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobParameters (PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.LobParameters; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			// The sequence fills the slot itself; indices other than 0 throw, matching SlotCount
			// of 1.
			if (index == 0) return Items.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>Number of children edges in the AST.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		/// <summary>
		/// An object that allows the creation of <see cref="OraLobParameters"/>
		/// compound nodes using object-initializer syntax.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraLobParameters,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Create a copy of the node OraLobParameters, <see cref="Factory"/>.
		/// </summary>
		/// <param name="trackerTokenSource">Optional copy tracker token that tracks this and other subsequent copies.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraLobParameters Copy (Sequence<OraLobParametersItem> items=null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// A null items argument keeps the current sequence, so Copy() with no arguments reuses
			// Items; passing a sequence, even an empty one, replaces it.
			var ___new = OraEmit.Instance.CreateLobParameters(items ?? Items);
			TrackCopy(___new, trackerTokenSource);
			return ___new;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace (Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// The context is applied to the sequence as a whole before OraEmit rebuilds the node.
			return OraEmit.Instance.CreateLobParameters(ctx.Apply(Items));
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLobParameters,Builder>
		{
			protected override OraLobParameters CreateErrorNode (ref LocationInfo location)
			{
				return new OraLobParameters(ref location);
			}

			protected override OraLobParameters CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new OraLobParameters(text);
			}

			public override Builder CreateBuilder (OraLobParameters node)
			{
				return new Builder(node);
			}
		}



		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLobParameters>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraLobParameters node, SerializerContext ctx)
			{
				// The sequence serializes its own elements; CreateObject must read it with
				// Sequence.Read in the same position.
				node.Items.Serialize(ctx);
			}

			protected override OraLobParameters CreateObject(SerializerContext ctx)
			{
				return new OraLobParameters(
					Sequence<OraLobParametersItem>.Read(ctx),
                     0);
			}
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraLobParameters>
        {
            /// <summary>
            /// Holds the origin or replacement sequence, and stays null when the builder starts
            /// without an origin.
            /// </summary>
            private Sequence<OraLobParametersItem> items;
            /// <summary>
            /// Made on first use of ItemsBuilder and cleared whenever Items is set, so BuildImpl
            /// draws from the builder only while it exists.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<OraLobParametersItem> itemsBuilder;

            public Builder(OraLobParameters origin = null) : base(origin)
            {
                if (origin != null)
                {
                    items = origin.Items;
                }
            }

            public override int TypeId { get { return OraConstants.LobParameters; } }
			public SequenceBuilder<OraLobParametersItem> ItemsBuilder
			{
				// The new SequenceBuilder starts from the current items; for example, with an
				// origin of two items it begins holding those two.
				get { return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items)); }
			}

			public Sequence<OraLobParametersItem> Items
			{
				get { return items; }
				set
				{
					// Setting Items marks the builder modified and drops any SequenceBuilder, so a
					// sequence assigned after edits through ItemsBuilder wins and those edits are
					// discarded.
					items = value;
					SetModified();
					itemsBuilder = null;
				}
			}

            protected override OraLobParameters BuildImpl()
            {
                if (Origin != null)
                {
                    // A built SequenceBuilder takes priority over the stored sequence; an
                    // untouched builder passes origin.Items, which Copy keeps as is.
                    return Origin.Copy(itemsBuilder?.Build() ?? items, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, and with neither Items nor ItemsBuilder used, null is
                    // passed; any ArgumentNullException from OraEmit is rethrown through
                    // GetMissingMemberException.
                    return OraEmit.Instance.LobParameters( itemsBuilder?.Build() ?? items);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
	}
}
