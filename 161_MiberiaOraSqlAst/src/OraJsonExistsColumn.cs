/*
 * Defines the syntax-tree node for a JSON table column that carries an EXISTS keyword, extending
 * the regular JSON table column with that keyword as an extra child. Public constructors reject
 * null required children. The protected ones store the parts, or build error nodes from a location
 * or raw text. GetSlot, the serializer and Replace all walk the same six children in one order:
 * name, data type, EXISTS, PATH, path specification, ON EMPTY/ERROR behaviors. The nested Builder
 * gathers edits, then builds through Copy when it started from an existing node, or through
 * OraEmit when it started empty.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CA2214, CS0108, CS1591
namespace Miberia.Ora.Sql.Ast
{
	public class OraJsonExistsColumn : SqlJsonTableRegularColumnDefinition, IOraAst, IAst, IVisitable<IAst>, ILocatable
	{
		/// <summary>
		/// The keyword child placed after the data type; none of Copy, Replace or the Builder takes
		/// a new value for it, so Copy carries it over unchanged.
		/// </summary>
		[AfterAttribute("DataType")]
		public readonly SqlKeyword Exists;
		public const string NodeName = "JsonExistsColumn";
		private static readonly Nil InitToken;
		private static OraJsonExistsColumn.NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key to identify this node type in serialized data; changing
		/// it breaks reading data written earlier.
		/// </summary>
		private const long uniqueKey = 639276723780761843L;

		/// <summary>
		/// The ternary runs validation first, so the chained constructor never receives a null
		/// required member; the trailing 0 only selects the protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonExistsColumn(SqlName columnName, Option<SqlDataType> dataType, SqlKeyword exists, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError) : this(MemberValidation(columnName, exists, onEmptyError)? columnName: default, dataType, exists, path, columnPathSpecification, onEmptyError, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName columnName, SqlKeyword exists, Sequence<SqlJsonTableBehavior> onEmptyError)
		{
			// Checks run in a fixed order and only the first null is named: with both columnName
			// and exists null the exception names "ColumnName". The optional dataType, path and
			// columnPathSpecification are not checked.
			var member = (columnName == null)? "ColumnName": (exists == null)? "Exists": (onEmptyError == null)? "OnEmptyError": default;
			if(member != null) throw new ArgumentNullException(member, "OraJsonExistsColumn must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonExistsColumn(SqlName columnName, Option<SqlDataType> dataType, SqlKeyword exists, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError, int __filler) : base(columnName, dataType, path, columnPathSpecification, onEmptyError, 0)
		{
			// Reading the static token is the only work here besides storing the keyword; the
			// value is discarded.
			_ = InitToken;
			Exists = exists;
		}

		[ExcludeFromCodeCoverage]
		internal OraJsonExistsColumn(SqlName columnName, Option<SqlDataType> dataType, SqlKeyword exists, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError, ref LocationInfo locationInfo) :
		this(ref locationInfo, MemberValidation(columnName, exists, onEmptyError)? columnName: default, dataType, exists, path, columnPathSpecification, onEmptyError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonExistsColumn(ref LocationInfo locationInfo, SqlName columnName, Option<SqlDataType> dataType, SqlKeyword exists, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError) : base(ref locationInfo, columnName, dataType, path, columnPathSpecification, onEmptyError)
		{
			_ = InitToken;
			Exists = exists;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonExistsColumn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) to build an error node
		/// from the raw text tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonExistsColumn(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode(ref LocationInfo); it always passes true as the
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonExistsColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonExistsColumn(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.JsonExistsColumn;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow the child order of serialization and Replace; optional and
			// sequence children fill the slot through their own Fill. Any index other than 0 to 5
			// throws, matching SlotCount.
			switch(index)
			{
				case 0: return slot.Fill((ICompound)ColumnName);
				case 1: return DataType.Fill(ref slot);
				case 2: return slot.Fill((Atom)Exists);
				case 3: return Path.Fill(ref slot);
				case 4: return ColumnPathSpecification.Fill(ref slot);
				case 5: return OnEmptyError.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonExistsColumn, OraJsonExistsColumn.Builder> Factory
		{
			get
			{
				// Created on first access and then reused for later calls.
				return factory?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Null or absent arguments keep this node's values. path is a tri-state: true gives the
		/// PATH keyword, false removes it, and null keeps the current Path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraJsonExistsColumn Copy(SqlName columnName = default, Option<SqlDataType>? dataType = default, bool? path = default, Option<SqlLiteralExpr>? columnPathSpecification = default, Sequence<SqlJsonTableBehavior> onEmptyError = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copy = OraEmit.Instance.CreateJsonExistsColumn(
				columnName?? ColumnName,
				dataType.HasValue? dataType.Value: DataType,
				Exists,
				path.HasValue? path.Value? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Path: Option.Empty: Path,
				columnPathSpecification.HasValue? columnPathSpecification.Value: ColumnPathSpecification,
				onEmptyError?? OnEmptyError);
			// Records the new node against the given token source, so the copy can be linked back
			// to this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context and the node is rebuilt from the
			// results, including the EXISTS keyword, which Copy cannot change.
			return OraEmit.Instance.CreateJsonExistsColumn(ctx.Apply(ColumnName),ctx.Apply(DataType),ctx.Apply(Exists),ctx.Apply(Path),ctx.Apply(ColumnPathSpecification),ctx.Apply(OnEmptyError));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return OraLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Copies OraLanguageServices.InitToken; reading that field makes OraLanguageServices
		/// finish its type initialization before any node of this type is created.
		/// </summary>
		static OraJsonExistsColumn()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonExistsColumn, OraJsonExistsColumn.Builder>
		{
			protected override OraJsonExistsColumn CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonExistsColumn(ref location);
			}

			protected override OraJsonExistsColumn CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonExistsColumn(text);
			}

			public override OraJsonExistsColumn.Builder CreateBuilder(OraJsonExistsColumn node)
			{
				return new OraJsonExistsColumn.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraJsonExistsColumn>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraJsonExistsColumn node, SerializerContext ctx)
			{
				ctx.Write(node.ColumnName);
				node.DataType.Serialize(ctx);
				ctx.Write(node.Exists);
				node.Path.Serialize(ctx);
				node.ColumnPathSpecification.Serialize(ctx);
				node.OnEmptyError.Serialize(ctx);
			}

			/// <summary>
			/// Reads children in the order WriteChildren wrote them. It calls the protected
			/// constructor, so MemberValidation does not run on deserialized values.
			/// </summary>
			protected override OraJsonExistsColumn CreateObject(SerializerContext ctx)
			{
				return new OraJsonExistsColumn((SqlName)ctx.Read(), Option<SqlDataType>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlLiteralExpr>.Read(ctx), Sequence<SqlJsonTableBehavior>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraJsonExistsColumn>
		{
			private BaseBuilder.Member<SqlName> columnName;
			private BaseBuilder.Member<SqlDataType> dataType;
			private bool? path;
			private BaseBuilder.Member<SqlLiteralExpr> columnPathSpecification;
			private Sequence<SqlJsonTableBehavior> onEmptyError;
			private SequenceBuilder<SqlJsonTableBehavior> onEmptyErrorBuilder;
			/// <summary>
			/// Starting from an existing node preloads its values. path becomes true only when the
			/// origin had a PATH keyword; otherwise it stays null, which Copy treats as "keep".
			/// </summary>
			public Builder(OraJsonExistsColumn origin = default) : base(origin)
			{
				if(origin != null)
				{
					columnName.Value = origin.ColumnName;
					if(origin.DataType.HasValue) dataType.Value = origin.DataType.Value;
					if(origin.Path.HasValue) path = origin.Path.HasValue;
					if(origin.ColumnPathSpecification.HasValue) columnPathSpecification.Value = origin.ColumnPathSpecification.Value;
					onEmptyError = origin.OnEmptyError;
				}
			}
			public override int TypeId
			{
				get
				{
					return OraConstants.JsonExistsColumn;
				}
			}
			public SqlName ColumnName
			{
				get
				{
					return this.columnName.Value;
				}
				set
				{
					// Only ColumnName rejects null here. DataType and ColumnPathSpecification
					// accept null because they are optional.
					columnName.SetValue(value?? throw new ArgumentNullException("value", "ColumnName value can\'t be null."), this);
				}
			}
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode:SqlName
			where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for the member; in BuildImpl a nested builder's result
				// takes priority over a plain value.
				return GetBuilder(factory, ref columnName);
			}
			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName
			{
				columnName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetColumnNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.columnName);
			}
			public SqlDataType DataType
			{
				get
				{
					return this.dataType.Value;
				}
				set
				{
					dataType.SetValue(value, this);
				}
			}
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode:SqlDataType
			where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dataType);
			}
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}
			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.dataType);
			}
			public bool? Path
			{
				get
				{
					return this.path;
				}
				set
				{
					path = value;
					SetModified();
				}
			}
			public SqlLiteralExpr ColumnPathSpecification
			{
				get
				{
					return this.columnPathSpecification.Value;
				}
				set
				{
					columnPathSpecification.SetValue(value, this);
				}
			}
			public TBuilder GetColumnPathSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode:SqlLiteralExpr
			where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnPathSpecification);
			}
			public void SetColumnPathSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlLiteralExpr
			{
				columnPathSpecification.SetBuilder(builder, this);
			}
			public MemberProxy<SqlLiteralExpr> GetColumnPathSpecificationSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.columnPathSpecification);
			}
			public SequenceBuilder<SqlJsonTableBehavior> OnEmptyErrorBuilder
			{
				get
				{
					// Created on first use from the current sequence. In BuildImpl it overrides
					// onEmptyError whenever it exists.
					return onEmptyErrorBuilder ??= CreateSequenceBuilder(onEmptyError);
				}
			}
			public Sequence<SqlJsonTableBehavior> OnEmptyError
			{
				get
				{
					return onEmptyError;
				}
				set
				{
					onEmptyError = value;
					SetModified();
					// Dropping the cached sequence builder lets the newly assigned sequence be
					// used; a stale builder would otherwise override it in BuildImpl.
					onEmptyErrorBuilder = null;
				}
			}
			protected override OraJsonExistsColumn BuildImpl()
			{
				if(Origin != null)
				{
					// With an origin, building is a Copy: the EXISTS keyword comes from the
					// origin, and the builder's null path keeps the origin's PATH.
					return Origin.Copy(columnName.GetValue(), Option.New(dataType.Builder?.Build()?? dataType.Value), path, Option.New(columnPathSpecification.Builder?.Build()?? columnPathSpecification.Value), onEmptyErrorBuilder?.Build()?? onEmptyError, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.JsonExistsColumn(columnName.GetValue(), dataType.Builder?.Build()?? dataType.Value, path, columnPathSpecification.Builder?.Build()?? columnPathSpecification.Value, onEmptyErrorBuilder?.Build()?? onEmptyError, this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					// A null argument from OraEmit is turned into the builder's missing-member
					// exception; for example, building an empty builder without setting ColumnName
					// fails here.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
