using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

namespace Miberia.SnowFlake.Sql.Ast
{	
	/// <summary>
	/// Truncate-table node for the warehouse dialect, adding an optional IfExists clause after the
	/// Table keyword to the inherited statement. Instances are immutable, so changes go through
	/// Copy, Replace or Builder.
	/// </summary>
	public class SfTruncateTableStatement : SqlTruncateTableStatement
	{
		/// <summary>
		/// Places IfExists directly after Table, matching the slot order in GetSlot and the write
		/// order in the serializer.
		/// </summary>
		[After("Table")]
		public readonly Option<SqlIfNotExists> IfExists;
		public const string NodeName = "TruncateTableStatement";
		private static readonly Nil InitToken = SfLanguageServices.InitToken;
		/// <summary>
		/// Identifies this node type in serialized data and must stay unique among serializers,
		/// because CreateObject is chosen by this key.
		/// </summary>
		private const long uniqueKey = 639276724022897937L;

		/// <summary>
		/// Factory for member validation
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfTruncateTableStatement(
			SqlKeyword truncate,
			Option<SqlKeyword> table,
			Option<SqlIfNotExists> ifExists,
			Sequence<SqlName, SqlComma> names,
			Sequence<ISqlTruncateTableOption> options)
			: this(
				MemberValidation(truncate, names, options) ? truncate : null,
				table,
				ifExists,
				names,
				options,
				0)
		{
		}

		/// <summary>
		/// Throws on the first null among Truncate, Names and Options, checked in that order. Table
		/// and IfExists are Options and may be empty, so they are not checked. Returns true only so
		/// it can sit inside a constructor-chaining expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword truncate,
			Sequence<SqlName, SqlComma> names,
			Sequence<ISqlTruncateTableOption> options)
		{
			// If both truncate and names are null, only "Truncate" is reported.
			var param =
			truncate == null
				? "Truncate"
				: names == null
					? "Names"
					: options == null
						? "Options"
						: null;
			if (param != null) throw new ArgumentNullException(param, "SfTruncateTableStatement must not contain null members.");
			return true;
		}


		/// <summary>
		/// Constructor for internal use only. Used by generated code.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfTruncateTableStatement(
				SqlKeyword truncate,
				Option<SqlKeyword> table,
				Option<SqlIfNotExists> ifExists,
				Sequence<SqlName, SqlComma> names,
				Sequence<ISqlTruncateTableOption> options,
				int __filler)
			: base(truncate,
							table,
							names,
							options,
							 0)
		{
			// Reads the language's init token before any field is set, like every constructor of
			// this class.
			var nil = InitToken;
			// The base constructor does not take IfExists, so it is assigned here after the base
			// members are set.
			IfExists = ifExists;
		}

		/*************************************************************************/
		/* All construction methods of objects of this class funnel to this one. */
		/*************************************************************************/

		/// <summary>
		/// Factory for member validation
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfTruncateTableStatement(
			SqlKeyword truncate,
			Option<SqlKeyword> table,
			Option<SqlIfNotExists> ifExists,
			Sequence<SqlName, SqlComma> names,
			Sequence<ISqlTruncateTableOption> options,
			ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation(truncate, names, options) ? truncate : null,
				table,
				ifExists,
				names,
				options)
		{ }


		/// <summary>
		/// Constructor for internal use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfTruncateTableStatement(
				ref LocationInfo locationInfo,
				SqlKeyword truncate,
				Option<SqlKeyword> table,
				Option<SqlIfNotExists> ifExists,
				Sequence<SqlName, SqlComma> names,
				Sequence<ISqlTruncateTableOption> options)
			: base(ref locationInfo,
							truncate,
							table,
							names,
							options)
		{
			var nil = InitToken;
			IfExists = ifExists;
		}


		/// <summary>
		/// Clone constructor used by derived classes
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfTruncateTableStatement(
			ref LocationInfo locationInfo,
			Boolean isError)
			: base(ref locationInfo, isError)
		{
			// The IfExists field stays at its default here; callers of this constructor fill
			// members themselves.
			var nil = InitToken;
		}

		/***********************************************************/
		/* The following constructors are used in error scenarios. */
		/***********************************************************/

		/// <summary>
		/// Error node constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfTruncateTableStatement(Sequence<PlainAtom> text) : base(text)
		{
			var nil_x_ = InitToken;
		}

		/// <summary>
		/// Error node at a source location; the true passed to base marks it as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfTruncateTableStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var nil_x_ = InitToken;
		}

		/// <summary>
		/// Clone error node constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfTruncateTableStatement(PlainAtom node)
			: base(node)
		{
			var nil = InitToken;
		}

		/// <summary>
		/// Overrides Node and returns <see cref="SfConstants.TruncateTableStatement"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.TruncateTableStatement;
		/// <summary>
		/// Gets the node child at index <paramref name="index"/>.
		/// </summary>
		/// <param name="index">The zero based index of the child.</param>
		/// <returns>The child at index <paramref name="index"/></returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order: Truncate, Table, IfExists, Names, Options. Keep
			// this order, SlotCount and the serializer order in step.
			switch (index)
			{
			case 0:
				// Truncate is a plain node, so the slot fills it directly. The other members fill
				// the slot themselves because they are Options or Sequences.
				return slot.Fill(this.Truncate);
			case 1:
				return this.Table.Fill(ref slot);
			case 2:
				return this.IfExists.Fill(ref slot);
			case 3:
				return this.Names.Fill(ref slot);
			case 4:
				return this.Options.Fill(ref slot);
            default:
				// Any index outside 0 to 4 throws, including negative ones.
				throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Number of slots in this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;
		/// <summary>
		/// Created lazily on first use. Concurrent first calls may each build a factory, and the
		/// last assignment wins.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Factory for constructing instances and builders of <see cref="SfTruncateTableStatement"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfTruncateTableStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfTruncateTableStatement, Builder>
		{
			protected override SfTruncateTableStatement CreateErrorNode(ref LocationInfo location)
			{
				return new SfTruncateTableStatement(ref location);
			}

			protected override SfTruncateTableStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfTruncateTableStatement(text);
			}

			public override Builder CreateBuilder(SfTruncateTableStatement node)
			{
				return new Builder (node);
			}
		}
		/// <summary>
		/// Serializer for the <see cref="SfTruncateTableStatement"/> node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfTruncateTableStatement>
		{
			/// <summary>
			/// Exported through MEF as an ISerializerDelegate, so it is found by discovery rather
			/// than by direct reference.
			/// </summary>
			public override long Key => uniqueKey;
			/// <summary>
			/// The write order here must match the read order in CreateObject exactly. A mismatch
			/// reads members into the wrong positions.
			/// </summary>
			protected override void WriteChildren(SfTruncateTableStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Truncate);
				node.Table.Serialize(ctx);
				node.IfExists.Serialize(ctx);
				node.Names.Serialize<SqlName, SqlComma>(ctx);
				node.Options.Serialize<ISqlTruncateTableOption>(ctx);
			}

			protected override SfTruncateTableStatement CreateObject(SerializerContext ctx)
			{
				// Goes through the unvalidated constructor, so a stream holding a null Truncate
				// gives a node with no exception.
				return new SfTruncateTableStatement((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Sequence<ISqlTruncateTableOption>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Builder for <see cref="SfTruncateTableStatement"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfTruncateTableStatement>
		{
			/// <summary>
			/// Table is kept only as present or absent. The keyword's own token is rebuilt from
			/// Keyword.Table on Build, and null means "unchanged" when copying.
			/// </summary>
			private Boolean? table;
			private Member<SqlIfNotExists> ifExists;
			private Sequence<SqlName, SqlComma> names;
			private SequenceBuilder<SqlName, SqlComma> namesBuilder;
			private Sequence<ISqlTruncateTableOption> options;
			private SequenceBuilder<ISqlTruncateTableOption> optionsBuilder;

			public Builder(SfTruncateTableStatement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Stores true only when Table is present. An absent Table leaves null, which
					// Copy treats as "keep the origin's value", and that value is also absent.
					if (origin.Table.HasValue) this.table = origin.Table.HasValue;
					if (origin.IfExists.HasValue) ifExists.Value = origin.IfExists.Value;

					this.names = origin.Names;
					this.options = origin.Options;
				}
			}
			public override int TypeId => SfConstants.TruncateTableStatement;

			public Boolean? Table
			{
				get
				{
					return this.table;
				}

				set
				{
					this.table = value;
					this.SetModified();
				}
			}
			public SqlIfNotExists IfExists
			{
				get
				{
					return ifExists.Value;
				}

				set
				{
                     ifExists.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets the child builder for <see cref="IfExists"/> if it exists or
			/// creates a new one from the specified factory if not.
			/// </summary>
			/// <typeparam name="TNode">Type of node associated with the child builder.</typeparam>
			/// <typeparam name="TBuilder">Type of the child builder.</typeparam>
			/// <param name="factory">Node factory in case the child builder doesn't exist.</param>
			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
                // Reuses any existing child builder for IfExists. Otherwise it creates one from
                // the factory, seeded from the current value.
                return GetBuilder(factory, ref ifExists);
			}

			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
			{
				this.ifExists.SetBuilder(builder, this);
			}

			/// <summary>
			/// Creates a MemberProxy for <see cref="IfExists"/>.            
			/// </summary>
			public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.ifExists);

			public SequenceBuilder<SqlName, SqlComma> NamesBuilder
			{
				get
				{
					// The sequence builder is created lazily from the current Names. Once it
					// exists, Build prefers its output over the names field.
					return this.namesBuilder ?? (this.namesBuilder = this.CreateSequenceBuilder(this.names));
				}
			}
			public Sequence<SqlName, SqlComma> Names
			{
				get
				{
					return this.names;
				}

				set
				{
					this.names = value;
					this.SetModified();
					// Dropping the cached builder makes the assigned sequence win over edits made
					// earlier through NamesBuilder.
					this.namesBuilder = null;
				}
			}
			public SequenceBuilder<ISqlTruncateTableOption> OptionsBuilder
			{
				get
				{
					return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options));
				}
			}
			public Sequence<ISqlTruncateTableOption> Options
			{
				get
				{
					return this.options;
				}

				set
				{
					this.options = value;
					this.SetModified();
					// Same rule as Names: assigning Options discards pending OptionsBuilder edits.
					this.optionsBuilder = null;
				}
			}

			/// <inheritdoc />
			protected override SfTruncateTableStatement BuildImpl()
			{
				// With an origin, Build copies the origin so the copy tracker links old and new
				// nodes. Without one, it emits a fresh node that carries the builder's Comments.
				if (Origin != null)
				{
					// A pending child builder for IfExists takes precedence over its stored value.
					// An absent IfExists becomes an empty Option.
					return this.Origin.Copy(
						table,
						Option.New(this.ifExists.Builder?.Build() ?? ifExists.Value),
						namesBuilder?.Build() ?? names,
						optionsBuilder?.Build() ?? options,
						CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.TruncateTableStatement(
						table, this.ifExists.Builder?.Build() ?? ifExists.Value, namesBuilder?.Build() ?? names, optionsBuilder?.Build() ?? options, Comments);
				}
				catch (ArgumentNullException x)
				{
					// Turns a null-member failure from validation into the builder's
					// missing-member error.
					throw GetMissingMemberException(x);
				}
			}
		}
		
		/// <summary>
		/// Returns a copy of this node with the values of the nodes children changed.
		/// </summary>
		/// <param name="table">The new value to overrides the child <see cref="Table"/>.</param>
		/// <param name="ifExists">The new value to overrides the child <see cref="IfExists"/>.</param>		/// <param name="names">The new value to overrides the child <see cref="Names"/>.</param>
		/// <param name="options">The new value to overrides the child <see cref="Options"/>.</param>
		/// <param name="trackerTokenSource"><see>ICopyTrackerTokenSource.Token</see> associated with this node.</param>
		[ExcludeFromCodeCoverage]
		public SfTruncateTableStatement Copy(
			Boolean? table = null,
			Option<SqlIfNotExists>? ifExists = null,
			Sequence<SqlName, SqlComma> names = null,
			Sequence<ISqlTruncateTableOption> options = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child. For table, true yields a fresh Table
			// keyword and false removes it.
			var copy = SfEmit.Instance.CreateTruncateTableStatement(
				this.Truncate,
				table == null ? Table : table.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Table : Option.Empty,
				ifExists == null ? IfExists : ifExists.Value,
				names ?? this.Names,
				options ?? this.Options);
			// Records the copy against the tracker token so later passes can map the original to
			// the copy.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with each child passed through the replacer. The Truncate keyword is
		/// applied too, unlike in Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateTruncateTableStatement(
				ctx.Apply<SqlKeyword>(Truncate),
				ctx.Apply<SqlKeyword>(Table),
				ctx.Apply<SqlIfNotExists>(IfExists),
				ctx.Apply<SqlName, SqlComma>(Names),
				ctx.Apply<ISqlTruncateTableOption>(Options));
		}

		/// <summary>
		/// Overrides <see cref="Node.Services"/> returns an instance of <see cref="SfLanguageServices"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;
	}
}
