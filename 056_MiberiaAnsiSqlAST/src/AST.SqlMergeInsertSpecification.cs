/*
 * Defines the syntax tree node for the insert action of a MERGE statement, holding an INSERT
 * keyword, an optional column list, an optional override clause, a required body and an optional
 * where clause. Validating internal constructors check the two required members and then delegate
 * to protected constructors that store all five fields, while the error constructors leave the
 * fields unset. GetSlot exposes the members as five ordered slots. Copy, Replace and the Builder
 * each produce a new node through SqlEmit.Instance rather than changing this one. The nested
 * Serializer writes and reads the members in that same slot order, under the key held in
 * uniqueKey.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Node represents merge insert specification.
/// </summary>
public class SqlMergeInsertSpecification : SqlMergeQuerySpecification
{
    #region Public members

    /// <summary>
    /// Insert keyword.
    /// </summary>
    public readonly SqlKeyword Insert;
    /// <summary>
    /// Columns to insert.
    /// </summary>
    public readonly Option<SqlInsertColumnList> Columns;
    /// <summary>
    /// Override BY clause.
    /// </summary>
    public readonly Option<SqlOverrideClause> OverrideClause;
    /// <summary>
    /// ValuesBody body.
    /// </summary>
    public readonly SqlMergeInsertBaseBody Body;
    /// <summary>
    /// Where clause (SQL Server only).
    /// </summary>
    public readonly Option<SqlWhereClause> WhereClause;

    /// <summary>
    /// Name of the node.
    /// </summary>
    public const string NodeName = "MergeInsertSpecification";

    /// <summary>
    /// Kind of merge action.
    /// </summary>
    public override MergeAction Type
    {
        // This value is the same for every instance of this class, whatever its members hold.
        get { return MergeAction.INSERT; }
    }

    #endregion Public members

    #region Factory infrastructure

    /// <summary>
    /// The factory is created on the first read of Factory and then reused; the NodeFactory it
    /// holds supplies error nodes and builders for this type.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Serializer.Key returns this value to tag this node type in serialized data; it differs from
    /// the key used by SqlMergeInsertValuesBody.
    /// </summary>
    private const long uniqueKey = 639276723486045497L;
    
    /// <summary>
    /// Gets the factory to create and manipulate compounds ofMergeInsertSpecification type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlMergeInsertSpecification, SqlMergeInsertSpecification.Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Creates an instance of  ofMergeInsertSpecification type.
    /// </summary>
    /// <param name="insert">
    /// Insert keyword. Cannot be null.
    /// </param>
    /// <param name="columns">
    /// Columns to insert.
    /// </param>
    /// <param name="overrideClause">
    /// Override BY clause.
    /// </param>
    /// <param name="body">
    /// ValuesBody body. Cannot be null.
    /// </param>
    /// <param name="whereClause">
    /// Where clause (SQL Server only).
    /// </param>
    [ExcludeFromCodeCoverage]
    internal SqlMergeInsertSpecification(SqlKeyword insert, Option<SqlInsertColumnList> columns, Option<SqlOverrideClause> overrideClause, SqlMergeInsertBaseBody body, Option<SqlWhereClause> whereClause)
        : this(MemberValidation(insert, body) ? insert : default(SqlKeyword), columns, overrideClause, body, whereClause,0)
    {
    }

    /// <summary>
    /// This check runs inside the constructor initializer expressions, because a C# constructor
    /// cannot execute statements before chaining with this(...). It throws for a null Insert or
    /// Body and otherwise returns true, so the default(SqlKeyword) branch in the callers is never
    /// taken. Optional members are not checked, since an empty Option is allowed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword insert, SqlMergeInsertBaseBody body)
    {
        if (insert == null)
            throw new ArgumentNullException("Insert", "SqlMergeInsertSpecification must not contain null members.");
        if (body == null)
            throw new ArgumentNullException("Body", "SqlMergeInsertSpecification must not contain null members.");
        return true;
    }
    /// <summary>
    /// This constructor stores the members without validation; the trailing int only gives it a
    /// signature distinct from the internal five-argument constructor. The Serializer calls it
    /// directly, so MemberValidation does not run for nodes read from a stream.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlMergeInsertSpecification(SqlKeyword insert, Option<SqlInsertColumnList> columns,Option<SqlOverrideClause> overrideClause, SqlMergeInsertBaseBody body, Option<SqlWhereClause> whereClause, int __filler)
        : base(0)
    {
        Insert = insert;
        Columns = columns;
        OverrideClause = overrideClause;
        Body = body;
        WhereClause = whereClause;
    }

    /// <summary>
    /// It applies the same validation as the constructor above, but passes locationInfo on to the
    /// base so the node keeps its source position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlMergeInsertSpecification(SqlKeyword insert, Option<SqlInsertColumnList> columns, Option<SqlOverrideClause> overrideClause, SqlMergeInsertBaseBody body, Option<SqlWhereClause> whereClause, ref LocationInfo locationInfo)
		:this(ref locationInfo, MemberValidation(insert, body) ? insert : default(SqlKeyword), columns, overrideClause, body, whereClause)
	{
	}

    /// <summary>
    /// It passes false as the error flag to the base, marking a well-formed node, unlike the error
    /// constructors below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlMergeInsertSpecification(ref LocationInfo locationInfo, SqlKeyword insert, Option<SqlInsertColumnList> columns, Option<SqlOverrideClause> overrideClause, SqlMergeInsertBaseBody body, Option<SqlWhereClause> whereClause)
        : base(ref locationInfo, false)
    {
		Insert = insert;
        Columns = columns;
		OverrideClause = overrideClause;
		Body = body;
		WhereClause = whereClause;
	}

    [ExcludeFromCodeCoverage]
    protected SqlMergeInsertSpecification(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// This builds an error node from raw text; the members are left unset, as with the
    /// location-based error constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlMergeInsertSpecification(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// NodeFactory.CreateErrorNode uses this constructor with the error flag set to true. All five
    /// fields stay null or default, so code that reads Insert or Body from an error node must allow
    /// for that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlMergeInsertSpecification(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlMergeInsertSpecification(PlainAtom node)
        : base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SqlConstants.MergeInsertSpecification; }
    }

    /// <summary>
    /// Slot order 0 to 4 follows declaration order and matches SlotCount. Optional members fill the
    /// slot through their Option, which handles the empty case, while Insert and Body are filled
    /// directly. Any index outside 0 to 4 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Insert);
            case 1: return Columns.Fill(ref slot);
            case 2: return OverrideClause.Fill(ref slot);
            case 3: return slot.Fill(Body);
            case 4: return WhereClause.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        // This count must equal the number of cases GetSlot handles; raising it without adding a
        // case would make GetSlot throw for the extra index.
        get { return 5; }
    }

    #endregion Factory infrastructure

    #region Node functionality
    /// <summary>
    /// Creates new SqlMergeInsertSpecification node as copy of current one with modifications.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeInsertSpecification Copy(Option<SqlInsertColumnList>? columns = default, Option<SqlOverrideClause>? overrideClause = default, SqlMergeInsertBaseBody body = default, Option<SqlWhereClause>? whereClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null nullable argument keeps the current member. A supplied Option replaces the member
        // even when it is empty, which is how an optional clause is removed: passing an empty
        // Option<SqlWhereClause> keeps the columns, override clause and body but drops the where
        // clause. Body can be swapped but not cleared, because null falls back to the current one.
        // Insert is always carried over.
        var tmp = SqlEmit.Instance.CreateMergeInsertSpecification(Insert, columns != null ? columns.Value : Columns, overrideClause != null ? overrideClause.Value : OverrideClause, body ?? Body, whereClause != null ? whereClause.Value : WhereClause);
        
        TrackCopy(tmp, trackerTokenSource);
		return tmp;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every member, required and optional, goes through ctx.Apply, and the results are
        // assembled into a new node, so a replacement anywhere below yields a new parent instead
        // of changing this one.
        return SqlEmit.Instance.CreateMergeInsertSpecification(ctx.Apply(Insert), ctx.Apply(Columns), ctx.Apply(OverrideClause), ctx.Apply(Body), ctx.Apply(WhereClause));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlMergeInsertSpecification, SqlMergeInsertSpecification.Builder>
    {
        protected override SqlMergeInsertSpecification CreateErrorNode(ref LocationInfo location)
        {
            return new SqlMergeInsertSpecification(ref location);
        }

        protected override SqlMergeInsertSpecification CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlMergeInsertSpecification(text);
        }

        public override SqlMergeInsertSpecification.Builder CreateBuilder(SqlMergeInsertSpecification node)
        {
            return new SqlMergeInsertSpecification.Builder(node);
        }
    }
    #endregion Node functionality

    #region Builder
    /// <summary>
    /// Builder for class .
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlMergeInsertSpecification>
    {
        /// <summary>
        /// Each member can hold either a plain value or a child builder, and BuildImpl prefers the
        /// child builder's output when one is set. There is no member for the Insert keyword, so a
        /// builder cannot change it.
        /// </summary>
        Member<SqlInsertColumnList> columns;
        Member<SqlOverrideClause> overrideClause;
        Member<SqlMergeInsertBaseBody> body;
        Member<SqlWhereClause> whereClause;

        /// <summary>
        /// Creates an instance of the builder.
        /// </summary>
        /// <param name="origin">Serves as initial values for members.</param>
        public Builder(SqlMergeInsertSpecification origin = null) : base(origin) 
        {
            // Seeding from origin means that an untouched member carries the origin's value into
            // BuildImpl, which passes every member back to Copy. Empty optional members are left
            // unset.
            if (origin != null)
            {
                if (origin.Columns.HasValue)
                    columns.Value = origin.Columns.Value;
                if (origin.OverrideClause.HasValue)
                    overrideClause.Value = origin.OverrideClause.Value;
                // Body is copied unconditionally because the node requires it.
                body.Value = origin.Body;
                if (origin.WhereClause.HasValue)
                    whereClause.Value = origin.WhereClause.Value;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.MergeInsertSpecification; }
        }

        public SqlInsertColumnList Columns
        {
            get { return columns.Value; }
            set { columns.SetValue(value, this); }
        }

        public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlInsertColumnList where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref columns);
        }

        public SqlInsertColumnList.Builder GetColumnsBuilder()
        {
            return GetColumnsBuilder(SqlInsertColumnList.Factory);
        }

        public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertColumnList
        {
            columns.SetBuilder(builder, this);
        }

        public MemberProxy<SqlInsertColumnList> GetColumnsSlot()
        {
            // The accessor is a ref-returning lambda, cached in a static field the first time any
            // builder asks for it and shared by all builders. The proxy binds it to this builder's
            // columns field, so writes through the slot land in the same member that the Columns
            // property uses.
            return CreateMemberProxy(this, MemberAccessors.Columns ?? (MemberAccessors.Columns = (_builder => ref  _builder.columns)));
        }

        public SqlOverrideClause OverrideClause
        {
            get { return overrideClause.Value; }
            set { overrideClause.SetValue(value, this); }
        }

        public TBuilder GetOverrideClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlOverrideClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref overrideClause);
        }

        public void SetOverrideClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOverrideClause
        {
            overrideClause.SetBuilder(builder, this);
        }

        public MemberProxy<SqlOverrideClause> GetOverrideClauseSlot()
        {
            return CreateMemberProxy(this, MemberAccessors.OverrideClause ?? (MemberAccessors.OverrideClause = (_builder => ref  _builder.overrideClause)));
        }

        public SqlMergeInsertBaseBody Body
        {
            get { return body.Value; }
            // Null is rejected here, matching the node rule that Body is required; the optional
            // members accept null.
            set { body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); }
        }

        public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlMergeInsertBaseBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref body);
        }

        public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlMergeInsertBaseBody
        {
            body.SetBuilder(builder, this);
        }

        public MemberProxy<SqlMergeInsertBaseBody> GetBodySlot()
        {
            return CreateMemberProxy(this, MemberAccessors.Body ?? (MemberAccessors.Body = (_builder => ref  _builder.body)));
        }

        public SqlWhereClause WhereClause
        {
            get { return whereClause.Value; }
            set { whereClause.SetValue(value, this); }
        }

        public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref whereClause);
        }

        public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
        {
            whereClause.SetBuilder(builder, this);
        }

        public MemberProxy<SqlWhereClause> GetWhereClauseSlot()
        {
            return CreateMemberProxy(this, MemberAccessors.WhereClause ?? (MemberAccessors.WhereClause = (_builder => ref  _builder.whereClause)));
        }

        protected override SqlMergeInsertSpecification BuildImpl()
        {
			// With an origin, the node is made by Copy so that copy tracking through
			// CopyTrackerToken applies. Each optional member is wrapped with Option.New and always
			// passed, so the builder's state replaces the origin's for all three. Origin values
			// survive only because the constructor copied them in.
			if (Origin != null)
			{
				return Origin.Copy(columns: Option.New(columns.Builder?.Build() ?? columns.Value), overrideClause: Option.New(overrideClause.Builder?.Build() ?? overrideClause.Value), body: body.GetValue(), whereClause: Option.New(whereClause.Builder?.Build() ?? whereClause.Value), trackerTokenSource: CopyTrackerToken);
			}
			try
			{
            	// Without an origin, the members and the builder's Comments go to
            	// SqlEmit.Instance.MergeInsertSpecification; no Insert keyword is passed from the
            	// builder.
            	return SqlEmit.Instance.MergeInsertSpecification(body.GetValue(), columns.Builder?.Build() ?? columns.Value, overrideClause.Builder?.Build() ?? overrideClause.Value, whereClause.Builder?.Build() ?? whereClause.Value, Comments);
			}
			catch (ArgumentNullException ex)
			{
				// An ArgumentNullException raised during creation is turned into the builder's
				// missing-member exception through GetMissingMemberException.
				throw GetMissingMemberException(ex);
			}
		}

        /// <summary>
        /// These static fields hold the lazily built accessors used by the Get...Slot methods; each
        /// field stays null until its slot method is first called.
        /// </summary>
        private static class MemberAccessors
        {
            public static MemberAccessor<SqlInsertColumnList, Builder> Columns;
            public static MemberAccessor<SqlOverrideClause, Builder> OverrideClause;
            public static MemberAccessor<SqlMergeInsertBaseBody, Builder> Body;
            public static MemberAccessor<SqlWhereClause, Builder> WhereClause;
        }
    }
    #endregion Builder

    #region Serializer
    /// <summary>
    /// Binary serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlMergeInsertSpecification>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// Children are written in slot order. Required members are written directly, and optional
        /// ones through their Option so that emptiness is recorded. CreateObject must read in
        /// exactly this order, or its casts would be applied to the wrong values.
        /// </summary>
        protected override void WriteChildren(SqlMergeInsertSpecification node, SerializerContext ctx)
        {
            ctx.Write(node.Insert);
            node.Columns.Serialize(ctx);
            node.OverrideClause.Serialize(ctx);
            ctx.Write(node.Body);
            node.WhereClause.Serialize(ctx);
        }

        protected override SqlMergeInsertSpecification CreateObject(SerializerContext ctx)
        {
            // The reads mirror WriteChildren one to one and feed the filler constructor, so no
            // null checks run on deserialized members and no location is set.
            return new SqlMergeInsertSpecification((SqlKeyword)ctx.Read(), Option<SqlInsertColumnList>.Read(ctx), Option<SqlOverrideClause>.Read(ctx), (SqlMergeInsertBaseBody)ctx.Read(), Option<SqlWhereClause>.Read(ctx), 0);
        }
    }
    #endregion Serializer
}
