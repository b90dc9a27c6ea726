/*
 * Represents a syntax-tree node that pairs a required PyDottedName with an optional PyAsName
 * alias, where an Option records whether the alias is there. The public constructors check only
 * DottedName before handing off to protected constructors that assign both members. Children are
 * exposed as two slots. The serializer writes and reads them in the same fixed order. The Builder
 * keeps each member as a Member<T> that holds either a value or a nested builder. At build time a
 * nested builder's result takes precedence over a stored value, and the new node comes from
 * PyEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;
public class PyDottedAsName : PyCompound
{
    /// <summary>
    /// This child is required. The validated constructors reject null, but the error constructors
    /// leave it null.
    /// </summary>
    public readonly PyDottedName DottedName;
    
    /// <summary>
    /// When HasValue is false the node has no alias. The error constructors leave this at its
    /// default.
    /// </summary>
    public readonly Option<PyAsName> Alias;
    
    /// <summary>
    /// Only dottedName is checked. The alias is an Option and passes through without any check.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal PyDottedAsName(PyDottedName dottedName, Option<PyAsName> alias)
            : this(MemberValidation(dottedName) ? dottedName : null, alias, 0)
        {
        }
    
    /// <summary>
    /// Throws ArgumentNullException with parameter name "DottedName" when the argument is null.
    /// Otherwise it returns true so the caller's conditional passes the argument through.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    static bool MemberValidation(PyDottedName dottedName)
        {
            string error = dottedName is null ? "DottedName" : null;
            if (error != null) throw new ArgumentNullException(error, "PyDottedAsName must not contain null members.");
            return true;
        }

    
    /// <summary>
    /// Assigns both members without checking them. The serializer's CreateObject relies on this
    /// overload.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDottedAsName(PyDottedName dottedName, Option<PyAsName> alias, int __filler)
            : base(0)
        {
            DottedName = dottedName;
            Alias = alias;
        }
    
    /// <summary>
    /// Applies the same check as the first constructor, but keeps the location and tells the base
    /// the node is not an error.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal PyDottedAsName(PyDottedName dottedName, Option<PyAsName> alias, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dottedName) ? dottedName : null, alias)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDottedAsName(ref LocationInfo locationInfo, PyDottedName dottedName, Option<PyAsName> alias)
            : base(ref locationInfo, false)
        {
            DottedName = dottedName;
            Alias = alias;
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDottedAsName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal PyDottedAsName(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
    /// <summary>
    /// Error-node form built from a location. The base always receives isError true, and both
    /// members stay unassigned.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal PyDottedAsName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyDottedAsName(PlainAtom node)
            : base(node)
        {
        }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int AstType
        {
            get { return PyConstants.DottedAsName; }
        }

    /// <summary>
    /// Slot 0 holds the dotted name and slot 1 the alias, which matches SlotCount of 2. Option.Fill
    /// decides how an absent alias shows up in the slot. Any other index throws.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(DottedName);
            else if (index == 1) return Alias.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int SlotCount
        {
            get { return 2; }
        }
    public const string NodeName = "DottedAsName";

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public static Factory<PyDottedAsName, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

    /// <summary>
    /// Its error nodes come from the error constructors, so DottedName is null on them and Alias is
    /// left at its default.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<PyDottedAsName, Builder>
        {
            protected override PyDottedAsName CreateErrorNode(ref LocationInfo location)
            {
                return new PyDottedAsName(ref location);
            }

            protected override PyDottedAsName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDottedAsName(text);
            }

            public override Builder CreateBuilder(PyDottedAsName node)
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
    internal class Serializer : CompoundSerializer<PyDottedAsName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
    
            protected override void WriteChildren(PyDottedAsName node, SerializerContext ctx)
            {
                ctx.Write(node.DottedName);
                // The alias goes second and serializes itself through Option, so an absent alias
                // is written as well.
                node.Alias.Serialize(ctx);
            }
    
            protected override PyDottedAsName CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments from left to right, so the dotted name is read before the
                // alias. This matches the write order in WriteChildren. The unvalidated overload
                // is used, so nulls in the stream are not rejected here.
                PyDottedAsName result = new PyDottedAsName((PyDottedName)ctx.Read(), Option<PyAsName>.Read(ctx), 0); 
                return result;
            }
        }
    const long uniqueKey = 637781204820831662;
    /// <summary>
    /// Because alias is a nullable Option, null means "keep this node's alias". Any Option that is
    /// supplied replaces it, even one without a value, so passing an empty Option removes the
    /// alias.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public PyDottedAsName Copy(PyDottedName dottedName = null, Option<PyAsName>? alias = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDottedAsName result = PyEmit.Instance.CreateDottedAsName(dottedName ?? this.DottedName, alias ?? this.Alias);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
    /// <summary>
    /// Builds a new node from whatever the context maps both members to. This node is left
    /// unchanged.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateDottedAsName(ctx.Apply(this.DottedName), ctx.Apply(this.Alias));

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<PyDottedAsName>
        {
            /// <summary>
            /// Each Member holds either a plain value or a nested builder, and BuildImpl prefers
            /// the builder.
            /// </summary>
            Member<PyDottedName> dottedName;
            
            Member<PyAsName> alias;
            
            public Builder(PyDottedAsName origin = null)
                : base(origin)
            {
                // Seeds both members from the origin. The alias is copied only when the origin
                // actually has one; otherwise the alias member keeps its default.
                if (origin != null) {
                    this.dottedName.Value = origin.DottedName;
                    if (origin.Alias.HasValue) this.alias.Value = origin.Alias.Value;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.DottedAsName; }
            }

            public PyDottedName DottedName
            {
                get => dottedName.Value;
                // Rejects null whether or not there is an origin, unlike the Alias setter below.
                set => dottedName.SetValue(value ?? throw new System.ArgumentNullException("value", "DottedName value can't be null."), this);
            }
            /// <summary>
            /// Produces a builder for the dotted-name member through the given factory. The member
            /// is passed by reference, so GetBuilder works on this builder's own field rather than
            /// a copy.
            /// </summary>
            public TBuilder GetDottedNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : PyDottedName
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dottedName);
            }
            /// <summary>
            /// Convenience overload that uses PyDottedName's own factory and Builder type.
            /// </summary>
            public PyDottedName.Builder GetDottedNameBuilder()
            {
                return GetDottedNameBuilder<PyDottedName, PyDottedName.Builder>(PyDottedName.Factory);
            }
            /// <summary>
            /// Attaches an outside builder to the member and passes this builder as its owner.
            /// </summary>
            public void SetDottedNameBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : PyDottedName
            {
                dottedName.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's own member.
            /// </summary>
            public MemberProxy<PyDottedName> GetDottedNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.dottedName);
            }
            public PyAsName Alias
            {
                get => alias.Value;
                // Null is accepted here and means "no alias".
                set => alias.SetValue(value, this);
            }
            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : PyAsName
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref alias);
            }
            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : PyAsName
            {
                alias.SetBuilder(builder, this);
            }
            public MemberProxy<PyAsName> GetAliasSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.alias);
            }
            /// <summary>
            /// Each member's nested builder, when present, is built and used instead of its stored
            /// value. With an origin, the alias is always wrapped in Option.New, so Copy's
            /// keep-current fallback never applies to it. The alias comes from this builder's
            /// state, which the constructor seeded from the origin. Without an origin, an
            /// ArgumentNullException from creation is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyDottedAsName BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(dottedName.Builder?.Build() ?? dottedName.Value, Option.New(alias.Builder?.Build() ?? alias.Value), CopyTrackerToken);
                try {
                    return PyEmit.Instance.DottedAsName(dottedName.Builder?.Build() ?? dottedName.Value, alias.Builder?.Build() ?? alias.Value);
                }
                catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }

        }
}
