/*
 * Represents a table compression clause as an immutable syntax node. The node holds an optional
 * row/column keyword, an optional STORE keyword, a required compress-or-nocompress keyword and a
 * sequence of compression options. Internal constructors require the last two children and allow
 * the optional ones to be empty. GetSlot, Serializer, Replace and Copy walk the four children in
 * one fixed order that must stay aligned with SlotCount. The nested Builder keeps each child as a
 * plain value, a nullable flag or a sequence builder, and produces the node by copying an origin
 * or calling the emitter.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;

	public class OraTableCompression : OraClause
	{
		public readonly Zenletia.Common.AST.Option<OraRowColumnKeyword> RowColumn;
		public readonly Zenletia.Common.AST.Option<OraKeyword> Store;
		public readonly OraCompressNoCompressKeyword CompressNoCompress;
		public readonly Zenletia.Common.AST.Sequence<OraTableCompressionOption> TableCompressionOptions;

		/// <summary>
		/// Only CompressNoCompress and TableCompressionOptions are checked, in that order;
		/// RowColumn and Store are Options and may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(OraCompressNoCompressKeyword compressNoCompress, Zenletia.Common.AST.Sequence<OraTableCompressionOption> tableCompressionOptions)
		{
			string missingMember = compressNoCompress == null ? "CompressNoCompress"
				: tableCompressionOptions == null ? "TableCompressionOptions"
				: null;
			if (missingMember != null)
				throw new System.ArgumentNullException(missingMember, "OraTableCompression must not contain null members.");
			return true;
		}

		/// <summary>
		/// The conditional never yields default because MemberValidation returns true or throws; it
		/// runs the check before delegating to the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableCompression(Zenletia.Common.AST.Option<OraRowColumnKeyword> rowColumn, Zenletia.Common.AST.Option<OraKeyword> store, OraCompressNoCompressKeyword compressNoCompress, Zenletia.Common.AST.Sequence<OraTableCompressionOption> tableCompressionOptions) : this(MemberValidation(compressNoCompress, tableCompressionOptions) ? rowColumn : default, store, compressNoCompress, tableCompressionOptions, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraTableCompression(Zenletia.Common.AST.Option<OraRowColumnKeyword> rowColumn, Zenletia.Common.AST.Option<OraKeyword> store, OraCompressNoCompressKeyword compressNoCompress, Zenletia.Common.AST.Sequence<OraTableCompressionOption> tableCompressionOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(compressNoCompress, tableCompressionOptions) ? rowColumn : default, store, compressNoCompress, tableCompressionOptions) { }

		/// <summary>
		/// Stores children without validation; the int parameter only separates this signature from
		/// the validating constructor and is otherwise ignored.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableCompression(Zenletia.Common.AST.Option<OraRowColumnKeyword> rowColumn, Zenletia.Common.AST.Option<OraKeyword> store, OraCompressNoCompressKeyword compressNoCompress, Zenletia.Common.AST.Sequence<OraTableCompressionOption> tableCompressionOptions, int __filler)
			: base(0)
		{
			this.RowColumn = rowColumn;
			this.Store = store;
			this.CompressNoCompress = compressNoCompress;
			this.TableCompressionOptions = tableCompressionOptions;
		}

		[ExcludeFromCodeCoverage]
		protected OraTableCompression(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<OraRowColumnKeyword> rowColumn, Zenletia.Common.AST.Option<OraKeyword> store, OraCompressNoCompressKeyword compressNoCompress, Zenletia.Common.AST.Sequence<OraTableCompressionOption> tableCompressionOptions)
			: base(ref locationInfo, false)
		{
			this.RowColumn = rowColumn;
			this.Store = store;
			this.CompressNoCompress = compressNoCompress;
			this.TableCompressionOptions = tableCompressionOptions;
		}

		/// <summary>
		/// Lets derived types choose the error flag themselves, unlike the location-only
		/// constructor below, which always marks an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableCompression(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal OraTableCompression(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Error-node constructor reached from NodeFactory.CreateErrorNode; children stay unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTableCompression(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraTableCompression(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.TableCompression;
			}
		}

		/// <summary>
		/// Slots 0 to 3 follow declaration order; the Option and Sequence children fill the slot
		/// themselves, and other indexes throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return this.RowColumn.Fill(ref slot);
				case 1: return this.Store.Fill(ref slot);
				case 2: return slot.Fill(this.CompressNoCompress);
				case 3: return this.TableCompressionOptions.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// Built on first access and reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraTableCompression, OraTableCompression.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		public const string NodeName = "TableCompression";
		private static NodeFactory factory;

		/// <summary>
		/// rowColumn is a nullable Option so callers can tell keep (null) from replace, including
		/// replacing with an empty Option. For store, null keeps Store, true inserts STORE and
		/// false clears it, and other null arguments keep the current child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTableCompression Copy(Zenletia.Common.AST.Option<OraRowColumnKeyword>? rowColumn = null, bool? store = null, OraCompressNoCompressKeyword compressNoCompress = null, Zenletia.Common.AST.Sequence<OraTableCompressionOption> tableCompressionOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraTableCompression result = OraEmit.Instance.CreateTableCompression(rowColumn.HasValue ? rowColumn.Value : this.RowColumn, store.HasValue ? (store.Value ? (OraKeyword)(Keyword.Store) : Zenletia.Common.AST.Option.Empty) : this.Store, compressNoCompress ?? this.CompressNoCompress, tableCompressionOptions ?? this.TableCompressionOptions);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the context to each child in slot order and rebuilds the node through the
		/// emitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateTableCompression(
				ctx.Apply(this.RowColumn),
				ctx.Apply(this.Store),
				ctx.Apply(this.CompressNoCompress),
				ctx.Apply(this.TableCompressionOptions));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraTableCompression, Builder>
		{
			protected override OraTableCompression CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraTableCompression(ref location);
			}

			protected override OraTableCompression CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraTableCompression(text);
			}

			public override Builder CreateBuilder(OraTableCompression node)
			{
				return new Builder(node);
			}

		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraTableCompression>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The order must match CreateObject: RowColumn, Store, CompressNoCompress, then the
			/// options.
			/// </summary>
			protected override void WriteChildren(OraTableCompression node, SerializerContext ctx)
			{
				node.RowColumn.Serialize(ctx);
				node.Store.Serialize(ctx);
				ctx.Write(node.CompressNoCompress);
				node.TableCompressionOptions.Serialize(ctx);
			}

			/// <summary>
			/// Goes through the filler constructor, so no null check runs on deserialized children.
			/// </summary>
			protected override OraTableCompression CreateObject(SerializerContext ctx)
			{
				return new OraTableCompression(Zenletia.Common.AST.Option<OraRowColumnKeyword>.Read(ctx), Zenletia.Common.AST.Option<OraKeyword>.Read(ctx), (OraCompressNoCompressKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<OraTableCompressionOption>.Read(ctx), 0);
			}
		}
		private const long uniqueKey = 639276723778679962L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraTableCompression>
		{
			/// <summary>
			/// Held as a plain keyword rather than an Option; it stays null when the origin has no
			/// row/column keyword.
			/// </summary>
			private OraRowColumnKeyword rowColumn;
			/// <summary>
			/// Set to true only when the origin has STORE and left null otherwise; BuildImpl passes
			/// it straight to Copy, where null keeps the origin's Store.
			/// </summary>
			private bool? store;
			private OraCompressNoCompressKeyword compressNoCompress;
			private Zenletia.Common.AST.Sequence<OraTableCompressionOption> tableCompressionOptions;
			private Zenletia.Common.AST.SequenceBuilder<OraTableCompressionOption> tableCompressionOptionsBuilder;

			public Builder(OraTableCompression origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.RowColumn.HasValue)
						this.rowColumn = origin.RowColumn.Value;
					if (origin.Store.HasValue)
						this.store = origin.Store.HasValue;
					this.compressNoCompress = origin.CompressNoCompress;
					this.tableCompressionOptions = origin.TableCompressionOptions;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.TableCompression;
				}
			}

			public OraRowColumnKeyword RowColumn
			{
				get
				{
					return this.rowColumn;
				}

				set
				{
					this.rowColumn = value;
					SetModified();
				}
			}

			public bool? Store
			{
				get
				{
					return this.store;
				}

				set
				{
					this.store = value;
					SetModified();
				}
			}

			public OraCompressNoCompressKeyword CompressNoCompress
			{
				get
				{
					return this.compressNoCompress;
				}

				set
				{
					// Null is refused only for a builder with no origin. With an origin, a null
					// value makes Copy fall back to the origin's keyword through its null
					// coalescing, so the built node still has one.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "CompressNoCompress value can't be null.");
					this.compressNoCompress = value;
					SetModified();
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<OraTableCompressionOption> TableCompressionOptionsBuilder
			{
				get
				{
					// Created on first access from the current sequence; once it exists, its Build
					// result replaces tableCompressionOptions in BuildImpl.
					return this.tableCompressionOptionsBuilder ?? (this.tableCompressionOptionsBuilder = CreateSequenceBuilder<OraTableCompressionOption>(this.tableCompressionOptions));
				}
			}

			public Zenletia.Common.AST.Sequence<OraTableCompressionOption> TableCompressionOptions
			{
				get
				{
					return this.tableCompressionOptions;
				}

				// Resetting the builder stops earlier edits made through
				// TableCompressionOptionsBuilder from overriding the new sequence.
				set
				{
					this.tableCompressionOptions = value;
					SetModified();
					this.tableCompressionOptionsBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, the builder's fields go through Copy, so unchanged parts come from
			/// the origin. Without one, the emitter takes compressNoCompress first, then rowColumn,
			/// store, the options and Comments, and a null-argument failure is turned into the
			/// builder's missing-member exception.
			/// </summary>
			protected override OraTableCompression BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy((Zenletia.Common.AST.Option<OraRowColumnKeyword>)this.rowColumn, this.store, this.compressNoCompress, this.tableCompressionOptionsBuilder?.Build() ?? this.tableCompressionOptions, CopyTrackerToken);
				try
				{
					return OraEmit.Instance.TableCompression(this.compressNoCompress, this.rowColumn, this.store, this.tableCompressionOptionsBuilder?.Build() ?? this.tableCompressionOptions, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
