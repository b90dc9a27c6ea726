using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// AST node type related to TableType.
	/// </summary>
	/// <example>
	/// table.ColumnDeclaration ( table.Ltype, table.Rtype )
	/// <br/><br/>
	/// Where table.ColumnDeclaration, table.Ltype and table.Rtype are of type
	/// <see cref="Sequence&lt;SqlColumnDefinition, SqlComma&gt;"/>,
	/// <see cref="SqlPunctuator"/> and
	/// <see cref="SqlPunctuator"/>, respectively.
	/// </example>
	/// <seealso cref="BQEmit.CreateTableType"/>
	/// <seealso cref="BQEmit.TableType(Sequence&lt;SqlColumnDefinition, SqlComma&gt;, Comments)"/>
	public class BQTableType : SqlDataType
	{
		/// <summary>
		/// Keyword token of the type; required, so every validating constructor rejects null here.
		/// </summary>
		public readonly SqlKeyword Table;

		/// <summary>
		/// Opening punctuator before the column list; required and never null on a validated node.
		/// </summary>
		public readonly SqlPunctuator Ltype;

		/// <summary>
		/// Comma-separated column definitions; the only member a Copy or a Builder can replace, the
		/// punctuators and keyword are always carried over.
		/// </summary>
		public readonly Sequence<SqlColumnDefinition, SqlComma> ColumnDeclaration;

		public readonly SqlPunctuator Rtype;

		public const string NodeName = "TableType";

		private static readonly Zenletia.Common.Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Serializer key for this node type; it must stay unique among exported serializers and
		/// must not change, or previously serialized trees can no longer be read back.
		/// </summary>
		private const long uniqueKey = 639276723730091129L;

		/// <summary>
		/// Gets the value of this <see cref="BQTableType"/> instance.
		/// </summary>
		public override SqlType Value
		{
			get
			{
				// A table type reports Table.
				return SqlType.Table;
			}
		}

		public override string GetName(NameFormat format)
		{
			return NodeName;
		}

		public override IEnumerable<string> Names
		{
			get
			{
				// Yields exactly one empty name rather than nothing, so callers iterating Names
				// always see one entry.
				yield return string.Empty;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQTableType"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQTableType(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype)
			: this(MemberValidation(table, ltype, columnDeclaration, rtype) ? table : null, ltype, columnDeclaration, rtype, 0)
		{
		}

		/// <summary>
		/// Checks members in declaration order and reports only the first null one, for example
		/// Ltype when both Ltype and Rtype are null. Returns true so it can run inside a
		/// constructor initializer before the chained constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype)
		{
			string memberName = table == null ? "Table" : ltype == null ? "Ltype" : columnDeclaration == null ? "ColumnDeclaration" : rtype == null ? "Rtype" : null;
			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "BQTableType must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQTableType"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQTableType(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype, int __filler)
			: base(0)
		{
			// Reading InitToken forces the static constructor to run, so language services are
			// initialized before any node exists.
			_ = InitToken;
			this.Table = table;
			this.Ltype = ltype;
			this.ColumnDeclaration = columnDeclaration;
			this.Rtype = rtype;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQTableType"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQTableType(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(table, ltype, columnDeclaration, rtype) ? table : null, ltype, columnDeclaration, rtype)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQTableType"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQTableType(ref LocationInfo locationInfo, SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype)
			: base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			this.Table = table;
			this.Ltype = ltype;
			this.ColumnDeclaration = columnDeclaration;
			this.Rtype = rtype;
		}

		/// <summary>
		/// Creates the error node for BQTableType.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQTableType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQTableType"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQTableType(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQTableType"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQTableType(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQTableType"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQTableType(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Gets the id of this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return BQConstants.TableType;
			}
		}

		/// <summary>
		/// Returns the child at <paramref name="index"/> position.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{

			switch (index)
			{
				// Slot order must match field order, the serializer write order and SlotCount; the
				// sequence fills its own slot.
				case 0: return slot.Fill(Table);
				case 1: return slot.Fill(Ltype);
				case 2: return ColumnDeclaration.Fill(ref slot);
				case 3: return slot.Fill(Rtype);
				default:
					// Valid indexes are 0 to 3; anything else throws instead of returning an empty
					// slot.
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Gets the number of children this <see cref="BQTableType"/> instance has.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must stay equal to the number of cases handled in GetSlot.
				return 4;
			}
		}

		/// <summary>
		/// Gets the Factory of this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<BQTableType, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Copies this <see cref="BQTableType"/> instance with the new values for the provided members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public BQTableType Copy(Sequence<SqlColumnDefinition, SqlComma> columnDeclaration = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current column list, so Copy cannot be used to clear it;
			// the copy goes through the emitter, not the raw constructor.
			var result = BQEmit.Instance.CreateTableType(Table, Ltype, columnDeclaration ?? ColumnDeclaration, Rtype);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Replaces the children of this instance with new instances using the give ReplacerContext ctx.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every child, punctuators included, passes through the replacer, unlike Copy.
			return BQEmit.Instance.CreateTableType(ctx.Apply(Table), ctx.Apply(Ltype), ctx.Apply(ColumnDeclaration), ctx.Apply(Rtype));
		}

		/// <summary>
		/// Gets the <see cref="LanguageServices" /> instance responsible for this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return BQLanguageServices.Instance;
			}
		}

		static BQTableType()
		{
			// Taking the token from the language services ties this type's initialization to
			// theirs.
			InitToken = BQLanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQTableType, Builder>
		{
			protected override BQTableType CreateErrorNode(ref LocationInfo location)
			{
				return new BQTableType(ref location);
			}

			protected override BQTableType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQTableType(text);
			}

			public override BQTableType.Builder CreateBuilder(BQTableType node)
			{
				return new BQTableType.Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "ctx", Justification = "False positive. CompundSerializer.Write already takes care of this.")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQTableType>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(BQTableType node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Write order is the read order in CreateObject; changing one without the other
				// corrupts deserialization.
				ctx.Write(node.Table);
				ctx.Write(node.Ltype);
				node.ColumnDeclaration.Serialize(ctx);
				ctx.Write(node.Rtype);
			}

			protected override BQTableType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads run left to right in argument order, matching WriteChildren. The filler
				// overload skips null validation, so this trusts the stream.
				return new BQTableType((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlColumnDefinition, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Represents a builder for non-terminal node <see cref="BQTableType"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQTableType>
		{
			Sequence<SqlColumnDefinition, SqlComma> columnDeclaration;

			SequenceBuilder<SqlColumnDefinition, SqlComma> columnDeclarationBuilder;

			public Builder(BQTableType origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.columnDeclaration = origin.ColumnDeclaration;
				}
			}

			public override int TypeId { get { return BQConstants.TableType; } }

			public SequenceBuilder<SqlColumnDefinition, SqlComma> ColumnDeclarationBuilder
			{
				get
				{
					// Built lazily from the current list and dropped whenever ColumnDeclaration is
					// set, so a stale builder never overrides a newer direct assignment.
					return columnDeclarationBuilder ?? (columnDeclarationBuilder = CreateSequenceBuilder<SqlColumnDefinition, SqlComma>(columnDeclaration));
				}
			}

			public Sequence<SqlColumnDefinition, SqlComma> ColumnDeclaration
			{
				get { return columnDeclaration; }
				set
				{
					columnDeclaration = value;
					SetModified();
					columnDeclarationBuilder = null;
				}
			}

			protected override BQTableType BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the other members are taken from it; a pending sequence
					// builder wins over the stored list.
					return Origin.Copy(columnDeclarationBuilder?.Build() ?? columnDeclaration, CopyTrackerToken);
				}

				try
				{
					// Without an origin the emitter supplies the keyword and punctuators; a null
					// column list surfaces as a missing-member error rather than a raw null
					// exception.
					return BQEmit.Instance.TableType(columnDeclarationBuilder?.Build() ?? columnDeclaration, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
