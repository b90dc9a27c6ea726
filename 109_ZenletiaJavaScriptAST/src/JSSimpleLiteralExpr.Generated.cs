/*
 * Wraps one JSSimpleLiteral as an expression node with atomic precedence. The internal
 * constructors pass the literal through MemberValidation, so a null literal throws before any
 * field is set. The protected overloads and the error-node constructors skip that check. The
 * literal is the node's only child, exposed through slot 0, rebuilt through JSEmit.Instance when
 * copied or replaced, and written and read back by the serializer. The nested Builder holds an
 * editable literal and, on build, either copies its origin or asks the emitter for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST;

/// <summary>
/// Represents a simple constant: a number, string, or boolean constant, a regular expression literal, or a template literal.
/// </summary>
public partial class JSSimpleLiteralExpr : JSExpr
{
    /// <summary>
    /// Gets the possibly <c>null</c> singular JSSimpleLiteral.
    /// </summary>
    public readonly JSSimpleLiteral Literal;

    public const string NodeName = "SimpleLiteralExpr";

    private static NodeFactory factory;

    public override Precedence Precedence
    {
        get
        {
            return Precedence.Atomic;
        }
    }

    private const long uniqueKey = 635931956089946492L;

    /// <summary>
    /// The check runs inside the constructor initializer, so a null literal throws
    /// ArgumentNullException before the base constructor runs; the filler overload it chains to
    /// does not check again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSSimpleLiteralExpr(JSSimpleLiteral literal)
        : this(MemberValidation(literal) ? literal : null, 0) { }

    /// <summary>
    /// Returns true only so the call can sit inside the conditional of a constructor initializer;
    /// for a null literal it throws instead, naming "Literal" as the parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(JSSimpleLiteral literal)
    {
        string nullMemberName = literal == null ? "Literal" : null;
        if (nullMemberName != null)
            throw new System.ArgumentNullException(nullMemberName, "JSSimpleLiteralExpr must not contain null members.");
        return true;
    }

    /// <summary>
    /// The int parameter only keeps this overload apart from the validating one and is ignored; the
    /// literal is stored unchecked, which is the path deserialization takes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JSSimpleLiteralExpr(JSSimpleLiteral literal, int __filler)
        : base(0)
    {
        this.Literal = literal;
    }

    /// <summary>
    /// Same null check as the plain constructor, but it chains to the location-aware overload,
    /// which passes isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSSimpleLiteralExpr(JSSimpleLiteral literal, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(literal) ? literal : null) { }

    [ExcludeFromCodeCoverage]
    protected JSSimpleLiteralExpr(ref LocationInfo locationInfo, JSSimpleLiteral literal)
        : base(ref locationInfo, false)
    {
        this.Literal = literal;
    }

    /// <summary>
    /// Lets derived nodes choose the error flag at a location without setting Literal, which then
    /// stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JSSimpleLiteralExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal JSSimpleLiteralExpr(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Always marks the node as an error, and Literal stays null; NodeFactory uses this for error
    /// nodes created at a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal JSSimpleLiteralExpr(ref LocationInfo locationInfo)
     : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected JSSimpleLiteralExpr(PlainAtom node)
        : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => JSConstants.SimpleLiteralExpr;

    /// <summary>
    /// Only index 0 is valid, matching SlotCount of 1; any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
            return slot.Fill(Literal);
        else
            throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Gets the factory that can create this node or an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<JSSimpleLiteralExpr, Builder> Factory
        => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Creates a copy of this node optionally replacing the child tree with
    /// new ones.
    /// </summary>
    /// <returns>The node copy.</returns>
    [ExcludeFromCodeCoverage]
    public JSSimpleLiteralExpr Copy(
        JSSimpleLiteral literal = null,
         ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means "keep the current child", so Copy can never clear Literal; for
        // example, Copy() with no arguments yields a new node that shares the same literal
        // instance.
        var result = JSEmit.Instance.CreateSimpleLiteralExpr(literal == null ? Literal : literal);
        // Links the new node to this one through the optional token source, which may be null.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// The replacement node is built from whatever the replacer context returns for the current
    /// literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateSimpleLiteralExpr(ctx.Apply(Literal));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<JSSimpleLiteralExpr, Builder>
    {
        protected override JSSimpleLiteralExpr CreateErrorNode(ref LocationInfo location) => new JSSimpleLiteralExpr(ref location);
        protected override JSSimpleLiteralExpr CreateErrorNode(Sequence<PlainAtom> text) => new JSSimpleLiteralExpr(text);

        public override Builder CreateBuilder(JSSimpleLiteralExpr node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JSSimpleLiteralExpr>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(JSSimpleLiteralExpr node, SerializerContext ctx)
        {
            ctx.Write<JSSimpleLiteral>(node.Literal);
        }

        protected override JSSimpleLiteralExpr CreateObject(SerializerContext ctx)
        {
            // Goes through the unchecked filler constructor, so whatever child the context reads,
            // null included, is stored as is.
            var result = new JSSimpleLiteralExpr((JSSimpleLiteral)ctx.Read(), 0);
            return result;
        }
    }
}

/// <summary>
/// Represents a simple constant: a number, string, or boolean constant, a regular expression literal, or a template literal.
/// </summary>
public partial class JSSimpleLiteralExpr
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<JSSimpleLiteralExpr>
    {
        private JSSimpleLiteral literal;

        /// <summary>
        /// With an origin, the builder starts from the origin's literal; without one, literal
        /// starts null and must be set before Build.
        /// </summary>
        public Builder(JSSimpleLiteralExpr origin = null) : base(origin)
        {
            if (origin != null)
            {
                literal = origin.Literal;
            }
        }

        public override int TypeId => JSConstants.SimpleLiteralExpr;

        /// <summary>
        /// Gets or sets the Literal private field.
        /// </summary>
        public JSSimpleLiteral Literal
        {
            get { return literal; }
            set
            {
                // Null is refused only when there is no origin, because building from an origin
                // passes null to Copy, which keeps the origin's literal.
                if (Origin == null && value == null)
                    throw new ArgumentNullException("value", "Literal value can't be null.");
                literal = value;
                // Flags the builder as changed once the new value is stored.
                SetModified();
            }
        }

        protected override JSSimpleLiteralExpr BuildImpl()
        {
            // When there is an origin, building copies it with the builder's copy tracker token,
            // so the result stays linked to the node it came from.
            if (Origin != null)
                return Origin.Copy(
                    literal,
                    CopyTrackerToken);
            else
            {
                try
                {
                    return JSEmit.Instance.SimpleLiteralExpr(literal);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter, such as from a literal that was
                    // never set, is turned into the base builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
