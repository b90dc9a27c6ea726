/*
 * Represents a syntax-tree node whose single child is a Sequence<PyName, PyDot> of names. The
 * public constructors reject a null sequence and then hand off to protected constructors that only
 * assign it. The whole sequence is exposed as one slot and serializes itself. The Builder holds
 * the sequence directly, and creates a SequenceBuilder from it only when asked. Building prefers
 * that sequence builder's output over the plain sequence, and the resulting node comes from
 * PyEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;
public class PyDottedName : PyCompound
{
    /// <summary>
    /// The constructors check only for null here. An empty sequence is not rejected by this class.
    /// </summary>
    public readonly Sequence<PyName, PyDot> Names;
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal PyDottedName(Sequence<PyName, PyDot> names)
            : this(MemberValidation(names) ? names : null, 0)
        {
        }
    
    /// <summary>
    /// Throws ArgumentNullException with parameter name "Names" when the sequence is null.
    /// Otherwise it returns true so the constructor initializer can pass it on.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    static bool MemberValidation(Sequence<PyName, PyDot> names)
        {
            string error = names is null ? "Names" : null;
            if (error != null) throw new ArgumentNullException(error, "PyDottedName must not contain null members.");
            return true;
        }

    
    /// <summary>
    /// Assigns without any check. The serializer uses this overload to rebuild a node from stream
    /// data.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDottedName(Sequence<PyName, PyDot> names, int __filler)
            : base(0)
        {
            Names = names;
        }
    
    /// <summary>
    /// Applies the same null check, but keeps the location and tells the base the node is not an
    /// error.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal PyDottedName(Sequence<PyName, PyDot> names, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(names) ? names : null)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDottedName(ref LocationInfo locationInfo, Sequence<PyName, PyDot> names)
            : base(ref locationInfo, false)
        {
            Names = names;
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDottedName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal PyDottedName(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
    /// <summary>
    /// Error-node form built from a location. The base always receives isError true, and Names
    /// stays null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal PyDottedName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDottedName(PlainAtom node)
            : base(node)
        {
        }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int AstType
        {
            get { return PyConstants.DottedName; }
        }

    /// <summary>
    /// The entire sequence fills slot 0 through its own Fill method. Any other index throws, which
    /// matches SlotCount of 1.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return Names.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int SlotCount
        {
            get { return 1; }
        }
    public const string NodeName = "DottedName";

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public static Factory<PyDottedName, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<PyDottedName, Builder>
        {
            protected override PyDottedName CreateErrorNode(ref LocationInfo location)
            {
                return new PyDottedName(ref location);
            }

            protected override PyDottedName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDottedName(text);
            }

            public override Builder CreateBuilder(PyDottedName node)
            {
                return new Builder(node);
            }

        }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyDottedName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
    
            protected override void WriteChildren(PyDottedName node, SerializerContext ctx)
            {
                // The sequence writes itself, and CreateObject reads it back with the matching
                // Sequence.Read.
                node.Names.Serialize(ctx);
            }
    
            protected override PyDottedName CreateObject(SerializerContext ctx)
            {
                PyDottedName result = new PyDottedName(Sequence<PyName, PyDot>.Read(ctx), 0); 
                return result;
            }
        }
    const long uniqueKey = 637781196617977616;
    /// <summary>
    /// A null argument means "keep the current names", so Copy() with no arguments duplicates this
    /// node before TrackCopy links the two.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public PyDottedName Copy(Sequence<PyName, PyDot> names = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDottedName result = PyEmit.Instance.CreateDottedName(names ?? this.Names);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateDottedName(ctx.Apply(this.Names));

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<PyDottedName>
        {
            /// <summary>
            /// Taken from the origin when there is one. The setter does not check it for null.
            /// </summary>
            Sequence<PyName, PyDot> names;
            
            /// <summary>
            /// Stays null until NamesBuilder is first read. Once it exists, BuildImpl uses it
            /// instead of names.
            /// </summary>
            SequenceBuilder<PyName, PyDot> namesBuilder;
            
            public Builder(PyDottedName origin = null)
                : base(origin)
            {
                if (origin != null) {
                    this.names = origin.Names;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.DottedName; }
            }

            public SequenceBuilder<PyName, PyDot> NamesBuilder
            {
                // Created from whatever names holds at the moment of first access, then reused.
                get => namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names));
            }

            public Sequence<PyName, PyDot> Names
            {
                get => names;
                // Replacing the sequence discards any existing sequence builder. Edits made
                // through an earlier NamesBuilder are therefore dropped, and the next NamesBuilder
                // read starts from the new value.
                set {
                    this.names = value;
                    SetModified();
                    namesBuilder = null;
                }
            }

            protected override PyDottedName BuildImpl()
            {
                // With an origin, a null result here falls back to the origin's Names inside Copy.
                // Without an origin, an ArgumentNullException from creation is rethrown through
                // GetMissingMemberException.
                if (this.Origin != null) return this.Origin.Copy(namesBuilder?.Build() ?? names, CopyTrackerToken);
                try {
                    return PyEmit.Instance.DottedName(namesBuilder?.Build() ?? names);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }

        }
}
