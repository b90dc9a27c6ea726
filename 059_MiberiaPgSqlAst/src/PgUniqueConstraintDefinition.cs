/*
 * A Pg-dialect AST node for a UNIQUE constraint that extends the ANSI node with one optional
 * index-parameters child after the closing parenthesis. Nodes come from validating constructors,
 * from the nested Builder (which either copies an origin node or emits a fresh one through
 * PgEmit), from Copy and Replace, or from the exported Serializer. GetSlot, SlotCount, the
 * Serializer and Replace all list the six children in the same source order: Unique, Lpar,
 * ColumnList, OverlapsSpecification, Rpar, IndexParameter. Every instance constructor reads
 * InitToken, so the static constructor has run and has read PgLanguageServices.InitToken before
 * any node exists.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

public class PgUniqueConstraintDefinition : SqlUniqueConstraintDefinition
{
	/// <summary>
	/// Declared to follow Rpar, matching its last position as slot 5 and as the last child the
	/// serializer writes.
	/// </summary>
	[After(nameof(Rpar))]
	public readonly Option<PgIndexParameters> IndexParameter;

	/// <summary>
	/// Hides the base NodeName constant with the same text for this subclass.
	/// </summary>
	public new const string NodeName = "UniqueConstraintDefinition";

	/// <summary>
	/// Runs MemberValidation first; the ternary always passes unique on, because validation either
	/// throws or returns true. The trailing 0 only selects the protected overload that skips
	/// validation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PgUniqueConstraintDefinition(SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, Option<PgIndexParameters> indexParameter) : this(MemberValidation(unique, columnList) ? unique : null, lpar, columnList, overlapsSpecification, rpar, indexParameter, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlUniqueSpecification unique, Sequence<SqlColumnNameElement, SqlComma> columnList)
	{
		// Unique is checked before ColumnList, so when both are null the exception names "Unique".
		// Optional members are not checked here.
		string name = ((unique == null) ? "Unique" : ((columnList == null) ? "ColumnList" : null));
		if (name != null)
		{
			throw new ArgumentNullException(name, "PgUniqueConstraintDefinition must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Unvalidated path, reached after validation or directly from Serializer.CreateObject, which
	/// therefore accepts null required members from the stream.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgUniqueConstraintDefinition(SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, Option<PgIndexParameters> indexParameter, int __filler) : base(unique, lpar, columnList, overlapsSpecification, rpar, 0)
	{
		_ = PgUniqueConstraintDefinition.InitToken;
		IndexParameter = indexParameter;
	}

	/// <summary>
	/// Same validation as the constructor above, but it also carries source location into the base
	/// node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PgUniqueConstraintDefinition(SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, Option<PgIndexParameters> indexParameter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unique, columnList) ? unique : null, lpar, columnList, overlapsSpecification, rpar, indexParameter)
	{
	}

	[ExcludeFromCodeCoverage]
	protected PgUniqueConstraintDefinition(ref LocationInfo locationInfo, SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, Option<PgIndexParameters> indexParameter) : base(ref locationInfo, unique, lpar, columnList, overlapsSpecification, rpar)
	{
		_ = PgUniqueConstraintDefinition.InitToken;
		IndexParameter = indexParameter;
	}

	[ExcludeFromCodeCoverage]
	protected PgUniqueConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		_ = PgUniqueConstraintDefinition.InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal PgUniqueConstraintDefinition(Sequence<PlainAtom> text) : base(text)
	{
		_ = PgUniqueConstraintDefinition.InitToken;
	}

	/// <summary>
	/// Always builds an error node; NodeFactory uses it to stand in for a construct that failed to
	/// parse at this location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgUniqueConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
	{
		_ = PgUniqueConstraintDefinition.InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected PgUniqueConstraintDefinition(PlainAtom node) : base(node)
	{
		_ = PgUniqueConstraintDefinition.InitToken;
	}

	/// <summary>
	/// Maps a child index to its member and lets the member fill the slot. Indexes 0 to 5 are
	/// valid, and any other index throws ArgumentException. Adding a child means updating this
	/// switch, SlotCount, the serializer and Replace together.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		Option<SqlPunctuator> option2;
		switch (index)
		{
		case 0:
			return slot.Fill((ICompound)Unique);
		case 1:
			option2 = Lpar;
			return option2.Fill(ref slot);
		case 2:
			return ColumnList.Fill(ref slot);
		case 3:
		{
			Option<SqlWithoutOverlapSpecification> option = OverlapsSpecification;
			return option.Fill(ref slot);
		}
		case 4:
			option2 = Rpar;
			return option2.Fill(ref slot);
		case 5:
			return IndexParameter.Fill(ref slot);
		default:
			throw new ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Must equal the number of cases GetSlot handles.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 6;

	[ExcludeFromCodeCoverage]
	protected override int AstType => PgConstants.UniqueConstraintDefinition;

	/// <summary>
	/// Created on first access and cached in the static field below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<PgUniqueConstraintDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

	private static NodeFactory factory;

	/// <summary>
	/// A null argument keeps the current member. For lpar and rpar, true inserts the standard
	/// punctuator, false removes it and null keeps it. For example, Copy(rpar: false) returns a
	/// node identical except with no closing parenthesis. An Option argument holding an empty value
	/// clears that optional child. The copy is then registered through TrackCopy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgUniqueConstraintDefinition Copy(SqlUniqueSpecification unique = null, bool? lpar = null, Sequence<SqlColumnNameElement, SqlComma> columnList = null, Option<SqlWithoutOverlapSpecification>? overlapsSpecification = null, bool? rpar = null, Option<PgIndexParameters>? indexParameter = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		PgUniqueConstraintDefinition obj = PgEmit.Instance.CreateUniqueConstraintDefinition(unique ?? Unique, lpar.HasValue ? (lpar.Value ? ((Option<SqlPunctuator>)(SqlPunctuator)(AnsiSql.AST.Punctuator.Lpar)) : ((Option<SqlPunctuator>)Option.Empty)) : Lpar, columnList ?? ColumnList, overlapsSpecification.HasValue ? overlapsSpecification.Value : OverlapsSpecification, rpar.HasValue ? (rpar.Value ? ((Option<SqlPunctuator>)(SqlPunctuator)(AnsiSql.AST.Punctuator.Rpar)) : ((Option<SqlPunctuator>)Option.Empty)) : Rpar, indexParameter.HasValue ? indexParameter.Value : IndexParameter);
		TrackCopy(obj, trackerTokenSource);
		return obj;
	}

	/// <summary>
	/// Passes each child through the replacer context in slot order and emits a new node from the
	/// results, without copy tracking.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		return PgEmit.Instance.CreateUniqueConstraintDefinition(ctx.Apply(Unique), ctx.Apply(Lpar), ctx.Apply(ColumnList), ctx.Apply(OverlapsSpecification), ctx.Apply(Rpar), ctx.Apply(IndexParameter));
	}

	/// <summary>
	/// Exported as an ISerializerDelegate so it can be discovered by composition. Key ties stored
	/// data to this type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PgUniqueConstraintDefinition>
	{
		public override long Key => uniqueKey;

		/// <summary>
		/// The write order here must match the read order in CreateObject exactly, or the children
		/// will be read into the wrong members.
		/// </summary>
		protected override void WriteChildren(PgUniqueConstraintDefinition node, SerializerContext ctx)
		{
			ctx.Write(node.Unique);
			Option<SqlPunctuator> obj = node.Lpar;
			obj.Serialize(ctx);
			node.ColumnList.Serialize(ctx);
			Option<SqlWithoutOverlapSpecification> option = node.OverlapsSpecification;
			option.Serialize(ctx);
			obj = node.Rpar;
			obj.Serialize(ctx);
			node.IndexParameter.Serialize(ctx);
		}

		protected override PgUniqueConstraintDefinition CreateObject(SerializerContext ctx)
		{
			// Reads children in the order WriteChildren wrote them and uses the filler
			// constructor, so no null check runs on the data that is read.
			return new PgUniqueConstraintDefinition((SqlUniqueSpecification)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlColumnNameElement, SqlComma>.Read(ctx), Option<SqlWithoutOverlapSpecification>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<PgIndexParameters>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PgUniqueConstraintDefinition, Builder>
	{
		protected override PgUniqueConstraintDefinition CreateErrorNode(ref LocationInfo location)
		{
			return new PgUniqueConstraintDefinition(ref location);
		}

		protected override PgUniqueConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PgUniqueConstraintDefinition(text);
		}

		public override Builder CreateBuilder(PgUniqueConstraintDefinition node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Returned by Serializer.Key to identify this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723731797726L;

	private static readonly Nil InitToken;

	/// <summary>
	/// Reading PgLanguageServices.InitToken here makes the Pg language services type initialize
	/// before this node type is used.
	/// </summary>
	static PgUniqueConstraintDefinition()
	{
		InitToken = PgLanguageServices.InitToken;
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => PgLanguageServices.Instance;

	/// <summary>
	/// Mutable staging area for a node. Each member can hold a plain value or a sub-builder, and a
	/// sub-builder wins when BuildImpl runs.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PgUniqueConstraintDefinition>
	{
		private Member<SqlUniqueSpecification> unique;

		private bool? lpar;

		private Sequence<SqlColumnNameElement, SqlComma> columnList;

		private SequenceBuilder<SqlColumnNameElement, SqlComma> columnListBuilder;

		private Member<SqlWithoutOverlapSpecification> overlapsSpecification;

		private bool? rpar;

		private Member<PgIndexParameters> indexParameter;

		/// <summary>
		/// When copying an origin, lpar and rpar are set only if the origin has them, so they
		/// become true or stay null and are never false. Optional children are copied only when
		/// present.
		/// </summary>
		public Builder(PgUniqueConstraintDefinition origin = null) : base(origin)
		{
			if (origin != null)
			{
				unique.Value = origin.Unique;
				Option<SqlPunctuator> option = origin.Lpar;
				if (option.HasValue)
				{
					lpar = origin.Lpar.HasValue;
				}
				columnList = origin.ColumnList;
				Option<SqlWithoutOverlapSpecification> option2 = origin.OverlapsSpecification;
				if (option2.HasValue)
				{
					ref Member<SqlWithoutOverlapSpecification> member = ref overlapsSpecification;
					option2 = origin.OverlapsSpecification;
					member.Value = option2.Value;
				}
				option = origin.Rpar;
				if (option.HasValue)
				{
					rpar = origin.Rpar.HasValue;
				}
				if (origin.IndexParameter.HasValue)
				{
					indexParameter.Value = origin.IndexParameter.Value;
				}
			}
		}

		public override int TypeId => PgConstants.UniqueConstraintDefinition;

		public SqlUniqueSpecification Unique
		{
			get
			{
				return unique.Value;
			}
			set
			{
				// Rejects null immediately, whereas leaving Unique unset only fails when the node
				// is built.
				unique.SetValue(value ?? throw new ArgumentNullException("value", "Unique value can't be null."), this);
			}
		}

		public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUniqueSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder(factory, ref unique);
		}

		public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUniqueSpecification
		{
			unique.SetBuilder(builder, this);
		}

		public MemberProxy<SqlUniqueSpecification> GetUniqueSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.unique);
		}

		/// <summary>
		/// Tri-state: true requests the punctuator, false removes it, and null keeps the origin's
		/// punctuator when an origin node exists.
		/// </summary>
		public bool? Lpar
		{
			get
			{
				return lpar;
			}
			set
			{
				lpar = value;
				SetModified();
			}
		}

		/// <summary>
		/// Lazily seeded from the current columnList. Once it exists, BuildImpl uses its result
		/// instead of columnList.
		/// </summary>
		public SequenceBuilder<SqlColumnNameElement, SqlComma> ColumnListBuilder => columnListBuilder ?? (columnListBuilder = CreateSequenceBuilder(columnList));

		public Sequence<SqlColumnNameElement, SqlComma> ColumnList
		{
			get
			{
				return columnList;
			}
			set
			{
				columnList = value;
				SetModified();
				// Drops any existing sequence builder so that stale edits made through it cannot
				// override the list just assigned.
				columnListBuilder = null;
			}
		}

		public SqlWithoutOverlapSpecification OverlapsSpecification
		{
			get
			{
				return overlapsSpecification.Value;
			}
			set
			{
				// Accepts null, which leaves the optional child absent in the built node.
				overlapsSpecification.SetValue(value, this);
			}
		}

		public TBuilder GetOverlapsSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithoutOverlapSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder(factory, ref overlapsSpecification);
		}

		public void SetOverlapsSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithoutOverlapSpecification
		{
			overlapsSpecification.SetBuilder(builder, this);
		}

		public MemberProxy<SqlWithoutOverlapSpecification> GetOverlapsSpecificationSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.overlapsSpecification);
		}

		public bool? Rpar
		{
			get
			{
				return rpar;
			}
			set
			{
				rpar = value;
				SetModified();
			}
		}

		public PgIndexParameters IndexParameter
		{
			get
			{
				return indexParameter.Value;
			}
			set
			{
				indexParameter.SetValue(value, this);
			}
		}

		public TBuilder GetIndexParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgIndexParameters where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder(factory, ref indexParameter);
		}

		public void SetIndexParameterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgIndexParameters
		{
			indexParameter.SetBuilder(builder, this);
		}

		public MemberProxy<PgIndexParameters> GetIndexParameterSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.indexParameter);
		}

		/// <summary>
		/// With an origin, it goes through Copy, so an unset Unique or a null lpar falls back to
		/// the origin's member, and the copy tracker token is passed on. Without an origin, it
		/// emits a new node with the builder's comments. Any ArgumentNullException, such as one
		/// caused by never setting Unique, is rethrown as a missing-member exception.
		/// </summary>
		protected override PgUniqueConstraintDefinition BuildImpl()
		{
			if (base.Origin != null)
			{
				return base.Origin.Copy(unique.GetValue(), lpar, columnListBuilder?.Build() ?? columnList, Option.New(((IBuilder<SqlWithoutOverlapSpecification>)overlapsSpecification.Builder)?.Build() ?? overlapsSpecification.Value), rpar, Option.New(((IBuilder<PgIndexParameters>)indexParameter.Builder)?.Build() ?? indexParameter.Value), base.CopyTrackerToken);
			}
			try
			{
				return PgEmit.Instance.UniqueConstraintDefinition(unique.GetValue(), lpar, columnListBuilder?.Build() ?? columnList, ((IBuilder<SqlWithoutOverlapSpecification>)overlapsSpecification.Builder)?.Build() ?? overlapsSpecification.Value, rpar, ((IBuilder<PgIndexParameters>)indexParameter.Builder)?.Build() ?? indexParameter.Value, base.Comments);
			}
			catch (ArgumentNullException innerException)
			{
				throw GetMissingMemberException(innerException);
			}
		}
	}
}
