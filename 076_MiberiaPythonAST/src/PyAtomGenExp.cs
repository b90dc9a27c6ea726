/*
 * Defines an atom node that wraps exactly one PyGenExp child, along with its factory, serializer
 * and builder. The validating constructors reject a null child with ArgumentNullException. The
 * filler and location-based constructors store whatever child they are given, and the error
 * constructors store none. Slot access exposes the child at index 0, and Copy and Replace produce
 * new nodes through PyEmit.Instance. The Builder keeps the child in a Member<PyGenExp> that holds
 * either a value or a nested builder, and BuildImpl turns a missing child into the builder base's
 * missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST;

public class PyAtomGenExp : PyAtomElem
{
    /// <summary>
    /// The single child, set only by constructors; error nodes created from a location or from text
    /// leave it null.
    /// </summary>
    public readonly PyGenExp GenExp;

    // Node name
    public const string NodeName = "AtomGenExp";

    // Factory
    private static NodeFactory factory;

    // Unique key for serialization. A different long number should be provided for each
    // node class being serializable
    const long uniqueKey = 637824184187592183L;

    // Constructor requiring full semantic integrity
    [ExcludeFromCodeCoverage]
    internal PyAtomGenExp(
          PyGenExp genExp
    ) : this(
          MemberValidation(genExp)           ? genExp           : null , 0) { }

    // Member validation method
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
          PyGenExp genExp)
    {
        // The exception's parameter name is the member name, for example "GenExp" when the child
        // is null.
        var __problem = genExp == null ? "GenExp" : null;
        if (__problem != null)
            throw new ArgumentNullException(__problem, "PyAtomGenExp must not contain null members.");
        // Returning true lets the internal constructors write MemberValidation(x) ? x : null
        // inside their this(...) initializer, so the check runs before the chained constructor.
        // The null branch is never reached because a failure throws instead.
        return true;
    }

    // Constructor not requiring complete integrity
    [ExcludeFromCodeCoverage]
    protected PyAtomGenExp(
          PyGenExp genExp, int __filler) : base(0)
    {
        // No null check here, because this path serves both the validating constructor (after
        // MemberValidation) and Serializer.CreateObject, which does not validate.
        this.GenExp = genExp;
    }

    // Constructor not requiring complete integrity. Allow to create a intialized error instance
    [ExcludeFromCodeCoverage]
    internal PyAtomGenExp(
          PyGenExp genExp
        , ref LocationInfo locationInfo
    ) : this (ref locationInfo, MemberValidation(genExp)           ? genExp           : null ) {  }

    // Private unnatural constructor that avoids overload conflict
    [ExcludeFromCodeCoverage]
    protected PyAtomGenExp(
          ref LocationInfo locationInfo
        , PyGenExp genExp
    ) : base(ref locationInfo, false)
    {
        // Reached from the location-aware internal constructor after validation; base(ref
        // locationInfo, false) marks the node as not an error.
        this.GenExp = genExp;
    }

    // Private error constructor that avoids overload conflict
    [ExcludeFromCodeCoverage]
    protected PyAtomGenExp(
          ref LocationInfo locationInfo
        , bool isError
    ) : base(ref locationInfo, isError)
    {
    }

    // Copy constructor privacy ensures that node construction always uses builders or
    // caller provided factories for emiting DAST replacements
    [ExcludeFromCodeCoverage]
    protected internal PyAtomGenExp(Sequence<PlainAtom> text) : base(text) { }

    // Error node constructor privacy ensures that node construction always uses builders or
    // caller provided factories for emiting DAST replacements
    [ExcludeFromCodeCoverage]
    protected internal PyAtomGenExp(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    // Callback for error replacement creation
    [ExcludeFromCodeCoverage]
    protected PyAtomGenExp(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.AtomGenExp; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        // Index 0 is the only slot, matching SlotCount, and slot.Fill's return value is passed
        // back unchanged.
        case 0: return slot.Fill(GenExp);
        // Any index other than 0, negative ones included, throws.
        default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PyAtomGenExp, Builder> Factory
    {
        // The first access creates the NodeFactory, and later accesses return that same instance.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public PyAtomGenExp Copy(
          PyNamedExpr namedExpr = null
        , PyForIfClauses forIfClauses = null
        , ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        // The child is copied through PyGenExp.Copy, which receives namedExpr, forIfClauses and
        // the tracker source. These arguments therefore shape the inner generator expression
        // rather than replacing it, and the new atom is then made by
        // PyEmit.Instance.CreateAtomGenExp.
        var result = PyEmit.Instance.CreateAtomGenExp(GenExp.Copy(namedExpr, forIfClauses, trackerTokenSource));
        // The copy is registered with the tracker source only after the new node exists.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PyAtomGenExp, Builder>
    {
        /// <summary>
        /// Error nodes carry only a location or source text and leave GenExp null.
        /// </summary>
        protected override PyAtomGenExp CreateErrorNode(ref LocationInfo location)
        {
            return new PyAtomGenExp(ref location);
        }

        protected override PyAtomGenExp CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyAtomGenExp(text);
        }

        public override Builder CreateBuilder(PyAtomGenExp node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The MEF Export attribute publishes this serializer as an ISerializerDelegate so composition
    /// can discover it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyAtomGenExp>
    {
        public override long Key { get { return uniqueKey; } }


        protected override void WriteChildren(PyAtomGenExp node, SerializerContext ctx)
        {
            // Only the child is written, so CreateObject must read back exactly one value.
            ctx.Write<PyGenExp>(node.GenExp);
        }

        protected override PyAtomGenExp CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, which skips MemberValidation, so the cast child is
            // stored exactly as read.
            var result = new PyAtomGenExp((PyGenExp)ctx.Read(), 0);
            return result;
        }
    }

    /// <summary>
    /// Applies the replacer context to the child first, then wraps whatever it returns in a fresh
    /// atom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateAtomGenExp(ctx.Apply(this.GenExp));

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyAtomGenExp>
    {
        /// <summary>
        /// Holds either a direct PyGenExp value or a nested builder for it.
        /// </summary>
        private Member<PyGenExp> genExp;

        public Builder(PyAtomGenExp origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Writes Value directly instead of going through SetValue with this builder,
                // unlike the GenExp setter.
                this.genExp.Value = origin.GenExp;
            }
        }

        public override int TypeId { get { return PyConstants.AtomGenExp; } }

        public PyGenExp GenExp
        {
            get { return this.genExp.Value; }
            // A null value throws ArgumentNullException before SetValue runs; otherwise SetValue
            // receives this builder as owner.
            set { this.genExp.SetValue(value ?? throw new ArgumentNullException("value", "GenExp value can't be null."), this); }
        }

        /// <summary>
        /// genExp is passed by ref so GetBuilder acts on the field itself rather than on a copy.
        /// </summary>
        public TBuilder GetGenExpBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyGenExp
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref genExp);

        /// <summary>
        /// Shortcut that uses PyGenExp.Factory as the builder factory.
        /// </summary>
        public PyGenExp.Builder GetGenExpBuilder()

            => GetGenExpBuilder(PyGenExp.Factory);

        public void SetGenExpBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyGenExp
            => this.genExp.SetBuilder(builder, this);

        /// <summary>
        /// The ref-returning lambda gives the proxy direct access to the genExp field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<PyGenExp> GetGenExpSlot()
            => CreateMemberProxy(this, x => ref x.genExp);

        [ExcludeFromCodeCoverage]
        protected override PyAtomGenExp BuildImpl()
        {
            try
            {
                // Always goes through PyEmit.Instance.AtomGenExp, even when the builder was
                // created from an origin node.
                return PyEmit.Instance.AtomGenExp(
                    genExp.GetValue());
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException from GetValue or AtomGenExp is rethrown as the
                // builder's missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
