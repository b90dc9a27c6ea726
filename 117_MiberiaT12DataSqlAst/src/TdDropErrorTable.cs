/*
 * Holds a parsed DROP ERROR TABLE statement as an immutable syntax tree node with four keyword
 * children, Drop, Error, Table and For, and one name child, DataTableName. The internal
 * constructors reject a null child before chaining to protected constructors that only store
 * fields; the error-node constructors store no children. GetSlot, Replace and the nested
 * Serializer all use the same five-child order. Copy and the Builder take only DataTableName from
 * the caller.
 */
#pragma warning disable

using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    ///DROP ERROR TABLE FOR tablename;
    /// </summary>
    [Category("DDL")]
    [GrammarElement("DROP ERROR TABLE")]
    public class TdDropErrorTable : Miberia.AnsiSql.AST.SqlDataDefinitionLanguage, IT12DataAst
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Error;
		public readonly SqlKeyword Table;
		public readonly SqlKeyword For;
		/// <summary>
		/// This is the only child that Copy and the Builder take from the caller. The keyword
		/// children come either from the original node or from TdEmit.
		/// </summary>
		public readonly SqlName DataTableName;

		public const string NodeName = "DropErrorTable";

		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723624013918L;

		/// <summary>
		/// Reads TdLanguageServices.InitToken when this type is first initialized, so
		/// TdLanguageServices is initialized before any node of this type exists.
		/// </summary>
		static TdDropErrorTable()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation runs in the chained constructor's argument list and either throws or
		/// returns true, so a null child fails before any field is set and drop is passed through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropErrorTable(SqlKeyword drop, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName dataTableName)
			: this(MemberValidation(drop, error, table, @for, dataTableName) ? drop : null, error, table, @for, dataTableName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName dataTableName)
		{
			// Checks the children in statement order and names only the first null; with table and
			// dataTableName both null, the exception names Table.
			string missing = drop is null ? "Drop"
				: error is null ? "Error"
				: table is null ? "Table"
				: @for is null ? "For"
				: dataTableName is null ? "DataTableName"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdDropErrorTable must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// __filler only selects this unchecked overload. The Serializer uses it to store children
		/// exactly as read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropErrorTable(SqlKeyword drop, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName dataTableName, int __filler)
			: base(0)
		{
			_ = InitToken;
			Drop = drop;
			Error = error;
			Table = table;
			For = @for;
			DataTableName = dataTableName;
		}

		[ExcludeFromCodeCoverage]
		internal TdDropErrorTable(SqlKeyword drop, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName dataTableName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, error, table, @for, dataTableName) ? drop : null, error, table, @for, dataTableName)
		{
		}

		/// <summary>
		/// Like the __filler overload, this stores the five children without checks, but it also
		/// passes the location to the base class with isError set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropErrorTable(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName dataTableName)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Drop = drop;
			Error = error;
			Table = table;
			For = @for;
			DataTableName = dataTableName;
		}

		/// <summary>
		/// This constructor and the three below assign no children, so all five fields stay null on
		/// nodes built this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropErrorTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdDropErrorTable(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdDropErrorTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdDropErrorTable(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DropErrorTable;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 to 4 follow statement order, with the four keywords filled as Atom and
			// DataTableName as ICompound; any index outside the five given by SlotCount throws
			// ArgumentException.
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Drop);
				case 1:
					return slot.Fill((Atom)Error);
				case 2:
					return slot.Fill((Atom)Table);
				case 3:
					return slot.Fill((Atom)For);
				case 4:
					return slot.Fill((ICompound)DataTableName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdDropErrorTable, Builder> Factory
		{
			// Creates the NodeFactory on first access and returns that same instance afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Reuses the four keywords and takes the given dataTableName, or the current one when null
		/// is passed. It builds the node through TdEmit and records the copy with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdDropErrorTable Copy(SqlName dataTableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdDropErrorTable copy = TdEmit.Instance.CreateDropErrorTable(Drop, Error, Table, For, dataTableName ?? DataTableName);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each of the five children through the replacer context and builds a fresh
			// node from the results.
			return TdEmit.Instance.CreateDropErrorTable(
				ctx.Apply<SqlKeyword>(Drop),
				ctx.Apply<SqlKeyword>(Error),
				ctx.Apply<SqlKeyword>(Table),
				ctx.Apply<SqlKeyword>(For),
				ctx.Apply<SqlName>(DataTableName));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdDropErrorTable, Builder>
		{
			protected override TdDropErrorTable CreateErrorNode(ref LocationInfo location)
			{
				return new TdDropErrorTable(ref location);
			}

			protected override TdDropErrorTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdDropErrorTable(text);
			}

			public override Builder CreateBuilder(TdDropErrorTable node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdDropErrorTable>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must match the five reads in CreateObject below, or
			/// deserialized children would land in the wrong fields.
			/// </summary>
			protected override void WriteChildren(TdDropErrorTable node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Drop);
				ctx.Write<SqlKeyword>(node.Error);
				ctx.Write<SqlKeyword>(node.Table);
				ctx.Write<SqlKeyword>(node.For);
				ctx.Write<SqlName>(node.DataTableName);
			}

			protected override TdDropErrorTable CreateObject(SerializerContext ctx)
			{
				return new TdDropErrorTable(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdDropErrorTable>
		{
			private BaseBuilder.Member<SqlName> dataTableName;

			/// <summary>
			/// Starting from an existing node copies its DataTableName into the builder; otherwise
			/// the member stays unset until it is given a value.
			/// </summary>
			public Builder(TdDropErrorTable origin = null) : base(origin)
			{
				if (origin is not null)
				{
					dataTableName.Value = origin.DataTableName;
				}
			}

			public override int TypeId => TdConstants.DropErrorTable;

			public SqlName DataTableName
			{
				get { return dataTableName.Value; }
				// Rejects null right away with ArgumentNullException instead of leaving it for
				// BuildImpl to report.
				set { dataTableName.SetValue(value ?? throw new ArgumentNullException("value", "DataTableName value can't be null."), this); }
			}

			public TBuilder GetDataTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref dataTableName);
			}

			public void SetDataTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				dataTableName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetDataTableNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.dataTableName);
			}

			/// <summary>
			/// With an origin node, the build copies it using the builder's DataTableName.
			/// Otherwise it creates a node from DataTableName and Comments through TdEmit and turns
			/// an ArgumentNullException into the builder's missing-member exception.
			/// </summary>
			protected override TdDropErrorTable BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(dataTableName.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.DropErrorTable(dataTableName.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

#pragma warning restore
