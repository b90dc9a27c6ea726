/*
 * Represents a DROP PROCEDURE statement as an immutable syntax-tree node with three children: a
 * start clause, an optional if-exists clause and a comma-separated list of procedure names. The
 * validating internal constructors reject null required members, then delegate to protected
 * constructors that only assign fields. Tree walkers read the children through GetSlot in the
 * fixed order start, option, names, and the Serializer writes and reads them in that same order.
 * Builder collects edits per member, then BuildImpl either copies the origin node through Copy or
 * emits a new node through SqlEmit.
 */
namespace Miberia.AnsiSql.AST;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using global::Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

/// <summary>DROP PROCEDURE statement</summary>
/// <grammarType>sequence</grammarType>
/// <remarks>
/// <para><![CDATA[DropProcedure := ProcedureStart IfNotExists? ProcedureName (',' ProcedureName)+]]></para>
/// <para><![CDATA[ProcedureStart = Drop Procedure]]></para>
/// </remarks>
[GrammarElement("DROP PROCEDURE")]
[Category("DDL")]
public class SqlDropProcedure : SqlDropStatement, ISqlCodeUnit, IScriptTopLevelElement
{
    /// <summary>
    /// Required child, checked for null by MemberValidation in the internal constructors and
    /// exposed as slot 0.
    /// </summary>
    public readonly SqlProcedureStart ProcedureStart;
    /// <summary>
    /// Optional clause. HasIfExists reports whether it is present, and the Builder unwraps it into
    /// a plain member when loading from an origin.
    /// </summary>
    public readonly Option<SqlIfNotExists> IfExists;
    /// <summary>
    /// Names to drop, exposed as slot 2 and also returned by GetObjectNames.
    /// </summary>
    public readonly Sequence<SqlName, SqlComma> ProcedureNames;

    public new const string NodeName = "DropProcedure";

    /// <summary>
    /// The same category string is reported for every instance, whatever procedures are named.
    /// </summary>
    public string CodeUnitCategory => "PROCEDURE";

    public override IEnumerable<ISqlName> GetObjectNames()
    {
        // Returns the name sequence itself as the enumeration of ISqlName items.
        return this.ProcedureNames;
    }

    public override ElementKind GetElementKind() => ElementKind.DropProcedure;

    /// <summary>
    /// True only when the optional clause holds a value. Error nodes leave the Option at its
    /// default.
    /// </summary>
    public override bool HasIfExists => IfExists.HasValue;
    #region Generated Methods
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so nulls throw before any field is
    /// set. It either throws or returns true, so the conditional always passes procedureStart on.
    /// The trailing 0 selects the overload that assigns fields without location info.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlDropProcedure(SqlProcedureStart procedureStart, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> procedureNames) : this(MemberValidation(procedureStart, procedureNames) ? procedureStart : default, ifExists, procedureNames, 0)
    {
    }
    /// <summary>
    /// Throws ArgumentNullException naming the field when either required member is null, and
    /// otherwise returns true. The attribute lets the compiler treat both fields as non-null after
    /// a true result. IfExists is not checked because it is an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [MemberNotNullWhen(returnValue: true, nameof(ProcedureStart), nameof(ProcedureNames))]
    private static bool MemberValidation(SqlProcedureStart procedureStart, Sequence<SqlName, SqlComma> procedureNames)
    {
        if (procedureStart is null) throw new ArgumentNullException(nameof(ProcedureStart), "SqlDropProcedure must not contain null members.");
        if (procedureNames is null) throw new ArgumentNullException(nameof(ProcedureNames), "SqlDropProcedure must not contain null members.");
        return true;
    }
    /// <summary>
    /// Assigns the fields without any null checks and passes 0 to the base. The Serializer uses
    /// this overload, so its inputs are not validated here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropProcedure(SqlProcedureStart procedureStart, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> procedureNames, int __filler) : base(0)
    {
        this.ProcedureStart = procedureStart;
        this.IfExists = ifExists;
        this.ProcedureNames = procedureNames;
    }
    /// <summary>
    /// Same validation as the plain internal constructor, but the node also records the given
    /// source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlDropProcedure(SqlProcedureStart procedureStart, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> procedureNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(procedureStart, procedureNames) ? procedureStart : default, ifExists, procedureNames)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlDropProcedure(ref LocationInfo locationInfo, SqlProcedureStart procedureStart, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> procedureNames) : base(ref locationInfo)
    {
        this.ProcedureStart = procedureStart;
        this.IfExists = ifExists;
        this.ProcedureNames = procedureNames;
    }
    /// <summary>
    /// Error-node constructor. All three fields keep their defaults, so ProcedureStart and
    /// ProcedureNames are null on such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropProcedure(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlDropProcedure(Sequence<PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// Always marks the node as an error by passing true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDropProcedure(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlDropProcedure(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Type id shared with the Builder's TypeId, so nodes and builders of this kind match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.DropProcedure;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indices 0 to 2 must agree with SlotCount and the serializer order. The Option and the
        // Sequence fill the slot themselves instead of going through slot.Fill.
        switch (index)
        {
            case 0: return slot.Fill(this.ProcedureStart);
            case 1: return this.IfExists.Fill(ref slot);
            case 2: return this.ProcedureNames.Fill(ref slot);
            // Any index outside 0 to 2 throws.
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlDropProcedure, Builder> Factory => factory ?? (factory = new NodeFactory());
    private static NodeFactory? factory;
    /// <summary>
    /// Each argument left null falls back to the current value. For example, Copy(procedureNames:
    /// names) keeps the start and option and replaces only the names. The nullable Option parameter
    /// separates "not given" from an empty option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDropProcedure Copy(SqlProcedureStart? procedureStart = default(SqlProcedureStart?), Option<SqlIfNotExists>? ifExists = default(Option<SqlIfNotExists>?), Sequence<SqlName, SqlComma>? procedureNames = default(Sequence<SqlName, SqlComma>?), ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var result = SqlEmit.Instance.CreateDropProcedure(
            procedureStart: procedureStart ?? this.ProcedureStart,
            ifExists: ifExists ?? this.IfExists,
            procedureNames: procedureNames ?? this.ProcedureNames);
        // Links the new node to this one through the optional tracker source.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from each child after the replacer context has been applied to it, in
        // slot order.
        return SqlEmit.Instance.CreateDropProcedure(
            procedureStart: ctx.Apply(this.ProcedureStart),
            ifExists: ctx.Apply(this.IfExists),
            procedureNames: ctx.Apply(this.ProcedureNames));
    }
    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<SqlDropProcedure, Builder>
    {
        protected override SqlDropProcedure CreateErrorNode(ref LocationInfo location)
        {
            // Error nodes from the factory come through the constructors that leave all members
            // unset.
            return new SqlDropProcedure(ref location);
        }
        protected override SqlDropProcedure CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlDropProcedure(text);
        }
        public override Builder CreateBuilder(SqlDropProcedure node)
        {
            return new Builder(node);
        }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal sealed class Serializer : CompoundSerializer<SqlDropProcedure>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SqlDropProcedure node, SerializerContext ctx)
        {
            // Writes the children in slot order. CreateObject must read them back in exactly this
            // order.
            ctx.Write(node.ProcedureStart);
            node.IfExists.Serialize(ctx);
            node.ProcedureNames.Serialize<SqlName, SqlComma>(ctx);
        }
        protected override SqlDropProcedure CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor with filler 0, so members read back are not
            // null-checked and no location is attached.
            return new SqlDropProcedure(
                (SqlProcedureStart)ctx.Read(),
                Option<SqlIfNotExists>.Read(ctx),
                Sequence<SqlName, SqlComma>.Read(ctx),
                0);
        }
    }
    private const long uniqueKey = 639276723486017540;
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDropProcedure>
    {
        /// <summary>
        /// Each single-node child is held as a Member, which can carry either a stored value or a
        /// child builder.
        /// </summary>
        private Member<SqlProcedureStart> procedureStart;
        private Member<SqlIfNotExists> ifExists;
        private Sequence<SqlName, SqlComma> procedureNames;
        /// <summary>
        /// Created lazily from procedureNames on first access to ProcedureNamesBuilder. When
        /// present, BuildImpl builds the names from it instead of procedureNames.
        /// </summary>
        private SequenceBuilder<SqlName, SqlComma>? procedureNamesBuilder;
        public Builder(SqlDropProcedure origin = null)
            : base(origin)
        {
            if (origin is object)
            {
                this.procedureStart.Value = origin.ProcedureStart;
                // An absent clause leaves ifExists unset instead of storing a value.
                if (origin.IfExists.HasValue) this.ifExists.Value = origin.IfExists.Value;
                this.procedureNames = origin.ProcedureNames;
            }
        }
        public override int TypeId => SqlConstants.DropProcedure;
        public SqlProcedureStart ProcedureStart
        {
            get => this.procedureStart.Value;
            // Null is rejected because the node needs a start clause.
            set => this.procedureStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ProcedureStart value can't be null."), this);
        }
        public TBuilder GetProcedureStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlProcedureStart where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<SqlProcedureStart, TNode, TBuilder>(factory, ref this.procedureStart);
        }
        public void SetProcedureStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlProcedureStart
        {
            this.procedureStart.SetBuilder(builder, this);
        }
        public MemberProxy<SqlProcedureStart> GetProcedureStartSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.procedureStart);
        }
        public SqlIfNotExists IfExists
        {
            get => this.ifExists.Value;
            set => this.ifExists.SetValue(value, this);
        }
        public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
        }
        public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
        {
            this.ifExists.SetBuilder(builder, this);
        }
        public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.ifExists);
        }
        public SequenceBuilder<SqlName, SqlComma> ProcedureNamesBuilder
        {
            // First access wraps the current procedureNames in a sequence builder. Later accesses
            // return that same builder.
            get => this.procedureNamesBuilder ?? (this.procedureNamesBuilder = this.CreateSequenceBuilder<SqlName, SqlComma>(this.procedureNames));
        }
        public Sequence<SqlName, SqlComma> ProcedureNames
        {
            get => this.procedureNames;
            set
            {
                // Replacing the sequence drops any pending sequence builder, so earlier edits made
                // through ProcedureNamesBuilder are discarded. SetModified marks the builder as
                // changed.
                this.procedureNames = value;
                this.SetModified();
                this.procedureNamesBuilder = null;
            }
        }
        /// <summary>
        /// For each member, a pending child builder takes precedence over the stored value. For
        /// example, if only ProcedureNamesBuilder was edited, its built sequence becomes the names,
        /// while the start and option come from the builder's stored state.
        /// </summary>
        protected override SqlDropProcedure BuildImpl()
        {
            if (this.Origin is object)
            {
                // With an origin, the result goes through Copy so it is tracked as a copy of that
                // origin. The option clause is rebuilt with Option.New from the child builder or
                // the stored value.
                return this.Origin.Copy(
                    procedureStart: this.procedureStart.GetValue(),
                    ifExists: Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value),
                    procedureNames: this.procedureNamesBuilder?.Build() ?? this.procedureNames,
                    trackerTokenSource: this.CopyTrackerToken);
            }
            else
            {
                // Without an origin, an ArgumentNullException raised while emitting is rethrown as
                // the builder's missing-member exception.
                try
                {
                    return SqlEmit.Instance.DropProcedure(
                        procedureStart: this.procedureStart.GetValue(),
                        ifExists: this.ifExists.Builder?.Build() ?? this.ifExists.Value,
                        procedureNames: this.procedureNamesBuilder?.Build() ?? this.procedureNames);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
    #endregion
}
