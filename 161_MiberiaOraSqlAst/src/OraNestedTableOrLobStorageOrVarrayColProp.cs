/*
 * Wraps exactly one of three column-property alternatives, nested table properties, LOB storage or
 * varray properties, as a single syntax-tree node whose only child is a three-way Choice. The
 * internal constructors reject a choice whose value is null before chaining to protected
 * constructors that store it. Copy and Replace emit new nodes through OraEmit, the Serializer
 * writes and reads the choice as the single child, and the nested Builder either edits the choice
 * directly or through a choice builder and then copies an origin node or emits a new one.
 */
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraNestedTableOrLobStorageOrVarrayColProp : OraCompound
	{
		public const string NodeName = "NestedTableOrLobStorageOrVarrayColProp";
		/// <summary>
		/// Holds whichever alternative is present; its Kind tells which one and its Value gives the
		/// node.
		/// </summary>
		public readonly Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> Item;

		private static NodeFactory factory;
		private const long uniqueKey = 639276723778271042L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item)
		{
			// The check looks only at the choice's Value, so a choice with any Kind but no value
			// is rejected as a missing "Item".
			string missing = item.Value == null ? "Item" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "OraNestedTableOrLobStorageOrVarrayColProp must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation runs first and either throws or returns true, so the item is always
		/// forwarded unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraNestedTableOrLobStorageOrVarrayColProp(Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item) : this(MemberValidation(item) ? item : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraNestedTableOrLobStorageOrVarrayColProp(Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(item) ? item : default) { }

		/// <summary>
		/// The unused __filler only distinguishes this overload; the Serializer uses it, so
		/// deserialized nodes bypass MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraNestedTableOrLobStorageOrVarrayColProp(Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item, int __filler)
			: base(0)
		{
			Item = item;
		}

		[ExcludeFromCodeCoverage]
		protected OraNestedTableOrLobStorageOrVarrayColProp(ref LocationInfo locationInfo, Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item)
			: base(ref locationInfo, false)
		{
			Item = item;
		}

		/// <summary>
		/// These error-node constructors leave Item at its default, so code reading Item must
		/// handle a choice without a value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraNestedTableOrLobStorageOrVarrayColProp(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraNestedTableOrLobStorageOrVarrayColProp(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraNestedTableOrLobStorageOrVarrayColProp(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraNestedTableOrLobStorageOrVarrayColProp(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.NestedTableOrLobStorageOrVarrayColProp; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The single slot is filled by the choice itself, so the slot carries whichever
			// alternative is present.
			if (index == 0)
			{
				return Item.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraNestedTableOrLobStorageOrVarrayColProp, Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraNestedTableOrLobStorageOrVarrayColProp Copy(Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The default argument has Kind 0, which keeps the current Item; passing a choice with
			// any other Kind replaces it, e.g. Copy() returns a new node with the same
			// alternative.
			OraNestedTableOrLobStorageOrVarrayColProp result = OraEmit.Instance.CreateNestedTableOrLobStorageOrVarrayColProp(item.Kind == 0 ? Item : item);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to the choice as a whole and a new node is emitted from the
			// result.
			return OraEmit.Instance.CreateNestedTableOrLobStorageOrVarrayColProp(ctx.Apply<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties>(Item));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraNestedTableOrLobStorageOrVarrayColProp, Builder>
		{
			protected override OraNestedTableOrLobStorageOrVarrayColProp CreateErrorNode(ref LocationInfo location)
			{
				return new OraNestedTableOrLobStorageOrVarrayColProp(ref location);
			}

			protected override OraNestedTableOrLobStorageOrVarrayColProp CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraNestedTableOrLobStorageOrVarrayColProp(text);
			}

			public override Builder CreateBuilder(OraNestedTableOrLobStorageOrVarrayColProp node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraNestedTableOrLobStorageOrVarrayColProp>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraNestedTableOrLobStorageOrVarrayColProp node, SerializerContext ctx)
			{
				// Writing the choice as one child lets CreateObject read it back with a single
				// Choice Read.
				node.Item.Serialize(ctx);
			}

			protected override OraNestedTableOrLobStorageOrVarrayColProp CreateObject(SerializerContext ctx)
			{
				return new OraNestedTableOrLobStorageOrVarrayColProp(Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraNestedTableOrLobStorageOrVarrayColProp>
		{
			private Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> item;
			/// <summary>
			/// Built lazily from the current item; when present, BuildImpl builds it and overwrites
			/// item with the result.
			/// </summary>
			private ChoiceBuilder<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> itemBuilder;

			public Builder(OraNestedTableOrLobStorageOrVarrayColProp origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					item = origin.Item;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.NestedTableOrLobStorageOrVarrayColProp; }
			}

			public ChoiceBuilder<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> ItemBuilder
			{
				// The choice builder is seeded from item at first access, so later edits should go
				// through it or through Item, not both.
				get { return itemBuilder ?? (itemBuilder = CreateChoiceBuilder<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties>(item)); }
			}

			public Choice<OraNestedTableColProperties, OraLobStorageClause, OraVarrayColProperties> Item
			{
				get { return item; }
				set
				{
					// A choice without a value is allowed only when there is an origin; without
					// one it is rejected here before BuildImpl.
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "Item value can't be null.");
					}
					item = value;
					SetModified();
					// Discards the choice builder so its older contents do not override the newly
					// assigned item at build time.
					itemBuilder = null;
				}
			}

			protected override OraNestedTableOrLobStorageOrVarrayColProp BuildImpl()
			{
				if (Origin != null)
				{
					// The choice builder's result replaces item before copying, so edits made
					// through ItemBuilder win over the stored field.
					if (itemBuilder != null)
					{
						item = itemBuilder.Build();
					}
					return Origin.Copy(item, CopyTrackerToken);
				}
				try
				{
					if (itemBuilder != null)
					{
						item = itemBuilder.Build();
					}
					// Without an origin the item must carry a value; validation failures come back
					// as ArgumentNullException.
					return OraEmit.Instance.NestedTableOrLobStorageOrVarrayColProp(item);
				}
				catch (ArgumentNullException ex)
				{
					// The null-argument failure is turned into the builder's missing-member error.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
