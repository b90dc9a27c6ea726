/*
 * Represents a parameter written with a double-star operator followed by a parameter without a
 * default, as an immutable syntax node with those two children. Construction checks both children
 * for null, reporting the operator first. Slot access, Replace and Copy all use the order
 * DoubleStar then ParamNoDefault. The serializer writes and reads the children in that same order,
 * so any reordering must touch all of these places. The Builder exposes only the inner parameter;
 * the operator always comes from the origin node or from whatever PyEmit.Kwds supplies.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class PyKwds : PyCompound
    {
        
        /// <summary>
        /// Child at slot 0. Copy and Replace keep or map it, but the Builder cannot change it.
        /// </summary>
        public readonly PyOperator DoubleStar;
        
        /// <summary>
        /// Child at slot 1, and the source of this node's name.
        /// </summary>
        public readonly PyParamNoDefault ParamNoDefault;
        
        public const string NodeName = "Kwds";
        
        /// <summary>
        /// Factory instance created by the Factory property on first access and shared afterwards.
        /// </summary>
        private static PyKwds.Factory449 factory;
        
        /// <summary>
        /// Key returned by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 638309936253321150L;
        
        /// <summary>
        /// Delegates to the inner parameter, so this node reports the parameter's name.
        /// </summary>
        public override string GetName()
        {
            return ParamNoDefault.GetName()
              ;
        }
        
        /// <summary>
        /// Validating constructor. MemberValidation throws on a null child; otherwise it returns
        /// true, and the ternary passes doubleStar through to the unchecked overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal PyKwds(PyOperator doubleStar, PyParamNoDefault paramNoDefault) : 
                this(MemberValidation(doubleStar, paramNoDefault) ? doubleStar : null, paramNoDefault, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(PyOperator doubleStar, PyParamNoDefault paramNoDefault)
        {
            // The operator is checked first. For example, (null, p) and (null, null) both report
            // "DoubleStar", while (op, null) reports "ParamNoDefault".
            string member = doubleStar == null ? "DoubleStar" : paramNoDefault == null ? "ParamNoDefault" : null;
            if (member != null) {
                throw new System.ArgumentNullException(member, "PyKwds must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without checks. The int argument only separates this overload from
        /// the validating one with the same child types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyKwds(PyOperator doubleStar, PyParamNoDefault paramNoDefault, int __filler) : 
                base(0)
        {
            this.DoubleStar = doubleStar;
            this.ParamNoDefault = paramNoDefault;
        }

        /// <summary>
        /// Validating variant that also keeps the given location and creates a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal PyKwds(PyOperator doubleStar, PyParamNoDefault paramNoDefault, ref 
                Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(doubleStar, paramNoDefault) ? doubleStar : null, paramNoDefault)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, PyOperator doubleStar, 
                PyParamNoDefault paramNoDefault) : 
                base(ref locationInfo, false)
        {
            this.DoubleStar = doubleStar;
            this.ParamNoDefault = paramNoDefault;
        }

        /// <summary>
        /// Location-only constructor whose error flag is chosen by the caller; no children are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text atoms, also created by Factory449 and also without children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal PyKwds(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node at a location with no children. Factory449 uses it, so both child fields stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal PyKwds(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyKwds(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return PyConstants.Kwds;
            }
        }
        
        /// <summary>
        /// Slot 0 is DoubleStar and slot 1 is ParamNoDefault. Any other index throws, which keeps
        /// this method consistent with a SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0)) {
                return slot.Fill(DoubleStar);
            }
            if ((index == 1)) {
                return slot.Fill(ParamNoDefault);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<PyKwds, PyKwds.Builder> Factory
        {
            get
            {
                if ((factory == null)) {
                    factory = new PyKwds.Factory449();
                }
                return factory;
            }
        }
        
        /// <summary>
        /// A null paramNoDefault keeps the current child. The operator is always reused from this
        /// node. The resulting node is registered through TrackCopy with the optional token source
        /// before it is returned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public PyKwds Copy(PyParamNoDefault paramNoDefault = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyKwds copiedNode = PyEmit.Instance.CreateKwds(this.DoubleStar, (paramNoDefault ?? this.ParamNoDefault));
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context and rebuilds the node through PyEmit
            // in slot order.
            return PyEmit.Instance.CreateKwds(ctx.Apply(DoubleStar), ctx.Apply(ParamNoDefault));
        }
        
        /// <summary>
        /// Factory for this node kind: it creates childless error nodes and builders seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class Factory449 : Zenletia.Common.AST.Factory<PyKwds, PyKwds.Builder>
        {
            
            protected override PyKwds CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyKwds(ref location);
            }
            
            protected override PyKwds CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyKwds(text);
            }

            public override PyKwds.Builder CreateBuilder(PyKwds node)
            {
                return new PyKwds.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the composition container can discover
        /// it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyKwds>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(PyKwds node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the operator first and then the parameter. CreateObject depends on this
                // order when it reads the values back.
                ctx.Write(node.DoubleStar);
                ctx.Write(node.ParamNoDefault);
            }
            
            protected override PyKwds CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the two read values to their child types and uses the unchecked
                // constructor, so the null checks of MemberValidation are skipped on this path.
                return new PyKwds(((PyOperator)(ctx.Read())), ((PyParamNoDefault)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Mutable builder whose only editable member is the inner parameter, held either as a
        /// finished node or as a nested builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyKwds> 
        {
            
            private BaseBuilder.Member<PyParamNoDefault> paramNoDefault;
            
            public Builder(PyKwds origin = null) : 
                    base(origin)
            {
                if ((origin != null)) {
                    // Copies the origin's parameter in, so that building without edits reproduces
                    // it.
                    this.paramNoDefault.Value = origin.ParamNoDefault;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.Kwds;
                }
            }

            public PyParamNoDefault ParamNoDefault
            {
                get
                {
                    return this.paramNoDefault.Value;
                }
                set
                {
                    // Rejects null at assignment time with an ArgumentNullException that names the
                    // value parameter.
                    this.paramNoDefault.SetValue((value ?? throw new System.ArgumentNullException("value", "ParamNoDefault value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetParamNoDefaultBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode: PyParamNoDefault
            where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Creates or reuses a nested builder for the parameter through the given factory
                // and stores it in the paramNoDefault member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyParamNoDefault, TNode, TBuilder>(factory, ref this.paramNoDefault);
            }
            
            public void SetParamNoDefaultBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode: PyParamNoDefault
            {
                this.paramNoDefault.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<PyParamNoDefault> GetParamNoDefaultSlot()
            {
                // By-reference accessor that lets the member proxy read and replace the field held
                // by this builder.
                return CreateMemberProxy(this, static (builder) => ref builder.paramNoDefault);
            }

            protected override PyKwds BuildImpl()
            {
                // With an origin, the node is copied, so its DoubleStar operator carries over and
                // the copy is tracked with the builder's token.
                if ((base.Origin != null)) {
                    return base.Origin.Copy(this.paramNoDefault.GetValue(), base.CopyTrackerToken);
                }
                try {
                    // Without an origin, only the parameter and the comments reach PyEmit. A
                    // null-argument exception from that call is rethrown as the builder's
                    // missing-member exception.
                    return PyEmit.Instance.Kwds(this.paramNoDefault.GetValue(), base.Comments);
                }
                catch (System.ArgumentNullException vmember) {
                    throw base.GetMissingMemberException(vmember);
                }
            }
        }
    }
}
