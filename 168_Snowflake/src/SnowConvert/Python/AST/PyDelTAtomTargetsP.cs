/*
 * Represents an immutable tree node whose children are the Lpar punctuator, an optional
 * PyDelTargets and the Rpar punctuator. Construction comes in two layers: internal constructors
 * reject null punctuators, and protected ones assign the fields unchecked. The serializer and the
 * nested factory's error paths use the protected layer. GetSlot exposes the three children by
 * index in source order. New variants come only from Copy, Replace or the nested Builder, all
 * through PyEmit.Instance. The serializer's write and read orders are coupled and must stay the
 * same.
 */
namespace Snowflake.SnowConvert.Python.AST;

public class PyDelTAtomTargetsP : PyDelTAtomTargets
{
    [Zenletia.Common.AST.Compound.FirstAttribute]
    public readonly PyPunctuator Lpar;
    [Zenletia.Common.AST.Compound.LastAttribute]
    public readonly PyPunctuator Rpar;
    public const string NodeName = "DelTAtomTargetsP";
    
    /// <summary>
    /// Created lazily by the Factory getter and then cached for every later call.
    /// </summary>
    private static Factory279 factory;
    /// <summary>
    /// Returned as the serializer's Key; its value differs from the other node types in these
    /// files.
    /// </summary>
    private const long uniqueKey = 638309936253135550L;
    /// <summary>
    /// The null check is evaluated as part of the chained argument, so it throws before anything is
    /// assigned. Passing 0 routes to the protected overload, whose first three parameters have the
    /// same types. The optional DelTargets is left unchecked because empty is allowed.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyDelTAtomTargetsP(PyPunctuator lpar, Zenletia.Common.AST.Option<PyDelTargets> delTargets, PyPunctuator rpar) : 
            this(MemberValidation(lpar, rpar) ? lpar : null, delTargets, rpar, 0)
    {
    }

    /// <summary>
    /// Lpar is tested before Rpar, so if both are null the exception names Lpar. The method either
    /// throws or returns true; returning bool lets it appear in a constructor initializer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
    {
        string nullMember = lpar == null ? "Lpar" : rpar == null ? "Rpar" : null;
        if (nullMember != null)
            throw new System.ArgumentNullException(nullMember, "PyDelTAtomTargetsP must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns without any null check. Deserialization through CreateObject enters here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTAtomTargetsP(PyPunctuator lpar, Zenletia.Common.AST.Option<PyDelTargets> delTargets, PyPunctuator rpar, int __filler) : 
            base(delTargets, 0)
    {
        this.Lpar = lpar;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Performs the same punctuator check, and also records the supplied location info on the node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyDelTAtomTargetsP(PyPunctuator lpar, Zenletia.Common.AST.Option<PyDelTargets> delTargets, PyPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, delTargets, rpar)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTAtomTargetsP(ref Zenletia.Common.AST.LocationInfo locationInfo, PyPunctuator lpar, Zenletia.Common.AST.Option<PyDelTargets> delTargets, PyPunctuator rpar) : 
            base(ref locationInfo, delTargets)
    {
        this.Lpar = lpar;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Error constructor that never sets Lpar or Rpar, so both stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTAtomTargetsP(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyDelTAtomTargetsP(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
    {
    }

    /// <summary>
    /// Always marks the node as an error by passing isError as true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyDelTAtomTargetsP(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTAtomTargetsP(Zenletia.Common.AST.PlainAtom node) : 
            base(node)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return PyConstants.DelTAtomTargetsP;
        }
    }

    /// <summary>
    /// The order is 0 for Lpar, 1 for DelTargets and 2 for Rpar, matching the source text. The
    /// Option fills slot 1 itself, including when it is empty. Indexes outside 0 to 2 throw
    /// ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Lpar);
            case 1:
                return this.DelTargets.Fill(ref slot);
            case 2:
                return slot.Fill(Rpar);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Has to match the cases in GetSlot.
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
    public static new Zenletia.Common.AST.Factory<PyDelTAtomTargetsP, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new Factory279());
        }
    }

    /// <summary>
    /// Forwards the base-typed copy request to the typed Copy below, so the subtype is preserved.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override PyDelTAtomTargets CopyDelTAtomTargets(System.Nullable<Zenletia.Common.AST.Option<PyDelTargets>> delTargets, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        return this.Copy(delTargets, trackerTokenSource);
    }

    /// <summary>
    /// A null delTargets means "keep the current child". Any non-null value, even one holding an
    /// empty Option, replaces it. Lpar and Rpar are carried over unchanged. The new node and the
    /// token source are then handed to TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new PyDelTAtomTargetsP Copy(System.Nullable<Zenletia.Common.AST.Option<PyDelTargets>> delTargets = default(System.Nullable<Zenletia.Common.AST.Option<PyDelTargets>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = PyEmit.Instance.CreateDelTAtomTargetsP(this.Lpar, delTargets.HasValue ? delTargets.Value : this.DelTargets, this.Rpar);
        this.TrackCopy(result, trackerTokenSource);
        return result; 
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Applies ctx to Lpar, DelTargets and Rpar in slot order and builds a fresh node from the
        // results.
        return PyEmit.Instance.CreateDelTAtomTargetsP(ctx.Apply(this.Lpar), ctx.Apply(this.DelTargets), ctx.Apply(this.Rpar));
    }

    /// <summary>
    /// Supplies error nodes from a location or from text, and builders that start from a given
    /// node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory279: Zenletia.Common.AST.Factory<PyDelTAtomTargetsP, Builder>
    {

        protected override PyDelTAtomTargetsP CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new PyDelTAtomTargetsP(ref location);
        }

        protected override PyDelTAtomTargetsP CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new PyDelTAtomTargetsP(text);
        }

        public override Builder CreateBuilder(PyDelTAtomTargetsP node)
        {
            return new Builder(node);
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyDelTAtomTargetsP>
    {
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        /// <summary>
        /// Lpar, DelTargets and Rpar are written in this order, which CreateObject reads back
        /// one-to-one; the Option writes its own empty marker.
        /// </summary>
        protected override void WriteChildren(PyDelTAtomTargetsP node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Lpar);
            node.DelTargets.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override PyDelTAtomTargetsP CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Left-to-right argument evaluation makes the reads match the write order. The 0
            // overload bypasses the null check.
            return new PyDelTAtomTargetsP((PyPunctuator)ctx.Read(), Zenletia.Common.AST.Option<PyDelTargets>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
        }
    }
    /// <summary>
    /// Tracks only DelTargets, as a value or as a child builder; Lpar and Rpar are not exposed for
    /// editing.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDelTAtomTargetsP>
    {
        Zenletia.Common.AST.BaseBuilder.Member<PyDelTargets> delTargets;
        public Builder(PyDelTAtomTargetsP origin = null) : 
                base(origin)
        {
            if (origin != null)
            {
                // An origin without DelTargets leaves the member unset.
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
                return PyConstants.DelTAtomTargetsP;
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
        /// The member is passed by reference so GetBuilder operates on this builder's delTargets
        /// field. The parameterless overload below picks PyDelTargets and its Factory.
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
        /// The lambda returns the field by reference, so the proxy reads and writes this builder's
        /// member directly.
        /// </summary>
        public Zenletia.Common.AST.MemberProxy<PyDelTargets> GetDelTargetsSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.delTargets);
        }
        /// <summary>
        /// If a child builder is set, its Build result is used; otherwise the stored
        /// delTargets.Value is used.
        /// </summary>
        protected override PyDelTAtomTargetsP BuildImpl()
        {
            // Building from an origin copies it, so Lpar and Rpar always come from the origin.
            if (Origin != null)
            {
                return this.Origin.Copy(this.delTargets.Builder?.Build() ?? this.delTargets.Value, this.CopyTrackerToken);
            }

            try
            {
                // With no origin, only DelTargets and Comments go to PyEmit.Instance. A resulting
                // ArgumentNullException is turned into the missing-member exception.
                return PyEmit.Instance.DelTAtomTargetsP(this.delTargets.Builder?.Build() ?? this.delTargets.Value, this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);    
            }
        }
    }
}
