/*
 * Defines the immutable syntax node for a dotted member access, holding a dot token and a member
 * name as its two child slots, together with its builder, factory and serializer. Validating
 * constructors reject null children before any field is set, while the filler and error
 * constructors skip that check. A builder either clones an existing node through Copy or emits a
 * fresh one through PyEmit, and the serializer writes and reads the children in slot order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;


/// <summary>
/// Gets the syntax node representing access to a member of a container, as in "object.member".
/// </summary>
public class PyMemberAccessExpr : PyTrailerExpr
{
    public readonly PyDot Dot;
    public readonly PyName Member;
    public const string NodeName = "MemberAccessExpr";

    /// <summary>
    /// Validation runs inside the constructor chain, so a null dot or member throws before the base
    /// constructor is reached; MemberValidation returns true whenever it returns, so dot passes
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyMemberAccessExpr(PyDot dot, PyName member)
        : this(MemberValidation(dot, member) ? dot : null, member, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyDot dot, PyName member)
    {
        // Dot is checked before Member, so when both are null the exception names "Dot".
        string paramName = dot == null ? "Dot" : member == null ? "Member" : null;
        if (paramName != null)
            throw new System.ArgumentNullException(paramName, "PyMemberAccessExpr must not contain null members.");
        return true;
    }

    /// <summary>
    /// The int parameter only separates this overload from the validating one; it performs no null
    /// check and is the constructor the serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyMemberAccessExpr(PyDot dot, PyName member, int __filler)
        : base(0)
    {
        Dot = dot;
        Member = member;
    }

    [ExcludeFromCodeCoverage]
    internal PyMemberAccessExpr(PyDot dot, PyName member, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(dot, member) ? dot : null, member)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyMemberAccessExpr(ref LocationInfo locationInfo, PyDot dot, PyName member)
        : base(ref locationInfo, false)
    {
        Dot = dot;
        Member = member;
    }

    [ExcludeFromCodeCoverage]
    protected PyMemberAccessExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyMemberAccessExpr(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: the children stay null and the base receives isError true;
    /// NodeFactory uses it to create error nodes at a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyMemberAccessExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyMemberAccessExpr(PlainAtom node)
        : base(node)
    {
    }

    #region Syntax Node Type IDs
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.MemberAccessExpr;
    #endregion

    /// <summary>
    /// Slot 0 is Dot and slot 1 is Member; any other index throws, and this numbering must stay in
    /// step with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Dot);
        if (index == 1) return slot.Fill(Member);
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// The factory is created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyMemberAccessExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
    static NodeFactory factory;
    const long uniqueKey = 636625024530389239L;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PyMemberAccessExpr, Builder>
    {
        protected override PyMemberAccessExpr CreateErrorNode(ref LocationInfo location) => new PyMemberAccessExpr(ref location);
        protected override PyMemberAccessExpr CreateErrorNode(Sequence<PlainAtom> text) => new PyMemberAccessExpr(text);
        public override Builder CreateBuilder(PyMemberAccessExpr node) => new Builder(node);
    }

    #region Copy Methods

    /// <summary>
    /// Dot is always taken from this node, and a null member means keep the current one, so Copy
    /// cannot clear the member. The result is then passed to TrackCopy with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    /// <summary>Creates a copy of the node, optionally with new members.</summary>
    public PyMemberAccessExpr Copy(PyName member = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = PyEmit.Instance.CreateMemberAccessExpr(
            Dot,
            member ?? Member);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Each child goes through ctx.Apply in slot order, and a new node is emitted from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateMemberAccessExpr(
            ctx.Apply(Dot),
            ctx.Apply(Member));
    #endregion

    // Serializer and its registration
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyMemberAccessExpr>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// Dot is written before Member, the order in which CreateObject reads them back.
        /// </summary>
        protected override void WriteChildren(PyMemberAccessExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Dot);
            ctx.Write(node.Member);
        }
        /// <summary>
        /// Uses the filler constructor, so a node read back is not null-checked.
        /// </summary>
        protected override PyMemberAccessExpr CreateObject(SerializerContext ctx)
        {
            var result = new PyMemberAccessExpr(
                (PyDot)ctx.Read(), (PyName)ctx.Read(), 0);
            return result;
        }
    }

    /// <summary>The builder of PyMemberAccessExpr.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyMemberAccessExpr>
    {
        /// <summary>
        /// Holds the pending member; in clone mode it starts as the origin's member.
        /// </summary>
        private PyName member;

        public Builder(PyMemberAccessExpr origin = null) : base(origin)
        {
            if (origin != null)
            {
                member = origin.Member;
            }
        }

        [ExcludeFromCodeCoverage]
        public override int TypeId => PyConstants.MemberAccessExpr;


        [ExcludeFromCodeCoverage]
        public PyName Member
        {
            get => member;
            // Null is refused only when there is no origin; in clone mode a null member makes
            // BuildImpl keep the origin's member. Every assignment calls SetModified.
            set
            {
                if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Member value can't be null.");
                member = value;
                SetModified();
            }
        }

        /// <summary>
        /// Without an origin the node is emitted from the member and the builder's comments only;
        /// an ArgumentNullException from the emit is rethrown through GetMissingMemberException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyMemberAccessExpr BuildImpl()
        {
            // If we are in clone mode, just pass the sub-builders down to the copy method
            if (Origin != null)
                return Origin.Copy(
                    member,
                    CopyTrackerToken);

            try
            {
                return PyEmit.Instance.MemberAccessExpr(
                    member,
                    Comments);
            }
            catch (System.ArgumentNullException exc)
            {
                throw GetMissingMemberException(exc);
            }
        }
    }
}
