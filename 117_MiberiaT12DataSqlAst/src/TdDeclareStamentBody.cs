/*
 * Defines the syntax tree node for a DECLARE statement body: a local condition declaration
 * followed by a semicolon punctuator. The public construction paths check that neither child is
 * null. The serializer and the error constructors skip that check. A builder can rebuild the node
 * from an existing origin by copying it, or create a fresh one through the shared emitter. Slots,
 * serialization, copying and replacement all visit the two children in the same fixed order: Body,
 * then Semicolon.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public class TdDeclareStamentBody : SqlDeclareStatementBody
{
    public readonly TdLocalConditionDeclaration Body;
    public readonly SqlPunctuator Semicolon;

    public const string NodeName = "DeclareStamentBody";
    static readonly Nil InitToken;
    static NodeFactory factory;
    const long uniqueKey = 639276723623745658L;

    /// <summary>
    /// Returns a new one-element list on every call, holding Body cast to the declaration item
    /// interface; on an error node Body is null, so the list holds a single null entry.
    /// </summary>
    public override IEnumerable<ISqlDeclarationItem> GetDeclarationItems()
    {
        return new System.Collections.Generic.List<ISqlDeclarationItem>() { (ISqlDeclarationItem)this.Body };
    }

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes body
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal TdDeclareStamentBody(TdLocalConditionDeclaration body, SqlPunctuator semicolon) : this(MemberValidation(body, semicolon) ? body : null, semicolon, default)
    {
    }

    /// <summary>
    /// Checks Body before Semicolon, so when both are null the exception names only "Body".
    /// </summary>
    [ExcludeFromCodeCoverage()]
    static bool MemberValidation(TdLocalConditionDeclaration body, SqlPunctuator semicolon)
    {
        var anyIsNull = body == null ? "Body" : semicolon == null ? "Semicolon" : null;
        if (anyIsNull != null) { throw new ArgumentNullException(anyIsNull, "TdDeclareStamentBody must not contain null members."); }
        return true;
    }

    /// <summary>
    /// The unused int parameter only tells this overload apart from the validating one; it assigns
    /// members without null checks, which lets the serializer rebuild nodes directly.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdDeclareStamentBody(TdLocalConditionDeclaration body, SqlPunctuator semicolon, int __filler) : base(default(int))
    {
        // Reads the static InitToken, which the static constructor copies from TdLanguageServices.
        _ = InitToken;
        this.Body = body;
        this.Semicolon = semicolon;
    }

    [ExcludeFromCodeCoverage()]
    internal TdDeclareStamentBody(TdLocalConditionDeclaration body, SqlPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(body, semicolon) ? body : null, semicolon)
    {
    }

    /// <summary>
    /// Passes false as the error flag, marking the node as well-formed at the given location.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdDeclareStamentBody(ref LocationInfo locationInfo, TdLocalConditionDeclaration body, SqlPunctuator semicolon) : base(ref locationInfo, false) // if not error
    {
        _ = InitToken;
        this.Body = body;
        this.Semicolon = semicolon;
    }

    /// <summary>
    /// Leaves Body and Semicolon null; the caller decides whether the node counts as an error.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdDeclareStamentBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage()]
    protected internal TdDeclareStamentBody(Sequence<PlainAtom> text) : base(text) // error node
    {
        _ = InitToken;
    }

    /// <summary>
    /// Passes true to the base, so this node is an error node with both children null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal TdDeclareStamentBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) // error node
    {
        _ = InitToken;
    }


    [ExcludeFromCodeCoverage()]
    protected TdDeclareStamentBody(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return TdConstants.DeclareStamentBody; } }

    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Body);
            case 1: return slot.Fill(this.Semicolon);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage()]
    new public static Factory<TdDeclareStamentBody, Builder> Factory
    {
        // Created on first access and cached in the static field after that.
        get { return factory ?? (factory = new NodeFactory()); }
    }
    [ExcludeFromCodeCoverage()]
    public TdDeclareStamentBody Copy(TdLocalConditionDeclaration body = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = TdEmit.Instance.CreateDeclareStamentBody(body ?? this.Body, this.Semicolon);
        // Records that the new node is a copy of this one, using the optional token source.
        base.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateDeclareStamentBody(ctx.Apply(this.Body), ctx.Apply(this.Semicolon));
    }

    [ExcludeFromCodeCoverage()]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

    static TdDeclareStamentBody()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<TdDeclareStamentBody, Builder>
    {
        protected override TdDeclareStamentBody CreateErrorNode(ref LocationInfo location)
        {
            return new TdDeclareStamentBody(ref location);
        }

        protected override TdDeclareStamentBody CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdDeclareStamentBody(text);
        }

        public override Builder CreateBuilder(TdDeclareStamentBody node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage()]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : TdDeclareStamentBody.CompoundSerializer<TdDeclareStamentBody>
    {
        /// <summary>
        /// Identifies this node type in the serialized stream.
        /// </summary>
        public override long Key { get { return TdDeclareStamentBody.uniqueKey; } }

        protected override void WriteChildren(TdDeclareStamentBody node, SerializerContext ctx)
        {
            // This write order must match the reads in CreateObject.
            ctx.Write(node.Body);
            ctx.Write(node.Semicolon);
        }

        protected override TdDeclareStamentBody CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the first Read yields Body and the second
            // yields Semicolon; the filler overload skips the null check.
            return new TdDeclareStamentBody((TdLocalConditionDeclaration)ctx.Read(), (SqlPunctuator)ctx.Read(), default);
        }
    }

    /// <summary>
    /// Tracks only Body; Semicolon cannot be set through the builder.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    new public class Builder : CompoundBuilder<TdDeclareStamentBody>
    {
        BaseBuilder.Member<TdLocalConditionDeclaration> body;

        public Builder(TdDeclareStamentBody origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.body.Value = origin.Body;
            }
        }

        public override int TypeId { get { return TdConstants.DeclareStamentBody; } }

        public TdLocalConditionDeclaration Body { get { return this.body.Value; } set { this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); } }

        public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : TdLocalConditionDeclaration
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref this.body);
        }

        public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdLocalConditionDeclaration
        {
            this.body.SetBuilder(builder, this);
        }
        public MemberProxy<TdLocalConditionDeclaration> GetBodySlot()
        {
            // Exposes the body member by reference, so the proxy can read and update it in place.
            return CreateMemberProxy(this, (Builder builder) => ref builder.body);
        }

        protected override TdDeclareStamentBody BuildImpl()
        {
            // When built from an origin, it copies the origin and keeps the origin's Semicolon.
            if (this.Origin != null)
            {
                return this.Origin.Copy(this.body.GetValue(), this.CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.DeclareStamentBody(this.body.GetValue(), Comments);
            }
            catch (ArgumentNullException e)
            {
                // Converts a null-argument failure from the emitter into the builder's
                // missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
