using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>SfDcmAsRoutine class.</summary>
public class SfDcmAsRoutine : SfDcmClause
{
    /// <summary>
    /// RoutineBody.
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody;

    /// <summary>NodeName = DcmAsRoutine</summary>
    public const string NodeName = "DcmAsRoutine";

    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAsRoutine" /> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    internal SfDcmAsRoutine(Miberia.AnsiSql.AST.SqlRoutineBody routineBody) : this(MemberValidation(routineBody) ? routineBody : null, 0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlRoutineBody routineBody)
    {
        // The member name goes into the exception's ParamName, which lets the builder map the
        // failure to the missing member.
        string member = routineBody == null ? "RoutineBody" : null;
        if (member != null)
        {
            throw new System.ArgumentNullException(member, "SfDcmAsRoutine must not contain null members.");
        }

        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAsRoutine" /> class.
    /// </summary>
    protected SfDcmAsRoutine(Miberia.AnsiSql.AST.SqlRoutineBody routineBody, int __filler) : base(0)
    {
        this.RoutineBody = routineBody;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAsRoutine" /> class.
    /// </summary>
    internal SfDcmAsRoutine(Miberia.AnsiSql.AST.SqlRoutineBody routineBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(routineBody) ? routineBody : null)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAsRoutine" /> class.
    /// </summary>
    protected SfDcmAsRoutine(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlRoutineBody routineBody) : base(ref locationInfo, false)
    {
        this.RoutineBody = routineBody;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAsRoutine" /> class.
    /// </summary>
    protected SfDcmAsRoutine(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAsRoutine" /> class.
    /// </summary>
    protected internal SfDcmAsRoutine(Sequence<PlainAtom> text) : base(text)
    { }

    /// <summary>
    /// Error node: the base is told isError is true and RoutineBody is left null. Code that reads
    /// RoutineBody on a possibly erroneous node must allow for null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAsRoutine" /> class.
    /// </summary>
    protected internal SfDcmAsRoutine(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAsRoutine" /> class.
    /// </summary>
    protected SfDcmAsRoutine(PlainAtom node) : base(node)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// See <see cref = "Compound.AstType" /> for more details.
    /// </summary>
    protected override int AstType
    {
            get { return SfConstants.DcmAsRoutine; }
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// See <see cref = "Compound.GetSlot(int, ref Slot)" /> for more details.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
            // Index 0 is the only slot, matching SlotCount of 1. Any other index throws rather
            // than returning an empty slot.
            if (index == 0) { return slot.Fill(this.RoutineBody); }
            throw new System.ArgumentException("Index out of bounds");
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// See <see cref = "Compound.SlotCount" /> for more details.
    /// </summary>
    protected override int SlotCount
    {
            get { return 1; }
        }

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Returns a factory.
    /// </summary>
    public static Factory<SfDcmAsRoutine, SfDcmAsRoutine.Builder> Factory
    {
            // Lazy creation without a lock. Under concurrent first access more than one
            // NodeFactory may be built, and only the last assignment is kept. NodeFactory holds no
            // fields, so the copies are interchangeable.
            get { return factory ?? (factory = new NodeFactory()); }
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Copies an existing node.
    /// </summary>
    public SfDcmAsRoutine Copy(Miberia.AnsiSql.AST.SqlRoutineBody routineBody = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
          // A null argument means keep the current body, so Copy cannot be used to clear it.
          SfDcmAsRoutine copy = SfEmit.Instance.CreateDcmAsRoutine(routineBody ?? this.RoutineBody);
          this.TrackCopy(copy, trackerTokenSource);
          return copy;
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// See <see cref = "Compound.Replace(Zenletia.Common.Tools.ReplacerContext)" /> for more details.
    /// </summary>
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
            // Builds a new node from the replaced child through the emitter rather than mutating
            // this node, because the fields are readonly.
            return SfEmit.Instance.CreateDcmAsRoutine(ctx.Apply<Miberia.AnsiSql.AST.SqlRoutineBody>(this.RoutineBody));
        }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    private class NodeFactory : Factory<SfDcmAsRoutine, SfDcmAsRoutine.Builder>
    {
            /// <summary>
            /// Both error factories produce nodes whose members are all null. See the error
            /// constructors.
            /// </summary>
            protected override SfDcmAsRoutine CreateErrorNode(ref LocationInfo location)
            {
              return new SfDcmAsRoutine(ref location);
            }

            protected override SfDcmAsRoutine CreateErrorNode(Sequence<PlainAtom> text)
            {
              return new SfDcmAsRoutine(text);
            }

            public override Builder CreateBuilder(SfDcmAsRoutine node)
            {
              return new Builder(node);
            }
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfDcmAsRoutine>
    {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfDcmAsRoutine node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes exactly one child. CreateObject must read the same number of children, in
                // the same order.
                ctx.Write(node.RoutineBody);
            }

            protected override SfDcmAsRoutine CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so MemberValidation is skipped and whatever
                // ctx.Read returns is stored as is, null included. Only one child is read, which
                // matches the single Write in WriteChildren.
                return new SfDcmAsRoutine((Miberia.AnsiSql.AST.SqlRoutineBody)ctx.Read(),0);
            }
        

        }

    /// <summary>
    /// Stable key that identifies this node type to the serializer. It must stay distinct from
    /// every other serializer key, and it must not change once data has been written with it.
    /// </summary>
    private const long uniqueKey = 639300328274180077;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>SfDcmAsRoutine builder</summary>
    public class Builder : CompoundBuilder<SfDcmAsRoutine>
    {
            private Member<Miberia.AnsiSql.AST.SqlRoutineBody> routineBody;

            public Builder(SfDcmAsRoutine origin = null) : base(origin)
            {
              if (origin != null)
              {
                this.routineBody.Value = origin.RoutineBody;
              }
            }

            public override int TypeId
            {
              get { return SfConstants.DcmAsRoutine; }
            }

            /// <summary>
            /// RoutineBody.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody
            {
              get { return this.routineBody.Value; }

              // Null is rejected here, in the builder, before BuildImpl is reached.
              set {this.routineBody.SetValue(value ?? throw new System.ArgumentNullException("value", "RoutineBody value can't be null."), this);
              }
            }

            /// <summary>
            /// RoutineBody.
            /// </summary>
            public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlRoutineBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
              return GetBuilder<Miberia.AnsiSql.AST.SqlRoutineBody, TNode, TBuilder>(factory, ref this.routineBody);
            }

            /// <summary>
            /// RoutineBody.
            /// </summary>
            public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlRoutineBody
            {
              this.routineBody.SetBuilder(builder, this);
            }

            /// <summary>
            /// RoutineBody.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlRoutineBody> GetRoutineBodySlot()
            {
              return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlRoutineBody>(this,
                builder => ref builder.routineBody);
            }

            /// <summary>
            /// Creates an instance of Ast Node.
            /// </summary>
            protected override SfDcmAsRoutine BuildImpl()
            {
              // With an origin, building means copying. Copy keeps the origin's body wherever the
              // member's value is null.
              if (this.Origin != null)
              {
                return this.Origin.Copy(this.routineBody.GetValue(), this.CopyTrackerToken);
              }
              try
              {
                // An ArgumentNullException from the emitter means a required member was never set.
                // It is turned into the builder's missing-member exception below.
                return SfEmit.Instance.DcmAsRoutine(
                  this.routineBody.GetValue()
                );
              }
              catch (System.ArgumentNullException e)
              {
                throw base.GetMissingMemberException(e);
              }
            }
        }
    
}


/// <summary>SfDcmAssignment class.</summary>
public class SfDcmAssignment : SfDcmClause
{
    /// <summary>
    /// Name.
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlName Name;

    /// <summary>
    /// Assign.
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlOperator Assign;

    /// <summary>
    /// Value.
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlExpr Value;

    /// <summary>NodeName = DcmAssignment</summary>
    public const string NodeName = "DcmAssignment";

    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAssignment" /> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    internal SfDcmAssignment(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator assign, Miberia.AnsiSql.AST.SqlExpr value) : this(MemberValidation(name, assign, value) ? name : null, assign, value, 0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator assign, Miberia.AnsiSql.AST.SqlExpr value)
    {
        // Checks run in the order Name, Assign, Value, and only the first null one is reported. If
        // Name and Value are both null, ParamName is "Name".
        string member = name == null ? "Name" : assign == null ? "Assign" : value == null ? "Value" : null;
        if (member != null)
        {
            throw new System.ArgumentNullException(member, "SfDcmAssignment must not contain null members.");
        }

        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAssignment" /> class.
    /// </summary>
    protected SfDcmAssignment(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator assign, Miberia.AnsiSql.AST.SqlExpr value, int __filler) : base(0)
    {
        this.Name = name;
        this.Assign = assign;
        this.Value = value;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAssignment" /> class.
    /// </summary>
    internal SfDcmAssignment(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator assign, Miberia.AnsiSql.AST.SqlExpr value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, assign, value) ? name : null, assign, value)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAssignment" /> class.
    /// </summary>
    protected SfDcmAssignment(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator assign, Miberia.AnsiSql.AST.SqlExpr value) : base(ref locationInfo, false)
    {
        this.Name = name;
        this.Assign = assign;
        this.Value = value;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAssignment" /> class.
    /// </summary>
    protected SfDcmAssignment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAssignment" /> class.
    /// </summary>
    protected internal SfDcmAssignment(Sequence<PlainAtom> text) : base(text)
    { }

    /// <summary>
    /// Error node: isError is true and Name, Assign and Value all stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAssignment" /> class.
    /// </summary>
    protected internal SfDcmAssignment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmAssignment" /> class.
    /// </summary>
    protected SfDcmAssignment(PlainAtom node) : base(node)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// See <see cref = "Compound.AstType" /> for more details.
    /// </summary>
    protected override int AstType
    {
            get { return SfConstants.DcmAssignment; }
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// See <see cref = "Compound.GetSlot(int, ref Slot)" /> for more details.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
            // The slot order Name, Assign, Value must agree with SlotCount of 3 and with the
            // serializer's write order.
            switch (index)
            {
                case 0: return slot.Fill(this.Name);
                case 1: return slot.Fill(this.Assign);
                case 2: return slot.Fill(this.Value);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// See <see cref = "Compound.SlotCount" /> for more details.
    /// </summary>
    protected override int SlotCount
    {
            get { return 3; }
        }

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Returns a factory.
    /// </summary>
    public static Factory<SfDcmAssignment, SfDcmAssignment.Builder> Factory
    {
            // Same unlocked lazy creation as the other node type. The factory is stateless, so a
            // duplicate instance does no harm.
            get { return factory ?? (factory = new NodeFactory()); }
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Copies an existing node.
    /// </summary>
    public SfDcmAssignment Copy(Miberia.AnsiSql.AST.SqlName name = null, Miberia.AnsiSql.AST.SqlExpr value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
          // Assign is always taken from this node. Copy has no parameter for it, so a copy can
          // change Name and Value but never the operator.
          SfDcmAssignment copy = SfEmit.Instance.CreateDcmAssignment(name ?? this.Name, this.Assign, value ?? this.Value);
          this.TrackCopy(copy, trackerTokenSource);
          return copy;
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// See <see cref = "Compound.Replace(Zenletia.Common.Tools.ReplacerContext)" /> for more details.
    /// </summary>
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
            // Unlike Copy, Replace passes Assign through the context, so a replacer can swap the
            // operator too.
            return SfEmit.Instance.CreateDcmAssignment(ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.Name), ctx.Apply<Miberia.AnsiSql.AST.SqlOperator>(this.Assign), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Value));
        }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    private class NodeFactory : Factory<SfDcmAssignment, SfDcmAssignment.Builder>
    {
            protected override SfDcmAssignment CreateErrorNode(ref LocationInfo location)
            {
              return new SfDcmAssignment(ref location);
            }

            protected override SfDcmAssignment CreateErrorNode(Sequence<PlainAtom> text)
            {
              return new SfDcmAssignment(text);
            }

            public override Builder CreateBuilder(SfDcmAssignment node)
            {
              return new Builder(node);
            }
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfDcmAssignment>
    {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfDcmAssignment node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Assign);
                ctx.Write(node.Value);
            }

            protected override SfDcmAssignment CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The casts read in the same order WriteChildren writes: Name, then Assign, then
                // Value. Reordering either side misaligns every child. Like the other serializer,
                // this skips null validation.
                return new SfDcmAssignment((Miberia.AnsiSql.AST.SqlName)ctx.Read(),(Miberia.AnsiSql.AST.SqlOperator)ctx.Read(),(Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),0);
            }
        

        }

    /// <summary>
    /// Key for this node type's serializer. It must stay unique and unchanged for as long as
    /// serialized data must stay readable.
    /// </summary>
    private const long uniqueKey = 639300328274183945;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>SfDcmAssignment builder</summary>
    public class Builder : CompoundBuilder<SfDcmAssignment>
    {
            private Member<Miberia.AnsiSql.AST.SqlName> name;
            /// <summary>
            /// The builder holds only Name and Value. Assign is not a builder member, so building
            /// without an origin relies on the emitter to supply it.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlExpr> value;

            public Builder(SfDcmAssignment origin = null) : base(origin)
            {
              if (origin != null)
              {
                // Starts from the origin's values, so a builder made from a node rebuilds it
                // unchanged unless a member is set.
                this.name.Value = origin.Name;
                this.value.Value = origin.Value;
              }
            }

            public override int TypeId
            {
              get { return SfConstants.DcmAssignment; }
            }

            /// <summary>
            /// Name.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlName Name
            {
              get { return this.name.Value; }

              set {this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
              }
            }

            /// <summary>
            /// Name.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
              return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            /// <summary>
            /// Name.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
              this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Name.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
              return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this,
                builder => ref builder.name);
            }

            /// <summary>
            /// Value.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlExpr Value
            {
              get { return this.value.Value; }

              set {this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
              }
            }

            /// <summary>
            /// Value.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
              return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }

            /// <summary>
            /// Value.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
              this.value.SetBuilder(builder, this);
            }

            /// <summary>
            /// Value.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot()
            {
              return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this,
                builder => ref builder.value);
            }

            /// <summary>
            /// Creates an instance of Ast Node.
            /// </summary>
            protected override SfDcmAssignment BuildImpl()
            {
              if (this.Origin != null)
              {
                // Copy keeps the origin's Assign in all cases, and keeps Name or Value wherever
                // the member's value is null.
                return this.Origin.Copy(this.name.GetValue(), this.value.GetValue(), this.CopyTrackerToken);
              }
              try
              {
                // Assign is not passed here. The builder's Comments are passed, which the origin
                // path above does not do.
                return SfEmit.Instance.DcmAssignment(
                  this.name.GetValue(),
                  this.value.GetValue(),
                  this.Comments
                );
              }
              catch (System.ArgumentNullException e)
              {
                // Converts the emitter's null-argument failure into the builder's own
                // missing-member exception.
                throw base.GetMissingMemberException(e);
              }
            }
        }
    
}


/// <summary>SfDcmClause class.</summary>
public abstract class SfDcmClause : SfCompound
{
    /// <summary>NodeName = DcmClause</summary>
    public const string NodeName = "DcmClause";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmClause" /> class.
    /// </summary>
    protected SfDcmClause(int __filler) : base(0)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmClause" /> class.
    /// </summary>
    protected SfDcmClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmClause" /> class.
    /// </summary>
    protected SfDcmClause(Sequence<PlainAtom> text) : base(text)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmClause" /> class.
    /// </summary>
    protected SfDcmClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage
    ]
    /// <summary>
    /// Initializes a new instance of the <see cref = "SfDcmClause" /> class.
    /// </summary>
    protected SfDcmClause(PlainAtom node) : base(node)
    { }
}
