/*
 * Represents access to a single identifier as an expression node of atomic precedence, with the
 * JSIdent as its only child. The internal constructors refuse a null name through
 * MemberValidation, while the filler, location and error-node constructors store or leave the
 * field without checking. Copying and replacing go through JSEmit.Instance, serialization writes
 * and reads the one child, and the nested Builder either copies an existing node or creates a
 * fresh one from its name field.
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
/// Represents simple name access.
/// </summary>
public partial class JSSingleAccess : JSExpr, IJSAccess
{
    /// <summary>
    /// Gets the Identifier.
    /// </summary>
    public readonly JSIdent Name;

    public const string NodeName = "SingleAccess";

    private static NodeFactory factory;

    public override Precedence Precedence
    {
        get
        {
            return Precedence.Atomic;
        }
    }

    private const long uniqueKey = 635931956090258994L;

    /// <summary>
    /// The null check happens in the initializer, before the field is assigned, so no node with a
    /// null Name is created on this path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSSingleAccess(JSIdent name)
        : this(MemberValidation(name) ? name : null, 0) { }

    /// <summary>
    /// Yields true for use in a conditional expression, or throws ArgumentNullException naming
    /// "Name" when the identifier is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(JSIdent name)
    {
        string nullMemberName = name == null ? "Name" : null;
        if (nullMemberName != null)
            throw new System.ArgumentNullException(nullMemberName, "JSSingleAccess must not contain null members.");
        return true;
    }

    /// <summary>
    /// The ignored int only separates this overload from the validating constructor; the name is
    /// stored without a null check, as deserialization requires.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JSSingleAccess(JSIdent name, int __filler)
        : base(0)
    {
        this.Name = name;
    }

    /// <summary>
    /// Validates like the plain constructor, then chains to the location overload with isError
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSSingleAccess(JSIdent name, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(name) ? name : null) { }

    [ExcludeFromCodeCoverage]
    protected JSSingleAccess(ref LocationInfo locationInfo, JSIdent name)
        : base(ref locationInfo, false)
    {
        this.Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected JSSingleAccess(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal JSSingleAccess(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Always produces an error node with Name left null, for use by NodeFactory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal JSSingleAccess(ref LocationInfo locationInfo)
     : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected JSSingleAccess(PlainAtom node)
        : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => JSConstants.SingleAccess;

    /// <summary>
    /// Slot 0 is the identifier; every other index throws, in line with SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
            return slot.Fill(Name);
        else
            throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Gets the factory that can create this node or an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<JSSingleAccess, Builder> Factory
        => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Creates a copy of this node optionally replacing the child tree with
    /// new ones.
    /// </summary>
    /// <returns>The node copy.</returns>
    [ExcludeFromCodeCoverage]
    public JSSingleAccess Copy(
        JSIdent name = null,
         ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Passing null keeps the existing identifier, so the copy can change Name but never clear
        // it.
        var result = JSEmit.Instance.CreateSingleAccess(name == null ? Name : name);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Builds a new node around whatever the replacer context returns for the current name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateSingleAccess(ctx.Apply(Name));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<JSSingleAccess, Builder>
    {
        protected override JSSingleAccess CreateErrorNode(ref LocationInfo location) => new JSSingleAccess(ref location);
        protected override JSSingleAccess CreateErrorNode(Sequence<PlainAtom> text) => new JSSingleAccess(text);

        public override Builder CreateBuilder(JSSingleAccess node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JSSingleAccess>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(JSSingleAccess node, SerializerContext ctx)
        {
            ctx.Write<JSIdent>(node.Name);
        }

        protected override JSSingleAccess CreateObject(SerializerContext ctx)
        {
            // Reads the child and stores it through the unchecked constructor, skipping the null
            // check.
            var result = new JSSingleAccess((JSIdent)ctx.Read(), 0);
            return result;
        }
    }
}

/// <summary>
/// Represents simple name access.
/// </summary>
public partial class JSSingleAccess
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<JSSingleAccess>
    {
        private JSIdent name;

        /// <summary>
        /// A builder made from a node starts with that node's name; a fresh builder starts with
        /// null.
        /// </summary>
        public Builder(JSSingleAccess origin = null) : base(origin)
        {
            if (origin != null)
            {
                name = origin.Name;
            }
        }

        public override int TypeId => JSConstants.SingleAccess;

        /// <summary>
        /// Gets or sets the Name private field.
        /// </summary>
        public JSIdent Name
        {
            get { return name; }
            set
            {
                // A null name is rejected only for a fresh builder; with an origin, null later
                // tells Copy to keep the origin's identifier.
                if (Origin == null && value == null)
                    throw new ArgumentNullException("value", "Name value can't be null.");
                name = value;
                SetModified();
            }
        }

        protected override JSSingleAccess BuildImpl()
        {
            // An origin is copied with this builder's tracker token rather than built anew.
            if (Origin != null)
                return Origin.Copy(
                    name,
                    CopyTrackerToken);
            else
            {
                try
                {
                    return JSEmit.Instance.SingleAccess(name);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is rethrown as the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
