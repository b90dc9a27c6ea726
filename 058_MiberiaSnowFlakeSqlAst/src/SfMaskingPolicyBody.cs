/*
 * Represents an immutable syntax node for a masking policy body, with eight children in source
 * order: Lpar, a comma-separated NameDataType sequence, Rpar, the Returns keyword, ArgTypeToMask,
 * Deference, ExprOnArgName and an optional Comment. The internal constructors run MemberValidation
 * and then hand off to protected constructors that only assign fields. The error-node constructors
 * skip both steps and leave the children unset. GetSlot, the Serializer, Copy and Replace all
 * visit the children in the same fixed order. Builder collects edits to the four replaceable
 * members and rebuilds through Copy when it has an origin, or through SfEmit when it does not.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;




namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// Only Comment is optional; every other child must be non-null on a well-formed node, while error
/// nodes leave all fields at their defaults.
/// </summary>
public class SfMaskingPolicyBody : SfCompound
{
    public const string NodeName = "MaskingPolicyBody";

    public readonly SqlPunctuator Lpar;
    public readonly Sequence<
            SfNameDataType,
            SqlComma
        > NameDataType;

    public readonly SqlPunctuator Rpar;
    public readonly SqlKeyword Returns;
    public readonly SqlDataType ArgTypeToMask;
    public readonly SqlOperator Deference;
    public readonly SqlExpr ExprOnArgName;
    public readonly Option<SfCommentClause> Comment;


    /// <summary>
    /// The check sits inside the constructor initializer because statements cannot run before
    /// this(...). MemberValidation either returns true or throws, so the default! branch is never
    /// taken. The trailing 0 selects the protected overload whose signature otherwise matches this
    /// one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfMaskingPolicyBody(SqlPunctuator lpar, Sequence<SfNameDataType, SqlComma> nameDataType, SqlPunctuator rpar, SqlKeyword returns, SqlDataType argTypeToMask, SqlOperator deference, SqlExpr exprOnArgName, Option<SfCommentClause> comment) :
          this(MemberValidation(lpar, nameDataType, rpar, returns, argTypeToMask, deference, exprOnArgName) ? lpar : default!, nameDataType, rpar, returns, argTypeToMask, deference, exprOnArgName, comment, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SfNameDataType, SqlComma> nameDataType, SqlPunctuator rpar, SqlKeyword returns, SqlDataType argTypeToMask, SqlOperator deference, SqlExpr exprOnArgName)
    {
        // Only the first null member in this order is reported; for example, if both rpar and
        // returns are null, the exception names "Rpar". The comment is never checked because an
        // empty Option is a valid value.
        string? error = null;
        if (lpar == null)
        {
            error = "Lpar";
        }
        else
        if (nameDataType == null)
        {
            error = "NameDataType";
        }
        else
        if (rpar == null)
        {
            error = "Rpar";
        }
        else
        if (returns == null)
        {
            error = "Returns";
        }
        else
        if (argTypeToMask == null)
        {
            error = "ArgTypeToMask";
        }
        else
        if (deference == null)
        {
            error = "Deference";
        }
        else
        if (exprOnArgName == null)
        {
            error = "ExprOnArgName";
        }

        if (error is not null)
        {
            throw new ArgumentNullException(error, "SfMaskingPolicyBody must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns fields without any null checks. Serializer.CreateObject reaches this overload
    /// directly by passing 0, so deserialized nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfMaskingPolicyBody(SqlPunctuator lpar, Sequence<SfNameDataType, SqlComma> nameDataType, SqlPunctuator rpar, SqlKeyword returns, SqlDataType argTypeToMask, SqlOperator deference, SqlExpr exprOnArgName, Option<SfCommentClause> comment, int __filler)
                                :
                base(0)
    {
        this.Lpar = lpar!;
        this.NameDataType = nameDataType!;
        this.Rpar = rpar!;
        this.Returns = returns!;
        this.ArgTypeToMask = argTypeToMask!;
        this.Deference = deference!;
        this.ExprOnArgName = exprOnArgName!;
        this.Comment = comment!;
    }


    /// <summary>
    /// Same validation as the first internal constructor, but it also records source location. The
    /// protected target takes the location as its first parameter, which keeps the two signatures
    /// distinct.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfMaskingPolicyBody(SqlPunctuator lpar, Sequence<SfNameDataType, SqlComma> nameDataType, SqlPunctuator rpar, SqlKeyword returns, SqlDataType argTypeToMask, SqlOperator deference, SqlExpr exprOnArgName, Option<SfCommentClause> comment, ref LocationInfo locationInfo) :
          this(
                ref locationInfo,
                MemberValidation(lpar, nameDataType, rpar, returns, argTypeToMask, deference, exprOnArgName) ? lpar : default!, nameDataType, rpar, returns, argTypeToMask, deference, exprOnArgName, comment)
    {
    }

    /// <summary>
    /// The base call passes isError: false, so a node built here counts as well-formed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfMaskingPolicyBody(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SfNameDataType, SqlComma> nameDataType, SqlPunctuator rpar, SqlKeyword returns, SqlDataType argTypeToMask, SqlOperator deference, SqlExpr exprOnArgName, Option<SfCommentClause> comment) :
                base(ref locationInfo, isError: false)
    {
        this.Lpar = lpar!;
        this.NameDataType = nameDataType!;
        this.Rpar = rpar!;
        this.Returns = returns!;
        this.ArgTypeToMask = argTypeToMask!;
        this.Deference = deference!;
        this.ExprOnArgName = exprOnArgName!;
        this.Comment = comment!;
    }

    /// <summary>
    /// Lets derived types choose the error flag themselves; no children are assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfMaskingPolicyBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
    {

    }
    /// <summary>
    /// NodeFactory uses this overload to create an error node from raw text; all child fields stay
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfMaskingPolicyBody(Sequence<PlainAtom> text)
                            :
                base(text)
    {
    }
    /// <summary>
    /// NodeFactory uses this overload to create an error node from a location only, with the error
    /// flag forced to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfMaskingPolicyBody(ref LocationInfo locationInfo)
                    :
                base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfMaskingPolicyBody(PlainAtom node)
                            :
                base(node)
    {

    }

    /// <summary>
    /// Returns the same constant that Builder.TypeId returns, which ties the node and its builder
    /// to one type id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.MaskingPolicyBody;

    /// <summary>
    /// Index 0 to 7 follows source order and must stay in step with SlotCount and with
    /// Serializer.WriteChildren. The Sequence and the Option fill the slot themselves, and any
    /// index from 8 upward throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Lpar);
            case 1: return this.NameDataType.Fill(ref slot);
            case 2: return slot.Fill(this.Rpar);
            case 3: return slot.Fill(this.Returns);
            case 4: return slot.Fill(this.ArgTypeToMask);
            case 5: return slot.Fill(this.Deference);
            case 6: return slot.Fill(this.ExprOnArgName);
            case 7: return this.Comment.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 8; } }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SfMaskingPolicyBody, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfMaskingPolicyBody, Builder>
    {
        protected override SfMaskingPolicyBody CreateErrorNode(ref LocationInfo location)
        {
            return new SfMaskingPolicyBody(ref location);
        }

        protected override SfMaskingPolicyBody CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfMaskingPolicyBody(text);
        }

        public override Builder CreateBuilder(SfMaskingPolicyBody node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Marked with Export so composition can discover it as an ISerializerDelegate. Key tags data
    /// written by this serializer as belonging to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfMaskingPolicyBody>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SfMaskingPolicyBody node, SerializerContext ctx)
        {
            ctx.Write(node.Lpar);
            node.NameDataType.Serialize(ctx);
            ctx.Write(node.Rpar);
            ctx.Write(node.Returns);
            ctx.Write(node.ArgTypeToMask);
            ctx.Write(node.Deference);
            ctx.Write(node.ExprOnArgName);
            node.Comment.Serialize(ctx);
        }

        /// <summary>
        /// Reads children in exactly the order WriteChildren writes them, so changing one method
        /// means changing the other. The final 0 picks the non-validating protected constructor.
        /// </summary>
        protected override SfMaskingPolicyBody CreateObject(SerializerContext ctx)
        {
            return new SfMaskingPolicyBody(
                        (SqlPunctuator)ctx.Read(),
                        Sequence<SfNameDataType, SqlComma>.Read(ctx),
                        (SqlPunctuator)ctx.Read(),
                        (SqlKeyword)ctx.Read(),
                        (SqlDataType)ctx.Read(),
                        (SqlOperator)ctx.Read(),
                        (SqlExpr)ctx.Read(),
                        Option<SfCommentClause>.Read(ctx),
                        0);
        }
    }
    private const long uniqueKey = 639276724022745648L;

    /// <summary>
    /// Only four members can be replaced; a null argument keeps the current value. comment is a
    /// nullable Option, so passing an empty Option clears the comment, while passing null keeps it.
    /// For example, Copy(comment: default(Option&lt;SfCommentClause&gt;)) produces a node without a
    /// comment. TrackCopy then links the new node to this one through the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfMaskingPolicyBody Copy(
            Sequence<SfNameDataType, SqlComma>? nameDataType = null,
            SqlDataType? argTypeToMask = null,
            SqlExpr? exprOnArgName = null,
            Option<SfCommentClause>? comment = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var newAst = SfEmit.Instance.CreateMaskingPolicyBody(
                    this.Lpar,
                    nameDataType ?? NameDataType, this.Rpar, this.Returns, argTypeToMask ?? ArgTypeToMask, this.Deference, exprOnArgName ?? ExprOnArgName, comment.HasValue ? comment.Value : this.Comment);
        TrackCopy(newAst, trackerTokenSource);
        return newAst;
    }

    /// <summary>
    /// Runs the replacer over all eight children, including the fixed punctuators and keywords, and
    /// rebuilds the node through SfEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SfEmit.Instance.CreateMaskingPolicyBody(
                ctx.Apply(this.Lpar),
                ctx.Apply(this.NameDataType), ctx.Apply(this.Rpar), ctx.Apply(this.Returns), ctx.Apply(this.ArgTypeToMask), ctx.Apply(this.Deference), ctx.Apply(this.ExprOnArgName), ctx.Apply(this.Comment));
    }

    /// <summary>
    /// Holds state only for the four members that Copy can replace. Lpar, Rpar, Returns and
    /// Deference come from the origin, or from SfEmit when there is none.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfMaskingPolicyBody>
    {
        private Sequence<SfNameDataType, SqlComma> nameDataType;
        private SequenceBuilder<SfNameDataType, SqlComma>? nameDataTypeBuilder;

        private Member<SqlDataType> argTypeToMask;
        private Member<SqlExpr> exprOnArgName;

        private Member<SfCommentClause> comment;

        public Builder(SfMaskingPolicyBody? origin = null)
                    :
                base(origin)
        {
            // The comment member is filled only when the origin has one, so otherwise it stays at
            // its default.
            if (origin is not null)
            {
                this.nameDataType = origin.NameDataType;
                this.argTypeToMask.Value = origin.ArgTypeToMask;
                this.exprOnArgName.Value = origin.ExprOnArgName;
                if (origin.Comment.HasValue)
                {
                    this.comment.Value = origin.Comment.Value;
                }
            }
        }

        public override int TypeId => SfConstants.MaskingPolicyBody;
        /// <summary>
        /// Created on first use from the current sequence; BuildImpl then prefers this builder's
        /// result over nameDataType.
        /// </summary>
        public SequenceBuilder<SfNameDataType, SqlComma> NameDataTypeBuilder => nameDataTypeBuilder ?? (nameDataTypeBuilder = CreateSequenceBuilder(nameDataType));
        public Sequence<SfNameDataType, SqlComma> NameDataType
        {
            get
            {
                return this.nameDataType;
            }
            // Clearing the sequence builder stops stale builder edits from overriding the sequence
            // assigned here when Build runs.
            set
            {
                this.nameDataType = value;
                this.SetModified();
                nameDataTypeBuilder = default!;
            }
        }

        /// <summary>
        /// The required members reject null in their setters, unlike the Comment setter further
        /// down.
        /// </summary>
        public SqlDataType ArgTypeToMask { get { return this.argTypeToMask.Value; } set { this.argTypeToMask.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArgTypeToMask value can't be null."), this); } }
        public TBuilder GetArgTypeToMaskBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref argTypeToMask);
        }
        public void SetArgTypeToMaskBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
        {
            argTypeToMask.SetBuilder(builder, this);
        }
        public MemberProxy<SqlDataType> GetArgTypeToMaskSlot()
        {
            return CreateMemberProxy(this, b => ref b.argTypeToMask);
        }
        public SqlExpr ExprOnArgName { get { return this.exprOnArgName.Value; } set { this.exprOnArgName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ExprOnArgName value can't be null."), this); } }
        public TBuilder GetExprOnArgNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref exprOnArgName);
        }
        public void SetExprOnArgNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            exprOnArgName.SetBuilder(builder, this);
        }
        public MemberProxy<SqlExpr> GetExprOnArgNameSlot()
        {
            return CreateMemberProxy(this, b => ref b.exprOnArgName);
        }
        public SfCommentClause Comment { get { return this.comment.Value; } set { this.comment.SetValue(value, this); } }
        public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfCommentClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref comment);
        }
        public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfCommentClause
        {
            comment.SetBuilder(builder, this);
        }
        public MemberProxy<SfCommentClause> GetCommentSlot()
        {
            return CreateMemberProxy(this, b => ref b.comment);
        }

        /// <summary>
        /// With an origin, Copy keeps the origin's punctuators and keywords and reuses its tracking
        /// token. A pending sub-builder takes priority over a stored value for the sequence and the
        /// comment.
        /// </summary>
        protected override SfMaskingPolicyBody BuildImpl()
        {
            if (this.Origin != null)
            {
                return Origin.Copy(
                    nameDataType: nameDataTypeBuilder?.Build() ?? nameDataType,
                    argTypeToMask: this.argTypeToMask.GetValue(), exprOnArgName: this.exprOnArgName.GetValue(), comment: Option.New(comment.Builder?.Build() ?? comment.Value),
                    trackerTokenSource: CopyTrackerToken);
            }
            // Without an origin, a required member that was never set surfaces here as an
            // ArgumentNullException. It is then rethrown through GetMissingMemberException, and
            // the builder's Comments are passed along to the new node.
            try
            {
                return SfEmit.Instance.MaskingPolicyBody(

                    this.argTypeToMask.GetValue()!, this.exprOnArgName.GetValue()!, this.nameDataTypeBuilder?.Build() ?? this.nameDataType, this.comment.Builder?.Build() ?? this.comment.Value, Comments);
            }
            catch (ArgumentNullException x)
            {
                throw GetMissingMemberException(x);
            }
        }
    }
}
