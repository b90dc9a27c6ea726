/*
 * Defines two immutable Oracle SQL syntax tree nodes: a window reference that holds either a
 * window name or a partition clause, and an array bound that holds an integer expression with an
 * optional TO keyword and a second expression. The internal constructors check required members.
 * Children are exposed through numbered slots for traversal. A node is never changed in place:
 * Copy, Replace and each nested Builder create a new node through OraEmit.Instance. A nested
 * NodeFactory makes error nodes and builders, and a MEF-exported Serializer writes children in
 * slot order and reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// Node with exactly one child, a Choice between a SqlName and a SqlWindowPartitionClause. It
/// derives from OraCompound, while OraArrayInteger below derives from SqlCompound and implements
/// IOraAst.
/// </summary>
public class OraWindowNameOrPartition : OraCompound
{
    /// <summary>
    /// The only child. Only the internal constructors check it for null; the protected constructors
    /// store whatever they receive.
    /// </summary>
    public readonly Choice<
 		SqlName,
		SqlWindowPartitionClause
	> WindowPartitionOrName;

    public const string NodeName = "WindowNameOrPartition";

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
    	Choice<
			SqlName,
			SqlWindowPartitionClause
			> windowPartitionOrName
    )
    {
    	// Checks the Value of the chosen alternative, not the Choice wrapper. Returning true lets
    	// the check run inside a constructor initializer; the default branch of that ternary is
    	// never taken, because a failed check throws.
    	if (windowPartitionOrName.Value is null)
			throw new ArgumentNullException("WindowPartitionOrName",
				$"{nameof(OraWindowNameOrPartition)} must not contain null members.");
		return true;
    }



    #region Constructors

    /// <summary>
    /// Validating entry point. The trailing 0 only selects the protected overload that stores the
    /// member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraWindowNameOrPartition(
		Choice<
			SqlName,
			SqlWindowPartitionClause
			> windowPartitionOrName
		 ) : this(MemberValidation(windowPartitionOrName) ? windowPartitionOrName : default, 0)
    {

    }

    /// <summary>
    /// Stores the member without validation. The serializer's CreateObject uses it to rebuild nodes
    /// from stored data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraWindowNameOrPartition(
		Choice<
			SqlName,
			SqlWindowPartitionClause
			> windowPartitionOrName,
		int __filler)
		: base(0)
    {
        WindowPartitionOrName = windowPartitionOrName;
    }

    /// <summary>
    /// Location-aware variant. It validates the member, then calls the location constructor that
    /// passes isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraWindowNameOrPartition(
		Choice<
			SqlName,
			SqlWindowPartitionClause
			> windowPartitionOrName
		 , ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(windowPartitionOrName) ? windowPartitionOrName : default)
    {

    }

    [ExcludeFromCodeCoverage]
    protected OraWindowNameOrPartition(
    	ref LocationInfo locationInfo,
		Choice<
			SqlName,
			SqlWindowPartitionClause
			> windowPartitionOrName)
    	: base(ref locationInfo, false)
    {
        WindowPartitionOrName = windowPartitionOrName;
    }

    /// <summary>
    /// Leaves WindowPartitionOrName at its default value, so nodes made through this constructor
    /// carry no child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraWindowNameOrPartition(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
    {
    }

	[ExcludeFromCodeCoverage]
	protected internal OraWindowNameOrPartition(Sequence<PlainAtom> text) : base(text)
	{
	}

	/// <summary>
	/// Passes isError true to the base. NodeFactory uses this overload, and the text overload
	/// above, for error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraWindowNameOrPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraWindowNameOrPartition(PlainAtom node) : base(node) { }
    #endregion

    #region Properties

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.WindowNameOrPartition;

    /// <summary>
    /// Index 0 is the only valid slot, which matches SlotCount of 1. Any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
		{
			case 0: return WindowPartitionOrName.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;
    #endregion

    #region Factored properties
    #endregion

    #region Methods

    /// <summary>
    /// Creates the shared NodeFactory on first access. There is no lock, so two threads reaching it
    /// first may each create one, and the last assignment is kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraWindowNameOrPartition, Builder> Factory => factory ?? (factory = new NodeFactory());

   	[ExcludeFromCodeCoverage]
   	public OraWindowNameOrPartition Copy(
	 	Choice<
			SqlName,
			SqlWindowPartitionClause
			> windowPartitionOrName = default,
		ICopyTrackerTokenSource trackerTokenSource = null
		)
   	{
        // A default ChoiceKind, which is what the parameter defaults to, means "keep the current
        // child". So Copy() with no arguments builds a new node holding the same choice.
        OraWindowNameOrPartition result = OraEmit.Instance.CreateWindowNameOrPartition(windowPartitionOrName.Kind == default(ChoiceKind) ? WindowPartitionOrName : windowPartitionOrName);
        // Records the copy against this node through the optional token source, which is null by
        // default.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

	[ExcludeFromCodeCoverage]
   	protected override Compound Replace(ReplacerContext ctx)
   	{
        // Passes the child through ctx.Apply and builds a fresh node. Unlike Copy, it does not
        // call TrackCopy.
        OraWindowNameOrPartition result = OraEmit.Instance.CreateWindowNameOrPartition(
                ctx.Apply(WindowPartitionOrName)
            );
        return result;
    }
    #endregion

    #region Subclasses

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraWindowNameOrPartition, Builder>
    {
        protected override OraWindowNameOrPartition CreateErrorNode(ref LocationInfo location)
        {
            return new OraWindowNameOrPartition(ref location);
        }

        protected override OraWindowNameOrPartition CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraWindowNameOrPartition(text);
        }

        public override Builder CreateBuilder(OraWindowNameOrPartition node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraWindowNameOrPartition>
    {
		/// <summary>
		/// Identifies this node type in serialized data. Changing uniqueKey would stop previously
		/// written keys from matching this serializer.
		/// </summary>
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraWindowNameOrPartition node, SerializerContext ctx) {
			node.WindowPartitionOrName.Serialize(ctx);
		}
		/// <summary>
		/// Reads the Choice written by WriteChildren and uses the non-validating filler
		/// constructor.
		/// </summary>
		protected override OraWindowNameOrPartition CreateObject(SerializerContext ctx) {
			return new OraWindowNameOrPartition(
				Choice<
					SqlName,
					SqlWindowPartitionClause>.Read(
                    ctx)
			, 0);
		}
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraWindowNameOrPartition>
    {
		/// <summary>
		/// Plain value of the child. When windowPartitionOrNameBuilder is set, its built result
		/// takes precedence over this field in BuildImpl.
		/// </summary>
		Choice<
				SqlName,
				SqlWindowPartitionClause
				> windowPartitionOrName;
		ChoiceBuilder<
				SqlName,
				SqlWindowPartitionClause
				> windowPartitionOrNameBuilder;

        public Builder(OraWindowNameOrPartition origin = null) : base(origin)
        {
			if (origin != null)
            {
				windowPartitionOrName = origin.WindowPartitionOrName;
            }
        }

        public override int TypeId => OraConstants.WindowNameOrPartition;

		/// <summary>
		/// Created on first access from the current value. The setter below discards it, so a stale
		/// child builder cannot override a newly assigned value.
		/// </summary>
		public ChoiceBuilder<
				SqlName,
				SqlWindowPartitionClause
				> WindowPartitionOrNameBuilder => windowPartitionOrNameBuilder ?? (windowPartitionOrNameBuilder = CreateChoiceBuilder<SqlName,SqlWindowPartitionClause>(windowPartitionOrName));

		public Choice<
				SqlName,
				SqlWindowPartitionClause
				> WindowPartitionOrName {
			get => windowPartitionOrName;
			set
			{
				// A null value is rejected only when there is no origin. With an origin, the value
				// is passed on to Copy at build time.
				if (Origin is null && value.Value is null)
					throw new ArgumentNullException(nameof(value), $"{nameof(WindowPartitionOrName)} value can't be null.");

				windowPartitionOrName = value;
				SetModified();
				windowPartitionOrNameBuilder = null;
			}
		}

        protected override OraWindowNameOrPartition BuildImpl()
        {
			if (Origin != null)
			{
				var origin = Origin;

				// Builds the child builder's result and stores it back into the field, so the
				// plain value matches what was built.
				var windowPartitionOrName =
						this.windowPartitionOrNameBuilder != null
						? (this.windowPartitionOrName = this.windowPartitionOrNameBuilder.Build())
						: this.windowPartitionOrName;


                // Copying from the origin with CopyTrackerToken links the new node to the node
                // this builder started from.
                return origin.Copy(windowPartitionOrName,
					CopyTrackerToken);
			}
            try
            {
                OraEmit emit = OraEmit.Instance;

				var windowPartitionOrName =
						this.windowPartitionOrNameBuilder != null
						? (this.windowPartitionOrName = this.windowPartitionOrNameBuilder.Build())
						: this.windowPartitionOrName;


                return emit.WindowNameOrPartition(windowPartitionOrName
                );
            }
            catch (ArgumentNullException exception)
            {
                // When building from scratch, a missing member reaches here as
                // ArgumentNullException and is converted by GetMissingMemberException.
                throw GetMissingMemberException(exception);
            }
        }
    }
    #endregion

    #region Static

    private const long uniqueKey = 639276723780751868;
	static NodeFactory factory;
    #endregion
}

/// <summary>
/// Node holding a required integer expression, an optional TO keyword and an optional second
/// expression. Slots 0, 1 and 2 follow that order.
/// </summary>
public class OraArrayInteger : SqlCompound, IOraAst
{
    public readonly SqlExpr Integer;
    public readonly Option<SqlKeyword> To;
    public readonly Option<SqlExpr> Integer2;

    public const string NodeName = "ArrayInteger";

    /// <summary>
    /// Assigned in the static constructor from OraLanguageServices.InitToken. Every instance
    /// constructor reads it, which requires that assignment to have run.
    /// </summary>
    static readonly Nil InitToken;

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal OraArrayInteger(
		SqlExpr integer,
		Option<SqlKeyword> to,
		Option<SqlExpr> integer2
		 ) : this(MemberValidation(integer) ? integer : null, to, integer2, 0)
    {

    }

    /// <summary>
    /// Only Integer is required; To and Integer2 are Options and may be empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
			SqlExpr integer
    )
    {
    	if (integer is null)
			throw new ArgumentNullException("Integer",
				$"{nameof(OraArrayInteger)} must not contain null members.");
		return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraArrayInteger(
		SqlExpr integer,
		Option<SqlKeyword> to,
		Option<SqlExpr> integer2,
		int __filler)
		: base(0)
    {
		_ = InitToken;
        Integer = integer;
        To = to;
        Integer2 = integer2;
    }

    [ExcludeFromCodeCoverage]
    internal OraArrayInteger(
		SqlExpr integer,
		Option<SqlKeyword> to,
		Option<SqlExpr> integer2
		 , ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(integer) ? integer : null, to, integer2)
    {

    }

    [ExcludeFromCodeCoverage]
    protected OraArrayInteger(
    	ref LocationInfo locationInfo,
		SqlExpr integer,
		Option<SqlKeyword> to,
		Option<SqlExpr> integer2)
    	: base(ref locationInfo, false)
    {
		_ = InitToken;
        Integer = integer;
        To = to;
        Integer2 = integer2;
    }

    [ExcludeFromCodeCoverage]
    protected OraArrayInteger(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
    {
		_ = InitToken;
    }

	[ExcludeFromCodeCoverage]
	protected internal OraArrayInteger(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal OraArrayInteger(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected OraArrayInteger(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}

	static OraArrayInteger()
	{
		InitToken = OraLanguageServices.InitToken;
	}
    #endregion

    #region Properties

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.ArrayInteger;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
		{
			// The plain expression fills the slot directly. The optional members fill it through
			// their own Fill, which returns the result for this slot.
			case 0: return slot.Fill(Integer);
			case 1: return To.Fill(ref slot);
			case 2: return Integer2.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;
    #endregion

    #region Factored properties
    #endregion

    #region Methods

    [ExcludeFromCodeCoverage]
    public static Factory<OraArrayInteger, Builder> Factory => factory ?? (factory = new NodeFactory());

   	/// <summary>
   	/// The tri-state to parameter keeps the current To when null, inserts a new TO keyword when
   	/// true, and empties it when false. A null integer or integer2 keeps the current member.
   	/// Example: Copy(to: false) on a node with Integer 1, TO and Integer2 5 yields Integer 1, no
   	/// keyword and Integer2 5.
   	/// </summary>
   	[ExcludeFromCodeCoverage]
   	public OraArrayInteger Copy(
	 	SqlExpr integer = default,
		bool? to = default,
		Option<SqlExpr>? integer2 = default,
		ICopyTrackerTokenSource trackerTokenSource = null
		)
   	{
        OraArrayInteger result = OraEmit.Instance.CreateArrayInteger(integer ?? Integer, to.HasValue ? (to.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.To : Option.Empty) : To, integer2.HasValue ? integer2.Value : Integer2);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

	[ExcludeFromCodeCoverage]
   	protected override Compound Replace(ReplacerContext ctx)
   	{
        // Each member goes through ctx.Apply, and a new node is emitted without copy tracking.
        OraArrayInteger result = OraEmit.Instance.CreateArrayInteger(
                ctx.Apply(Integer),
ctx.Apply(To),
ctx.Apply(Integer2)
            );
        return result;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;
    #endregion

    #region Subclasses

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraArrayInteger, Builder>
    {
        protected override OraArrayInteger CreateErrorNode(ref LocationInfo location)
        {
            return new OraArrayInteger(ref location);
        }

        protected override OraArrayInteger CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraArrayInteger(text);
        }

        public override Builder CreateBuilder(OraArrayInteger node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraArrayInteger>
    {
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraArrayInteger node, SerializerContext ctx) {
			// Writes Integer, To, Integer2 in that order. CreateObject reads them back in the same
			// order, casting the first read to SqlExpr.
			ctx.Write(node.Integer);
			node.To.Serialize(ctx);
			node.Integer2.Serialize(ctx);
		}
		protected override OraArrayInteger CreateObject(SerializerContext ctx) {
			return new OraArrayInteger(
				(SqlExpr)ctx.Read(),
				Option<SqlKeyword>.Read(
                    ctx),
				Option<SqlExpr>.Read(
                    ctx)
			, 0);
		}
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraArrayInteger>
    {
		/// <summary>
		/// Each Member slot holds either a value or a child builder. The bool? for to follows the
		/// same tri-state rule as Copy.
		/// </summary>
		Member<SqlExpr> integer;
		bool? to;
		Member<SqlExpr> integer2;

        public Builder(OraArrayInteger origin = null) : base(origin)
        {
			if (origin != null)
            {
				integer.Value = origin.Integer;
				// to becomes true only when the origin has TO. Otherwise it stays null, which Copy
				// reads as "keep the origin's empty To".
				if (origin.To.HasValue)
				{
					to = origin.To.HasValue;
				}
				if (origin.Integer2.HasValue)
				{
					integer2.Value = origin.Integer2.Value;
				}
            }
        }

        public override int TypeId => OraConstants.ArrayInteger;

		public SqlExpr Integer {
			get => integer.Value;
			set
			{
				// A null Integer throws as soon as it is set. The Integer2 setter below accepts
				// null.
				integer.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Integer)} value can't be null."), this);
			}
		}

		public TBuilder GetIntegerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlExpr
			   where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
            return GetBuilder(factory, ref integer);
        }

		public void SetIntegerBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode: SqlExpr
		{
			integer.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetIntegerSlot()
		{
			// The proxy works on the builder's integer field by reference, so reads and writes
			// through it act on this builder's slot.
			return CreateMemberProxy(this, (builder) => ref builder.integer);
		}
		public bool? To {
			get => to;
			set
			{
				to = value;
				SetModified();
			}
		}

		public SqlExpr Integer2 {
			get => integer2.Value;
			set
			{
				integer2.SetValue(value, this);
			}
		}

		public TBuilder GetInteger2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlExpr
			   where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
            return GetBuilder(factory, ref integer2);
        }

		public void SetInteger2Builder<TNode>(IAstBuilder<TNode> builder)
			where TNode: SqlExpr
		{
			integer2.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetInteger2Slot()
		{
			return CreateMemberProxy(this, (builder) => ref builder.integer2);
		}

        protected override OraArrayInteger BuildImpl()
        {
			if (Origin != null)
			{
				var origin = Origin;

				// Option.New always yields a non-null Option?, so Copy never falls back to the
				// origin's Integer2. Whatever the builder or the field holds replaces it, while a
				// null to still keeps the origin's keyword.
				return origin.Copy(
						integer.GetValue(),
						to,
					Option.New(integer2.Builder?.Build() ?? integer2.Value),
					CopyTrackerToken);
			}
            try
            {
                OraEmit emit = OraEmit.Instance;

                // Without an origin, the raw bool?, the expression or null, and Comments go to
                // emit.ArrayInteger. An unset Integer surfaces as ArgumentNullException and is
                // converted below.
                return emit.ArrayInteger(
					integer.GetValue(),
					to,
					integer2.Builder?.Build() ?? integer2.Value
, Comments);
            }
            catch (ArgumentNullException exception)
            {
                throw GetMissingMemberException(exception);
            }
        }
    }
    #endregion

    #region Static

    /// <summary>
    /// Serialization key for OraArrayInteger, returned by its Serializer.Key. It is distinct from
    /// the window node's key.
    /// </summary>
    private const long uniqueKey = 639276723780753482;
	static NodeFactory factory;
    #endregion
}
