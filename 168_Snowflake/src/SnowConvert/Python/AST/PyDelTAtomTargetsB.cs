/*
 * Represents an immutable tree node with three children: the Lbracket punctuator, an optional
 * PyDelTargets child and the Rbracket punctuator. The internal constructors check that both
 * punctuators are non-null and then chain to protected constructors that only assign fields. The
 * serializer and the error paths call those protected or error-marking constructors directly. Tree
 * walkers reach the children through GetSlot, by index in source order. Copy, Replace and the
 * nested Builder never change this node; they make new ones through PyEmit.Instance. The nested
 * serializer writes and reads the children in one fixed order, so its two methods must change
 * together.
 */
namespace Snowflake.SnowConvert.Python.AST;

public class PyDelTAtomTargetsB : PyDelTAtomTargets
{
    [Zenletia.Common.AST.Compound.FirstAttribute]
    public readonly PyPunctuator Lbracket;
    [Zenletia.Common.AST.Compound.LastAttribute]
    public readonly PyPunctuator Rbracket;
    public const string NodeName = "DelTAtomTargetsB";
    
    /// <summary>
    /// Created on the first read of Factory and then reused by every later read.
    /// </summary>
    private static Factory278 factory;
    /// <summary>
    /// Returned as the serializer's Key; each node type in these files has its own value here.
    /// </summary>
    private const long uniqueKey = 638309936253134220L;
    /// <summary>
    /// The check runs inside the chained argument, so it finishes before any field is assigned. The
    /// trailing 0 selects the protected overload with the same first three parameter types.
    /// DelTargets is not checked because an empty Option is a valid child.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyDelTAtomTargetsB(PyPunctuator lbracket, Zenletia.Common.AST.Option<PyDelTargets> delTargets, PyPunctuator rbracket) : 
            this(MemberValidation(lbracket, rbracket) ? lbracket : null, delTargets, rbracket, 0)
    {
    }

    /// <summary>
    /// Lbracket is checked first, so when both punctuators are null the exception names Lbracket.
    /// The method never returns false; the bool only lets it sit inside a constructor-initializer
    /// expression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator lbracket, PyPunctuator rbracket)
    {
        string nullMember = lbracket == null ? "Lbracket" : rbracket == null ? "Rbracket" : null;
        if (nullMember != null)
            throw new System.ArgumentNullException(nullMember, "PyDelTAtomTargetsB must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns the fields without checking them. The serializer's CreateObject comes through here,
    /// so deserialized nodes skip the null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTAtomTargetsB(PyPunctuator lbracket, Zenletia.Common.AST.Option<PyDelTargets> delTargets, PyPunctuator rbracket, int __filler) : 
            base(delTargets, 0)
    {
        this.Lbracket = lbracket;
        this.Rbracket = rbracket;
    }

    /// <summary>
    /// Same check as the plain internal constructor, but the node also takes the given location
    /// info.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyDelTAtomTargetsB(PyPunctuator lbracket, Zenletia.Common.AST.Option<PyDelTargets> delTargets, PyPunctuator rbracket, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(lbracket, rbracket) ? lbracket : null, delTargets, rbracket)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTAtomTargetsB(ref Zenletia.Common.AST.LocationInfo locationInfo, PyPunctuator lbracket, Zenletia.Common.AST.Option<PyDelTargets> delTargets, PyPunctuator rbracket) : 
            base(ref locationInfo, delTargets)
    {
        this.Lbracket = lbracket;
        this.Rbracket = rbracket;
    }

    /// <summary>
    /// Error-node constructor that assigns neither punctuator, so Lbracket and Rbracket stay null
    /// on such nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTAtomTargetsB(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyDelTAtomTargetsB(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
    {
    }

    /// <summary>
    /// Builds a located error node by always passing isError as true to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyDelTAtomTargetsB(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTAtomTargetsB(Zenletia.Common.AST.PlainAtom node) : 
            base(node)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return PyConstants.DelTAtomTargetsB;
        }
    }

    /// <summary>
    /// Indexes follow source order: 0 is Lbracket, 1 is DelTargets and 2 is Rbracket. DelTargets
    /// fills the slot through its own Option, so the empty case is handled there. Any other index
    /// throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Lbracket);
            case 1:
                return this.DelTargets.Fill(ref slot);
            case 2:
                return slot.Fill(Rbracket);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of indexes GetSlot accepts, 0 to 2.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 3;
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<PyDelTAtomTargetsB, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new Factory278());
        }
    }

    /// <summary>
    /// Lets callers that hold the base type copy the node without knowing its subtype; the result
    /// is still a PyDelTAtomTargetsB.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override PyDelTAtomTargets CopyDelTAtomTargets(System.Nullable<Zenletia.Common.AST.Option<PyDelTargets>> delTargets, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        return this.Copy(delTargets, trackerTokenSource);
    }

    /// <summary>
    /// A null delTargets keeps the current child. A non-null value replaces the child, even when it
    /// wraps an empty Option. The punctuators are always reused. For example, Copy() rebuilds the
    /// same three children, then passes the result and the token source to TrackCopy before
    /// returning it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new PyDelTAtomTargetsB Copy(System.Nullable<Zenletia.Common.AST.Option<PyDelTargets>> delTargets = default(System.Nullable<Zenletia.Common.AST.Option<PyDelTargets>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = PyEmit.Instance.CreateDelTAtomTargetsB(this.Lbracket, delTargets.HasValue ? delTargets.Value : this.DelTargets, this.Rbracket);
        this.TrackCopy(result, trackerTokenSource);
        return result; 
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Each child goes through ctx.Apply in slot order, and the three results build a new node.
        return PyEmit.Instance.CreateDelTAtomTargetsB(ctx.Apply(this.Lbracket), ctx.Apply(this.DelTargets), ctx.Apply(this.Rbracket));
    }

    /// <summary>
    /// Makes error nodes, either from a location or from raw text, and makes builders seeded from
    /// an existing node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory278: Zenletia.Common.AST.Factory<PyDelTAtomTargetsB, Builder>
    {

        protected override PyDelTAtomTargetsB CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new PyDelTAtomTargetsB(ref location);
        }

        protected override PyDelTAtomTargetsB CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new PyDelTAtomTargetsB(text);
        }

        public override Builder CreateBuilder(PyDelTAtomTargetsB node)
        {
            return new Builder(node);
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyDelTAtomTargetsB>
    {
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        /// <summary>
        /// The write order Lbracket, DelTargets, Rbracket must match the read order in
        /// CreateObject. DelTargets serializes itself, so its Option encodes the empty case.
        /// </summary>
        protected override void WriteChildren(PyDelTAtomTargetsB node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Lbracket);
            node.DelTargets.Serialize(ctx);
            ctx.Write(node.Rbracket);
        }

        protected override PyDelTAtomTargetsB CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the three reads consume the stream in the
            // order WriteChildren wrote it. The 0 overload skips the null check.
            return new PyDelTAtomTargetsB((PyPunctuator)ctx.Read(), Zenletia.Common.AST.Option<PyDelTargets>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
        }
    }
    /// <summary>
    /// Holds only the DelTargets child, either as a value or as a nested builder; the punctuators
    /// cannot be set here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDelTAtomTargetsB>
    {
        Zenletia.Common.AST.BaseBuilder.Member<PyDelTargets> delTargets;
        public Builder(PyDelTAtomTargetsB origin = null) : 
                base(origin)
        {
            // If the origin's DelTargets is empty, the member is left unset.
            if (origin != null)
            {
                if (origin.DelTargets.HasValue)
                {
                    this.delTargets.Value = origin.DelTargets.Value;
                }
            }
        }
        public override int TypeId
        {
            get
            {
                return PyConstants.DelTAtomTargetsB;
            }
        }
        public PyDelTargets DelTargets
        {
            get
            {
                return this.delTargets.Value;
            }
            set
            {
                this.delTargets.SetValue(value, this);
            }
        }
        /// <summary>
        /// Passes the member by reference so that GetBuilder works on this builder's own delTargets
        /// state. The overload below fixes the types to PyDelTargets and its Factory.
        /// </summary>
        public TBuilder GetDelTargetsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDelTargets where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return GetBuilder<PyDelTargets, TNode, TBuilder>(factory, ref this.delTargets);
        }
        public PyDelTargets.Builder GetDelTargetsBuilder()
        {
            return this.GetDelTargetsBuilder<PyDelTargets, PyDelTargets.Builder>(PyDelTargets.Factory);
        }
        public void SetDelTargetsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyDelTargets
        {
            this.delTargets.SetBuilder(builder, this);
        }
        /// <summary>
        /// The lambda gives the proxy ref access to the delTargets field, not a copy of its value.
        /// </summary>
        public Zenletia.Common.AST.MemberProxy<PyDelTargets> GetDelTargetsSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.delTargets);
        }
        /// <summary>
        /// A pending child builder takes priority: its Build result is used, and delTargets.Value
        /// is used only when no child builder exists.
        /// </summary>
        protected override PyDelTAtomTargetsB BuildImpl()
        {
            // With an origin, the result is a copy of it, so Lbracket and Rbracket come from the
            // origin and only DelTargets can differ.
            if (Origin != null)
            {
                return this.Origin.Copy(this.delTargets.Builder?.Build() ?? this.delTargets.Value, this.CopyTrackerToken);
            }

            try
            {
                // Without an origin, only DelTargets and Comments are passed. An
                // ArgumentNullException from this call is rethrown as the missing-member
                // exception.
                return PyEmit.Instance.DelTAtomTargetsB(this.delTargets.Builder?.Build() ?? this.delTargets.Value, this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);    
            }
        }
    }
}
