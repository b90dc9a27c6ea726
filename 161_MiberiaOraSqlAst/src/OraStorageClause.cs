/*
 * Represents a STORAGE clause: the keyword, parentheses and a Sequence of storage items in
 * between, held as read-only fields. Validating constructors reject any null among the four
 * members, and the Serializer goes through a non-validating constructor. GetSlot exposes the four
 * children in source order, and the serializer writes them in that same order. Only the item
 * sequence can change through Copy and the Builder, which rebuild through OraEmit and reuse the
 * keyword and both punctuators.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraStorageClause : OraPhysicalAttributesItem
	{
		public readonly OraKeyword Storage;
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Elements are OraStorageClauseItem subclasses such as OraOptimal and OraPctIncrease; the
		/// sequence itself must not be null, and an empty sequence passes validation.
		/// </summary>
		public readonly Sequence<OraStorageClauseItem> Items;
		public readonly SqlPunctuator Rpar;
		public new const string NodeName = "StorageClause";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778407284L;

		/// <summary>
		/// The conditional forces MemberValidation to run before chaining; storage is returned
		/// unchanged when it passes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraStorageClause(
			OraKeyword storage,
			SqlPunctuator lpar,
			Sequence<OraStorageClauseItem> items,
			SqlPunctuator rpar
		)
			: this(
				MemberValidation(storage, lpar, items, rpar) ? storage : default,
				lpar,
				items,
				rpar,
				0
			)
		{ }



		/// <summary>
		/// Checks in source order (storage, lpar, items, rpar) and names the first null member
		/// found.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword storage, SqlPunctuator lpar, Sequence<OraStorageClauseItem> items, SqlPunctuator rpar)
		{
			var memberName =
				storage is null ? nameof(Storage) :
				lpar is null ? nameof(Lpar) :
				items is null ? nameof(Items) :
				rpar is null ? nameof(Rpar) :
				default;
			if (memberName is not null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(OraStorageClause)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores all four members unchecked; the int filler only distinguishes this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraStorageClause(
			OraKeyword storage,
			SqlPunctuator lpar,
			Sequence<OraStorageClauseItem> items,
			SqlPunctuator rpar,
			int __filler
		)
			: base(0)
		{
			Storage = storage;
			Lpar = lpar;
			Items = items;
			Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		internal OraStorageClause(
			OraKeyword storage,
			SqlPunctuator lpar,
			Sequence<OraStorageClauseItem> items,
			SqlPunctuator rpar,
			ref LocationInfo locationInfo
		)
			: this(
				ref locationInfo,
				MemberValidation(storage, lpar, items, rpar) ? storage : default,
				lpar,
				items,
				rpar
			)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraStorageClause(
			ref LocationInfo locationInfo,
			OraKeyword storage,
			SqlPunctuator lpar,
			Sequence<OraStorageClauseItem> items,
			SqlPunctuator rpar
		)
			: base(ref locationInfo, false)
		{
			Storage = storage;
			Lpar = lpar;
			Items = items;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected OraStorageClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal OraStorageClause(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Error node at a location: isError is true and no member is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraStorageClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraStorageClause(PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.StorageClause;
		/// <summary>
		/// Slot 2 lets the Sequence fill the slot with its items; the other slots hold single
		/// nodes, and the order matches the four-slot count and the serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: { return slot.Fill(Storage); }
				case 1: { return slot.Fill(Lpar); }
				case 2: { return Items.Fill(ref slot); }
				case 3: { return slot.Fill(Rpar); }
				default: { throw new ArgumentException("Index out of bounds"); }
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static new Factory<OraStorageClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraStorageClause, Builder>
		{
			protected override OraStorageClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraStorageClause(ref location);
			}
			protected override OraStorageClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraStorageClause(text);
			}
			public override Builder CreateBuilder(OraStorageClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraStorageClause>
		{
			public override long Key => OraStorageClause.uniqueKey;
			/// <summary>
			/// Items go through SequenceExt.Serialize between the two punctuators, and CreateObject
			/// must read them back at that same position.
			/// </summary>
			protected override void WriteChildren(OraStorageClause node, SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Storage);
				ctx.Write<SqlPunctuator>(node.Lpar);
				SequenceExt.Serialize(node.Items, ctx);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}
			protected override OraStorageClause CreateObject(SerializerContext ctx)
			{
				// Reads the four children in write order and uses the filler constructor, which
				// skips the null check.
				return new OraStorageClause(
					(OraKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Sequence<OraStorageClauseItem>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					0
				);
			}
		}

		/// <summary>
		/// A null items argument keeps the current sequence; storage and both parentheses are
		/// always copied as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraStorageClause Copy(
			Sequence<OraStorageClauseItem> items = default,
			ICopyTrackerTokenSource trackerTokenSource = default
		)
		{
			var result = OraEmit.Instance.CreateStorageClause(
				Storage,
				Lpar,
				items ?? this.Items,
				Rpar
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer to each child in slot order, including the whole item sequence, and
		/// emits a fresh clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateStorageClause(
				ctx.Apply(Storage),
				ctx.Apply(Lpar),
				ctx.Apply(Items),
				ctx.Apply(Rpar)
			);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraStorageClause>
		{
			private Sequence<OraStorageClauseItem> items;
			/// <summary>
			/// Builds the sequence from elements; while it exists, its output takes priority over
			/// items in BuildImpl.
			/// </summary>
			private SequenceBuilder<OraStorageClauseItem> itemsBuilder;

			public Builder(OraStorageClause origin = default)
				: base(origin)
			{
				if (origin != null)
				{
					items = origin.Items;
				}
			}

			public override int TypeId => OraConstants.StorageClause;

			/// <summary>
			/// Created lazily from the current items; assigning Items discards it, so a later
			/// assignment is not undone by an older sequence builder.
			/// </summary>
			public SequenceBuilder<OraStorageClauseItem> ItemsBuilder =>
				itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items)
			);

			public Sequence<OraStorageClauseItem> Items
			{
				get { return items; }
				set
				{
					// Unlike the other builders, this setter accepts null at any time; a null then
					// reaches Copy as "keep", or reaches OraEmit without an origin.
					items = value;
					SetModified();
					itemsBuilder = default;
				}
			}

			protected override OraStorageClause BuildImpl()
			{
				if (Origin != null)
				{
					var result = Origin;
					;
					// Uses the sequence builder's output when it is non-null, otherwise items;
					// with an origin, a null there keeps Origin.Items.
					return result.Copy(
						itemsBuilder?.Build() ?? items,
						CopyTrackerToken
					);
				}
				else
				{
					try
					{
						var result = OraEmit.Instance;
						;
						return result.StorageClause(
							itemsBuilder?.Build() ?? items,
							Comments
						);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
