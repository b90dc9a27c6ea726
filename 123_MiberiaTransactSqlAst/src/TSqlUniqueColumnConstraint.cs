/*
 * Represents a T-SQL UNIQUE column constraint as an immutable syntax-tree node. It adds four
 * optional members to the ANSI SQL base node, which holds the name definition and the required
 * Unique specification. GetSlot exposes all six members in a fixed order from 0 to 5, and the
 * serializer writes and reads them in that same order. Changes never touch an existing node: Copy,
 * Replace and the nested Builder each produce a new node through TSqlEmit.Instance. The lazily
 * created Factory makes error nodes and builders, and the exported Serializer round-trips nodes
 * under a fixed key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
/// <summary>
/// Only Unique is a plain reference; the other members are Option values, so their absence is
/// modelled as an empty Option rather than null.
/// </summary>
public class TSqlUniqueColumnConstraint : SqlUniqueColumnConstraint, ITSqlAst, Zenletia.Common.AST.IAst
{
	public const string NodeName = "UniqueColumnConstraint";

	/// <summary>
	/// These four readonly fields are set only by the two member-taking constructors; error-node
	/// constructors leave them at their default values.
	/// </summary>
	public readonly Option<TSqlClusteredNonClusteredKeyword> Keyword;
	public readonly Option<TSqlUniqueColumnConstraintWith> WithNode;
	public readonly Option<TSqlOnPartitionOrExpr> Value;
	public readonly Option<SqlColumnNameList> ColumnNameList;

	/// <summary>
	/// Every protected constructor reads this field through a discard, so building any node first
	/// forces the static constructor, which copies TSqlLanguageServices.InitToken.
	/// </summary>
	static readonly Nil InitToken;

	/// <summary>
	/// Returned as the Serializer's Key and so ties serialized data to this node type; its value
	/// must stay the same for existing data to remain readable.
	/// </summary>
	const long uniqueKey = 639276723842194221L;

	static TSqlUniqueColumnConstraint()
	{
		InitToken = TSqlLanguageServices.InitToken;
	}

	/// <summary>
	/// Returns true instead of void so it can run inside the constructor chaining expression,
	/// before the base constructor is reached; only Unique is checked because the Option members
	/// can always be empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlUniqueSpecification unique)
	{
		string missingMember =
			unique==null?"Unique":null;

		if (missingMember != null) 
		{
			throw new ArgumentNullException(missingMember, "TSqlUniqueColumnConstraint must not contain null members.");
		}

		return true;
	}

	#region Constructors
	/// <summary>
	/// The ternary always yields nameDefinition, because MemberValidation either returns true or
	/// throws, so a null Unique is rejected before any base state is set.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TSqlUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<TSqlUniqueColumnConstraintWith> withNode, Option<TSqlOnPartitionOrExpr> value, Option<SqlColumnNameList> columnNameList) : this(MemberValidation(unique) ? nameDefinition : default, unique, keyword, withNode, value, columnNameList, 0) { }

	/// <summary>
	/// Performs the same validation as the overload above, then forwards to the overload that takes
	/// location information.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TSqlUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<TSqlUniqueColumnConstraintWith> withNode, Option<TSqlOnPartitionOrExpr> value, Option<SqlColumnNameList> columnNameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unique) ? nameDefinition : default, unique, keyword, withNode, value, columnNameList) { }

	/// <summary>
	/// The unused __filler argument only makes this signature distinct. This path skips
	/// MemberValidation, so a null Unique is not checked here; deserialization in CreateObject
	/// relies on this path.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlUniqueColumnConstraint
		( Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<TSqlUniqueColumnConstraintWith> withNode, Option<TSqlOnPartitionOrExpr> value, Option<SqlColumnNameList> columnNameList, int __filler )
		: base(nameDefinition, unique, 0)
	{
		_ = InitToken;

		this.Keyword = keyword;
		this.WithNode = withNode;
		this.Value = value;
		this.ColumnNameList = columnNameList;
	}
	
	[ExcludeFromCodeCoverage]
	protected TSqlUniqueColumnConstraint
		( ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<TSqlUniqueColumnConstraintWith> withNode, Option<TSqlOnPartitionOrExpr> value, Option<SqlColumnNameList> columnNameList )
		: base(ref locationInfo, nameDefinition, unique)
	{
		_ = InitToken;

		this.Keyword = keyword;
		this.WithNode = withNode;
		this.Value = value;
		this.ColumnNameList = columnNameList;
	}
	
	/// <summary>
	/// Builds an error node at a location; the members added by this class stay empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlUniqueColumnConstraint
		( ref LocationInfo locationInfo, bool isError )
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}
	
	/// <summary>
	/// Builds an error node from raw text atoms, as NodeFactory does for unparsable text.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TSqlUniqueColumnConstraint
		( Sequence<PlainAtom> text )
		: base(text)
	{
		_ = InitToken;
	}
	
	/// <summary>
	/// Passes true as isError to the base, so this always produces an error node at the given
	/// location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TSqlUniqueColumnConstraint
		( ref LocationInfo locationInfo )
		: base(ref locationInfo, true)
	{
		_ = InitToken;
	}
	
	/// <summary>
	/// Builds the node from a single plain atom handled by the base class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlUniqueColumnConstraint
		( PlainAtom node )
		: base(node)
	{
		_ = InitToken;
	}
	
	#endregion

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TSqlConstants.UniqueColumnConstraint; } }

	/// <summary>
	/// Maps each index to one member in declaration order: 0 name, 1 unique, 2 keyword, 3 with
	/// node, 4 value, 5 column list. Optional members fill through their Option, which can leave
	/// the slot empty, while Unique fills directly.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
		case 0:
			return NameDefinition.Fill(ref slot);
		case 1:
			return   slot.Fill(Unique);
		case 2:
			return Keyword.Fill(ref slot);
		case 3:
			return WithNode.Fill(ref slot);
		case 4:
			return Value.Fill(ref slot);
		case 5:
			return ColumnNameList.Fill(ref slot);
		default:
			// Any index outside 0 to 5, which SlotCount bounds, throws instead of returning an
			// empty slot.
			throw new System.ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Must equal the number of cases in GetSlot; adding a member means changing both.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 6; } }

	#region Factory
	
	/// <summary>
	/// Created on the first read of Factory and reused after that.
	/// </summary>
	static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<TSqlUniqueColumnConstraint, Builder> Factory
	{
		get
		{
			return factory ?? (factory = new NodeFactory());
		}
	}
	
	[ExcludeFromCodeCoverage]
	class NodeFactory : Factory<TSqlUniqueColumnConstraint, Builder>
	{
		protected override TSqlUniqueColumnConstraint CreateErrorNode(ref LocationInfo location)
		{
			return new TSqlUniqueColumnConstraint(ref location);
		}
		
		protected override TSqlUniqueColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TSqlUniqueColumnConstraint(text);
		}
		public override Builder CreateBuilder(TSqlUniqueColumnConstraint node)
		{
			return new Builder(node);
		}
	}
	#endregion

	/// <summary>
	/// Implements the base class's copy hook, which can change only the name definition, by passing
	/// through to Copy so the T-SQL members are kept.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
	{
		
		Option<SqlConstraintNameDefinition>? in1 = nameDefinition;
		
		ICopyTrackerTokenSource ref1 = trackerTokenSource;
		
		return Copy
			(nameDefinition:in1
			, trackerTokenSource:ref1 );
	}

	/// <summary>
	/// A null argument keeps the current member, while a present Option replaces it, so passing an
	/// empty Option clears an optional member. Unique uses ?? and therefore cannot be cleared this
	/// way.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TSqlUniqueColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = null, SqlUniqueSpecification unique = null, Option<TSqlClusteredNonClusteredKeyword>? keyword = null, Option<TSqlUniqueColumnConstraintWith>? withNode = null, Option<TSqlOnPartitionOrExpr>? value = null, Option<SqlColumnNameList>? columnNameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copyResult = TSqlEmit.Instance.CreateUniqueColumnConstraint
			( nameDefinition.HasValue?nameDefinition.Value:NameDefinition, unique ?? Unique, keyword.HasValue?keyword.Value:Keyword, withNode.HasValue?withNode.Value:WithNode, value.HasValue?value.Value:Value, columnNameList.HasValue?columnNameList.Value:ColumnNameList);
		// Registers the new node with the tracker token source, so the copy can be related back to
		// this node.
		TrackCopy(copyResult, trackerTokenSource);
		return copyResult;
	}

	/// <summary>
	/// Applies the replacer context to every member in slot order and builds a new node from the
	/// results, whether or not anything changed.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TSqlEmit.Instance.CreateUniqueColumnConstraint
			( ctx.Apply(NameDefinition), ctx.Apply(Unique), ctx.Apply(Keyword), ctx.Apply(WithNode), ctx.Apply(Value), ctx.Apply(ColumnNameList) );
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services
	{
		get { return TSqlLanguageServices.Instance; }
	}

	/// <summary>
	/// Exported through MEF as an ISerializerDelegate so a serializer host can discover it by its
	/// Key.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TSqlUniqueColumnConstraint>
	{
		public override long Key {get {return uniqueKey;}}

		// Added: the first commit's serializer lacks WriteChildren; it writes the members in slot
		// order, as CreateObject reads them back.
		protected override void WriteChildren(TSqlUniqueColumnConstraint node, SerializerContext ctx)
		{
			node.NameDefinition.Serialize(ctx);
			ctx.Write(node.Unique);
			node.Keyword.Serialize(ctx);
			node.WithNode.Serialize(ctx);
			node.Value.Serialize(ctx);
			node.ColumnNameList.Serialize(ctx);
		}

		/// <summary>
		/// Reads the members in the same order WriteChildren writes them; the trailing 0 selects
		/// the constructor that does not validate Unique.
		/// </summary>
		protected override TSqlUniqueColumnConstraint CreateObject(SerializerContext ctx)
		{
			return new TSqlUniqueColumnConstraint(
				Option<SqlConstraintNameDefinition>.Read(ctx), (SqlUniqueSpecification) ctx.Read(), Option<TSqlClusteredNonClusteredKeyword>.Read(ctx), Option<TSqlUniqueColumnConstraintWith>.Read(ctx), Option<TSqlOnPartitionOrExpr>.Read(ctx), Option<SqlColumnNameList>.Read(ctx), 0);
		}
	}

	/// <summary>
	/// Mutable editing form of the node. Each Member holds either a finished value or a child
	/// builder, and BuildImpl prefers the child builder's output when one is set.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TSqlUniqueColumnConstraint>
	{
		Member<SqlConstraintNameDefinition> nameDefinition;
		Member<SqlUniqueSpecification> unique;
		Member<TSqlClusteredNonClusteredKeyword> keyword;
		Member<TSqlUniqueColumnConstraintWith> withNode;
		Member<TSqlOnPartitionOrExpr> value;
		Member<SqlColumnNameList> columnNameList;
		public override int TypeId { get { return TSqlConstants.UniqueColumnConstraint; } }

		// Added: the first commit's builder lacks its constructor; it takes the members of the node
		// it edits.
		public Builder(TSqlUniqueColumnConstraint origin = null) : base(origin)
		{
			if (origin != null)
			{
				// Empty optional members leave the matching Member unset; Unique is copied
				// unconditionally because the node always carries it.
				if (origin.NameDefinition.HasValue) nameDefinition.Value = origin.NameDefinition.Value;
				unique.Value = origin.Unique;
				if (origin.Keyword.HasValue) keyword.Value = origin.Keyword.Value;
				if (origin.WithNode.HasValue) withNode.Value = origin.WithNode.Value;
				if (origin.Value.HasValue) value.Value = origin.Value.Value;
				if (origin.ColumnNameList.HasValue) columnNameList.Value = origin.ColumnNameList.Value;
			}
		}

		public SqlConstraintNameDefinition NameDefinition
		{
			get
			{
				return nameDefinition.Value;
			}
			set
			{
				nameDefinition.SetValue(value, this);
			}
		}
		public TBuilder GetNameDefinitionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode>
		where TNode : SqlConstraintNameDefinition
		{
			// Returns a child builder of the requested type bound to this member, so later edits
			// to it flow into BuildImpl.
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref nameDefinition);
		}
		public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition
		{
			nameDefinition.SetBuilder(builder, this);
		}	
		public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
		{
			// The ref-returning lambda lets the proxy read and write the Member field in place
			// instead of working on a copy of it.
			return BaseBuilder.CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, builder => ref builder.nameDefinition);
		}
		public SqlUniqueSpecification Unique
		{
			get
			{
				return unique.Value;
			}
			set
			{
				// Rejects null immediately, unlike the optional members, so a builder cannot be
				// left without a Unique value by assignment.
				unique.SetValue(value ?? throw new ArgumentNullException("value", "Unique value can't be null."), this);
			}
		}
		public TBuilder GetUniqueBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode>
		where TNode : SqlUniqueSpecification
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlUniqueSpecification, TNode, TBuilder>(factory, ref unique);
		}
		public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUniqueSpecification
		{
			unique.SetBuilder(builder, this);
		}	
		public MemberProxy<SqlUniqueSpecification> GetUniqueSlot()
		{
			return BaseBuilder.CreateMemberProxy<Builder, SqlUniqueSpecification>(this, builder => ref builder.unique);
		}
		public TSqlClusteredNonClusteredKeyword Keyword
		{
			get
			{
				return keyword.Value;
			}
			set
			{
				keyword.SetValue(value, this);
			}
		}
		public TBuilder GetKeywordBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode>
			where TNode : TSqlClusteredNonClusteredKeyword
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlClusteredNonClusteredKeyword, TNode, TBuilder>(factory, ref keyword);
		}
		public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlClusteredNonClusteredKeyword
		{
			keyword.SetBuilder(builder, this);
		}	
		public MemberProxy<TSqlClusteredNonClusteredKeyword> GetKeywordSlot()
		{
			return BaseBuilder.CreateMemberProxy<Builder, TSqlClusteredNonClusteredKeyword>(this, builder => ref builder.keyword);
		}
		public TSqlUniqueColumnConstraintWith WithNode
		{
			get
			{
				return withNode.Value;
			}
			set
			{
				withNode.SetValue(value, this);
			}
		}
		public TBuilder GetWithNodeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode>
			where TNode : TSqlUniqueColumnConstraintWith
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlUniqueColumnConstraintWith, TNode, TBuilder>(factory, ref withNode);
		}
		public void SetWithNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlUniqueColumnConstraintWith
		{
			withNode.SetBuilder(builder, this);
		}	
		public MemberProxy<TSqlUniqueColumnConstraintWith> GetWithNodeSlot()
		{
			return BaseBuilder.CreateMemberProxy<Builder, TSqlUniqueColumnConstraintWith>(this, builder => ref builder.withNode);
		}
		public TSqlOnPartitionOrExpr Value
		{
			get
			{
				return value.Value;
			}
			set
			{
				// The this qualifier is needed because the setter's value parameter hides the
				// field of the same name.
				this.value.SetValue(value, this);
			}
		}
		public TBuilder GetValueBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode>
			where TNode : TSqlOnPartitionOrExpr
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlOnPartitionOrExpr, TNode, TBuilder>(factory, ref value);
		}
		public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlOnPartitionOrExpr
		{
			value.SetBuilder(builder, this);
		}	
		public MemberProxy<TSqlOnPartitionOrExpr> GetValueSlot()
		{
			return BaseBuilder.CreateMemberProxy<Builder, TSqlOnPartitionOrExpr>(this, builder => ref builder.value);
		}
		public SqlColumnNameList ColumnNameList
		{
			get
			{
				return columnNameList.Value;
			}
			set
			{
				columnNameList.SetValue(value, this);
			}
		}
		public TBuilder GetColumnNameListBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode>
		where TNode : SqlColumnNameList
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref columnNameList);
		}
		/// <summary>
		/// Shortcut that uses SqlColumnNameList.Factory, so callers need not name the builder
		/// types.
		/// </summary>
		public SqlColumnNameList.Builder GetColumnNameListBuilder()
		{
			return GetColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
		}
		public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList
		{
			columnNameList.SetBuilder(builder, this);
		}	
		public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
		{
			return BaseBuilder.CreateMemberProxy<Builder, SqlColumnNameList>(this, builder => ref builder.columnNameList);
		}

		/// <summary>
		/// With an origin node, the builder goes through Copy, wrapping each member in Option.New
		/// so an unset member becomes an empty Option and the copy is tracked. Without an origin,
		/// it builds a fresh node.
		/// </summary>
		protected override TSqlUniqueColumnConstraint BuildImpl()
		{
			if (Origin != null) 
			{
				return Origin.Copy
					( nameDefinition:Option.New<SqlConstraintNameDefinition>(this.nameDefinition.Builder?.Build()??this.nameDefinition.Value)
					, unique:this.unique.GetValue()
					, keyword:Option.New<TSqlClusteredNonClusteredKeyword>(this.keyword.Builder?.Build()??this.keyword.Value)
					, withNode:Option.New<TSqlUniqueColumnConstraintWith>(this.withNode.Builder?.Build()??this.withNode.Value)
					, value:Option.New<TSqlOnPartitionOrExpr>(this.value.Builder?.Build()??this.value.Value)
					, columnNameList:Option.New<SqlColumnNameList>(this.columnNameList.Builder?.Build()??this.columnNameList.Value)
					, trackerTokenSource:CopyTrackerToken
					);
			}

			try 
			{
				// Unique comes first here, unlike Copy's argument order. Each optional member
				// takes the child builder's result when one exists, otherwise the stored value.
				return TSqlEmit.Instance.UniqueColumnConstraint
					( unique.GetValue(), this.nameDefinition.Builder?.Build()??this.nameDefinition.Value, this.keyword.Builder?.Build()??this.keyword.Value, this.withNode.Builder?.Build()??this.withNode.Value, this.value.Builder?.Build()??this.value.Value, this.columnNameList.Builder?.Build()??this.columnNameList.Value);
			}
			catch (ArgumentNullException arg)
			{
				// Converts the null-argument failure into the builder's missing-member exception,
				// so the caller sees which member was left unset.
				throw this.GetMissingMemberException(arg);
			}
		}
	}
}
}
