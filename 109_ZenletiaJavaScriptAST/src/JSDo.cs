/*
 * Models a JavaScript do-while statement as an AST node whose readonly fields hold its keywords,
 * body, parenthesised condition and optional semicolon. Nodes come from the validating internal
 * constructors, the Builder, Copy or Replace; Copy and Replace go through JSEmit, and error nodes
 * come from the location or text constructors through the Factory. GetSlot and SlotCount expose
 * the seven children in source order for generic traversal, and the nested Serializer writes and
 * reads them in that same order. The node also exposes its body and condition through IJSLoop, so
 * loop-generic code can read and rebuild it.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST;

/// <summary>
/// Represents a do-while loop statement in JavaScript.
/// This AST node models the do step and it's grammar is as follows:
///   do Body while lpar expr rpar Semicolon?
/// Where lpar and rpar represent the left and right parenthesis which surround <see cref="Expr"/>.
/// </summary>
public class JSDo : JSStat, IJSLoop
{
    /// <summary>
    /// Name of the ast node, must be unique.
    /// </summary>
    public const string NodeName = "Do";

    /// <summary>
    /// Represents the 'Do' keyword.
    /// </summary>
    public readonly JSKeyword Do;

    /// <summary>
    /// Represents the body of the loop.
    /// </summary>
    public readonly JSStat Body;

    /// <summary>
    /// Represents the 'While' keyword.
    /// </summary>
    public readonly JSKeyword While;

    /// <summary>
    /// Represents the left parenthesis, aka '(' punctuator.
    /// </summary>
    public readonly JSPunctuator Lpar;

    /// <summary>
    /// Represents the condition expression of the loop.
    /// </summary>
    public readonly JSExpr Expr;

    /// <summary>
    /// Represents the right parenthesis, aka ')' punctuator.
    /// </summary>
    public readonly JSPunctuator Rpar;

    /// <summary>
    /// Represents the semicolon.
    /// </summary>
    public readonly Option<JSPunctuator> Semicolon;

    // IJSLoop interface members
    JSExpr IJSLoop.Expr { get => Expr; }
    JSStat IJSLoop.Body { get => Body; }
    /// <summary>
    /// Forwards to Copy with named arguments, so the different parameter order of the two
    /// signatures cannot swap body and condition; keywords, parentheses and semicolon are kept from
    /// this node.
    /// </summary>
    IJSLoop IJSLoop.Copy(JSExpr expr, JSStat body) => Copy(body: body, expr: expr);

    /// <summary>
    /// The __filler: 0 argument selects the protected storing overload rather than this one, since
    /// both take the same seven members; MemberValidation runs first and throws on any null
    /// required member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSDo(
        JSKeyword @do, 
        JSStat body, 
        JSKeyword @while, 
        JSPunctuator lpar, 
        JSExpr expr, 
        JSPunctuator rpar, 
        Option<JSPunctuator> semicolon
    ) : this(@do: MemberValidation(@do, body, @while, lpar, expr, rpar) ? @do : default!, // This trick allows the insertion of
                           body : body,                                                    // arguments validation code. The 
                           @while : @while,                                                // validation code throw an exception
                           lpar : lpar,                                                    // preventing this constructor from
                           expr : expr,                                                    // executing with null value on
                           rpar : rpar,                                                    // any argument. The dummy expression 'default!' is not
                           semicolon : semicolon,                                          // executed because always throws before...
                           __filler: 0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        JSKeyword @do, 
        JSStat body, 
        JSKeyword @while, 
        JSPunctuator lpar, 
        JSExpr expr, 
        JSPunctuator rpar
    )
    {
        // Checks the members in declaration order and reports only the first null one; a null @do
        // is reported under NodeName. The semicolon is not checked.
        string? wrongArg =
            @do == null ? NodeName :
            body == null ? "Body" :
            @while == null ? "While" :
            lpar == null ? "Lpar" :
            expr == null ? "Expr" :
            rpar == null ? "Rpar" :
            default;

        if (wrongArg != null)
            throw new ArgumentNullException(wrongArg, $"{nameof(JSDo)} must not contain null members.");

        return true; // return true because the value is expected by the constructor
    }

    /// <summary>
    /// Stores the members exactly as given, with no null check; __filler is unused and only gives
    /// this overload a signature distinct from the internal validating one. The serializer's
    /// CreateObject reaches this overload by passing 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JSDo(
        JSKeyword @do, 
        JSStat body, 
        JSKeyword @while, 
        JSPunctuator lpar, 
        JSExpr expr, 
        JSPunctuator rpar, 
        Option<JSPunctuator> semicolon, 
        int __filler
    ) : base(0)
    {
        Do = @do;
        Body = body;
        While = @while;
        Lpar = lpar;
        Expr = expr;
        Rpar = rpar;
        Semicolon = semicolon;
    }

    /// <summary>
    /// Uses the same validation step as the first internal constructor, then hands the location by
    /// ref to the location-aware protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSDo(
        JSKeyword @do, 
        JSStat body, 
        JSKeyword @while, 
        JSPunctuator lpar, 
        JSExpr expr, 
        JSPunctuator rpar, 
        Option<JSPunctuator> semicolon,
        ref LocationInfo locationInfo
    ) : this(ref locationInfo, 
                   @do: MemberValidation(@do, body, @while, lpar, expr, rpar) ? @do : default!, 
                   body : body,
                   @while : @while,
                   lpar : lpar,
                   expr : expr,
                   rpar : rpar,
                   semicolon : semicolon)
    { }

    /// <summary>
    /// Builds a non-error node at a known location by passing false as the error flag; like the
    /// filler overload, it assigns members unchecked and relies on the internal overloads for
    /// validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JSDo(
        ref LocationInfo locationInfo, 
        JSKeyword @do, 
        JSStat body, 
        JSKeyword @while, 
        JSPunctuator lpar, 
        JSExpr expr, 
        JSPunctuator rpar, 
        Option<JSPunctuator> semicolon
    ) : base(ref locationInfo, false)
    {
        Do = @do;
        Body = body;
        While = @while;
        Lpar = lpar;
        Expr = expr;
        Rpar = rpar;
        Semicolon = semicolon;
    }

    /// <summary>
    /// The error-node constructors here and below assign no member fields, so code reading Do,
    /// Body, Expr or the punctuators of an error node must expect nulls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JSDo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal JSDo(Sequence<PlainAtom> text) : base(text)
    { }

    [ExcludeFromCodeCoverage]
    protected internal JSDo(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    { }

    [ExcludeFromCodeCoverage]
    protected JSDo(PlainAtom node) : base(node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => JSConstants.Do;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Maps indices 0 to 6 to do, body, while, '(', condition, ')' and semicolon, in source
        // order; any other index throws ArgumentException. Adding a child means updating this
        // switch, SlotCount and the serializer together.
        switch (index) {
            case 0: return slot.Fill(Do);
            case 1: return slot.Fill(Body);
            case 2: return slot.Fill(While);
            case 3: return slot.Fill(Lpar);
            case 4: return slot.Fill(Expr);
            case 5: return slot.Fill(Rpar);
            // The Option fills the slot itself, so an absent semicolon is handled there rather
            // than in this switch.
            case 6: return Semicolon.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of indices GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<JSDo, JSDo.Builder>
    {
        protected override JSDo CreateErrorNode(ref LocationInfo location) => new JSDo(ref location);

        protected override JSDo CreateErrorNode(Sequence<PlainAtom> text) => new JSDo(text);

        public override JSDo.Builder CreateBuilder(JSDo node) => new JSDo.Builder (node);
    }

    private static NodeFactory? factory;

    /// <summary>
    /// Created on first access and reused afterwards; it makes error nodes through the error
    /// constructors and wraps an existing node in a Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<JSDo, JSDo.Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Exported as an ISerializerDelegate so it can be found through composition; Key returns
    /// uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JSDo>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// Children are written in slot order, and CreateObject must read them back in exactly this
        /// order because each read is a positional cast.
        /// </summary>
        protected override void WriteChildren(JSDo node, SerializerContext ctx) {
            ctx.Write<JSKeyword>(node.Do);
            ctx.Write<JSStat>(node.Body);
            ctx.Write<JSKeyword>(node.While);
            ctx.Write<JSPunctuator>(node.Lpar);
            ctx.Write<JSExpr>(node.Expr);
            ctx.Write<JSPunctuator>(node.Rpar);
            node.Semicolon.Serialize(ctx);
        }
        protected override JSDo CreateObject(SerializerContext ctx) {
            // The trailing 0 selects the filler overload, so deserialized nodes skip the null
            // checks.
            JSDo result= new JSDo(
                (JSKeyword)ctx.Read(),
                (JSStat)ctx.Read(),
                (JSKeyword)ctx.Read(),
                (JSPunctuator)ctx.Read(),
                (JSExpr)ctx.Read(),
                (JSPunctuator)ctx.Read(),
                Option<JSPunctuator>.Read(ctx),
                0
            );
            return result;
        }
    }

    /// <summary>
    /// Opaque key returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 635931956084790258L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<JSDo>
    {
        /// <summary>
        /// Only the body, condition and semicolon are editable; keywords and parentheses come from
        /// the origin in BuildImpl, or from JSEmit when there is no origin.
        /// </summary>
        private Member<JSStat> body;
        private Member<JSExpr> expr;
        /// <summary>
        /// Tri-state matching Copy's semicolon parameter: null keeps the origin's semicolon, true
        /// asks for one, false removes it.
        /// </summary>
        private bool? semicolon;

        public Builder(JSDo? origin = default) : base(origin)
        {
            // Starts from the origin's body and condition; semicolon is set only when the origin
            // has one, otherwise it stays null.
            if (origin != null) {
                body.Value = origin.Body;
                expr.Value = origin.Expr;
                if (origin.Semicolon.HasValue)
                    semicolon = origin.Semicolon.HasValue;
            }
        }
        public override int TypeId => JSConstants.Do;

        public JSStat Body
        {
            get => body.Value;
            // A null body throws at assignment instead of at build time.
            [MemberNotNull(nameof(body))]
            set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
        }
        /// <summary>
        /// Works on the same body member that the Body property and GetBodySlot use.
        /// </summary>
        public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : JSStat
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => GetBuilder<JSStat, TNode, TBuilder>(factory, ref body);
        public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : JSStat
        => body.SetBuilder((IAstBuilder<JSStat>)builder, this);
        /// <summary>
        /// The static lambda returns the body field by reference, so writes through the proxy land
        /// in this builder's field.
        /// </summary>
        public MemberProxy<JSStat> GetBodySlot()
        => CreateMemberProxy(this, static builder => ref builder.body);

        public JSExpr Expr
        {
            get => expr.Value;
            // A null condition throws at assignment instead of at build time.
            [MemberNotNull(nameof(expr))]
            set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
        }
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : JSExpr
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr);
        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : JSExpr
        => expr.SetBuilder((IAstBuilder<JSExpr>)builder, this);
        /// <summary>
        /// The proxy writes straight into this builder's expr field through the ref-returning
        /// lambda.
        /// </summary>
        public MemberProxy<JSExpr> GetExprSlot()
        => CreateMemberProxy(this, static builder => ref builder.expr);

        public bool? Semicolon
        {
            get => semicolon;
            // Marks the builder modified on every assignment, even when the value does not change.
            set {
                semicolon = value;
                SetModified();
            }
        }

        protected override JSDo BuildImpl()
        {
            // With an origin, builds through Copy so the origin's keywords and parentheses are
            // reused; a null semicolon keeps the origin's Option, and the tracker token is passed
            // on for TrackCopy.
            if (Origin != null)
                return Origin.Copy(body: body.GetValue(),
                                   expr: expr.GetValue(),
                                   semicolon: this.semicolon,
                                   trackerTokenSource: CopyTrackerToken);
            // Without an origin every required member must be set; an ArgumentNullException raised
            // while emitting, such as for a Body that was never assigned, is rethrown through
            // GetMissingMemberException.
            try {
                return JSEmit.Instance.Do(body: body.GetValue(),
                                  expr: expr.GetValue(),
                                  semicolon: this.semicolon,
                                  comments: Comments);
            } catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }

    [ExcludeFromCodeCoverage]
    public JSDo Copy(JSStat? body = default, JSExpr? expr = default, bool? semicolon = default, ICopyTrackerTokenSource? trackerTokenSource = null) {
        // Null arguments keep this node's values. For semicolon, null keeps the current Option,
        // true installs a fresh Punctuator.Semicolon and false yields an empty Option; for
        // example, Copy(semicolon: false) on "do x(); while (y);" gives the same loop without the
        // trailing semicolon.
        var res = JSEmit.Instance.CreateDo(
                @do: this.Do,
                body: body ?? this.Body,
                @while: this.While,
                lpar: this.Lpar,
                expr: expr ?? this.Expr,
                rpar: this.Rpar,
                semicolon: semicolon == null ? this.Semicolon : semicolon == true ? (Option<JSPunctuator>)(JSPunctuator)Punctuator.Semicolon : (Option<JSPunctuator>)Option.Empty
            );

        // Records the copy through the optional tracker token before the new node is returned.
        TrackCopy(res, trackerTokenSource);
        return res;
    }

    /// <summary>
    /// Rebuilds through CreateDo after passing every child, including the optional semicolon,
    /// through the replacer context, so a replacement anywhere among the children is reflected in
    /// the returned node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => JSEmit.Instance.CreateDo(ctx.Apply<JSKeyword>(this.Do),
                             ctx.Apply<JSStat>(this.Body),
                             ctx.Apply<JSKeyword>(this.While),
                             ctx.Apply<JSPunctuator>(this.Lpar),
                             ctx.Apply<JSExpr>(this.Expr),
                             ctx.Apply<JSPunctuator>(this.Rpar),
                             ctx.Apply<JSPunctuator>(this.Semicolon));
}
