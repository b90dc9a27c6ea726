/*
 * Represents a syntax-tree node whose only child is a PyDotOrEllipsisPunctuator, along with
 * everything needed to make, inspect, store and rebuild it. The public constructors check the
 * punctuator, then hand off to protected constructors that only assign it. The error constructors,
 * the factory and the serializer use those protected constructors directly. Copy, Replace and the
 * Builder never change an existing node: each obtains a new one from PyEmit.Instance, so a node's
 * Punctuator stays fixed once it is constructed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;
public class PyDotOrEllipsis : PyCompound
{
    /// <summary>
    /// This is the sole child. The error constructors never assign it, so it stays null on error
    /// nodes.
    /// </summary>
    public readonly PyDotOrEllipsisPunctuator Punctuator;
    
    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional never actually passes
    /// null onward. The extra 0 selects the unvalidated overload, which does the assignment.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal PyDotOrEllipsis(PyDotOrEllipsisPunctuator punctuator)
            : this(MemberValidation(punctuator) ? punctuator : null, 0)
        {
        }
    
    /// <summary>
    /// Throws ArgumentNullException with parameter name "Punctuator" when the argument is null.
    /// Returning bool lets the check run inside a constructor initializer, before the base
    /// constructor runs.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    static bool MemberValidation(PyDotOrEllipsisPunctuator punctuator)
        {
            string error = punctuator is null ? "Punctuator" : null;
            if (error != null) throw new ArgumentNullException(error, "PyDotOrEllipsis must not contain null members.");
            return true;
        }

    
    /// <summary>
    /// Assigns without any check, so the serializer's CreateObject can rebuild a node from whatever
    /// it read. __filler only tells this overload apart and is not used.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDotOrEllipsis(PyDotOrEllipsisPunctuator punctuator, int __filler)
            : base(0)
        {
            this.Punctuator = punctuator;
        }
    
    /// <summary>
    /// Performs the same null check as the first constructor, but keeps the location info and tells
    /// the base the node is not an error.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal PyDotOrEllipsis(PyDotOrEllipsisPunctuator punctuator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(punctuator) ? punctuator : null)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDotOrEllipsis(ref LocationInfo locationInfo, PyDotOrEllipsisPunctuator punctuator)
            : base(ref locationInfo, false)
        {
            this.Punctuator = punctuator;
        }
    
    /// <summary>
    /// Leaves Punctuator unassigned and forwards the error flag to the base exactly as given.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDotOrEllipsis(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
    /// <summary>
    /// Error-node form built from raw text atoms. NodeFactory uses it for its text-based error
    /// nodes.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal PyDotOrEllipsis(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
    /// <summary>
    /// Error-node form built from a location alone. The base always receives isError true here.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal PyDotOrEllipsis(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDotOrEllipsis(PlainAtom node)
            : base(node)
        {
        }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int AstType
        {
            get { return PyConstants.DotOrEllipsis; }
        }

    /// <summary>
    /// Slot 0 is the only slot, which matches SlotCount of 1. Any other index, including a negative
    /// one, throws.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Punctuator);
            throw new ArgumentException("Index out of bounds");
        }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int SlotCount
        {
            get { return 1; }
        }
    public const string NodeName = "DotOrEllipsis";

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public static Factory<PyDotOrEllipsis, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

    /// <summary>
    /// Both error nodes it makes come from the error constructors, so their Punctuator is null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<PyDotOrEllipsis, Builder>
        {
            protected override PyDotOrEllipsis CreateErrorNode(ref LocationInfo location)
            {
                return new PyDotOrEllipsis(ref location);
            }

            protected override PyDotOrEllipsis CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDotOrEllipsis(text);
            }

            public override Builder CreateBuilder(PyDotOrEllipsis node)
            {
                return new Builder(node);
            }

        }
    /// <summary>
    /// Exported through the composition attribute as an ISerializerDelegate. Its Key returns the
    /// uniqueKey constant of this class.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyDotOrEllipsis>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
    
            protected override void WriteChildren(PyDotOrEllipsis node, SerializerContext ctx)
            {
                // Writes only the punctuator. CreateObject reads exactly one value back, so the
                // two methods must change together.
                ctx.Write(node.Punctuator);
            }
    
            protected override PyDotOrEllipsis CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated overload, so a null value read from the stream gives a node
                // with a null Punctuator instead of an exception.
                PyDotOrEllipsis result = new PyDotOrEllipsis((PyDotOrEllipsisPunctuator)ctx.Read(), 0); 
                return result;
            }
        }
    const long uniqueKey = 637781174116102429;
    /// <summary>
    /// A null argument means "keep the current punctuator", so Copy() with no arguments duplicates
    /// this node. TrackCopy then links the result to this node using the optional token source.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public PyDotOrEllipsis Copy(PyDotOrEllipsisPunctuator punctuator = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDotOrEllipsis result = PyEmit.Instance.CreateDotOrEllipsis(punctuator ?? this.Punctuator);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
    /// <summary>
    /// Builds a new node from whatever the context maps the punctuator to. This node is left
    /// unchanged.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateDotOrEllipsis(ctx.Apply(this.Punctuator));

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<PyDotOrEllipsis>
        {
            /// <summary>
            /// Taken from the origin node when there is one; otherwise it stays null until set.
            /// </summary>
            PyDotOrEllipsisPunctuator punctuator;
            
            public Builder(PyDotOrEllipsis origin = null)
                : base(origin)
            {
                if (origin != null) {
                    this.punctuator = origin.Punctuator;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.DotOrEllipsis; }
            }

            public PyDotOrEllipsisPunctuator Punctuator
            {
                get => punctuator;
                // Null is refused only when there is no origin. With an origin, a null here makes
                // Copy fall back to the origin's punctuator, which amounts to "unchanged". Every
                // assignment, null or not, marks the builder modified.
                set {
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Punctuator value can't be null.");
                    this.punctuator = value;
                    this.SetModified();
                }
            }

            protected override PyDotOrEllipsis BuildImpl()
            {
                // With an origin, the node is built by copying the origin and passing
                // CopyTrackerToken along. Without one, it is created fresh, and an
                // ArgumentNullException from that creation is rethrown through
                // GetMissingMemberException.
                if (this.Origin != null) return this.Origin.Copy(punctuator, CopyTrackerToken);
                try {
                    return PyEmit.Instance.DotOrEllipsis(punctuator);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }

        }
}
