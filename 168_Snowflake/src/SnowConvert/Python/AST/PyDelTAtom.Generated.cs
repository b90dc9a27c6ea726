using System;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// The PyDelTAtom node
    /// </summary>
    public abstract class PyDelTAtom : PyDelTarget
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "DelTAtom";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PyDelTAtom"/> class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtom(int __filler)
                : base(0)
        {
        }
        
        /// <summary>Internal constructor that creates an error node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        /// <summary>Internal constructor that creates an error node from error text.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtom(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>Internal constructor that creates an empty error node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtom(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        
        /// <summary>Internal constructor that creates an error node from an atom.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtom(PlainAtom node) : base(node) { }
    }

    /// <summary>
    /// The PyDelTAtomTarget node
    /// </summary>
    public class PyDelTAtomTarget : PyDelTAtom
    {
        /// <summary>
        /// The node name
        /// </summary>
        public new const string NodeName = "DelTAtomTarget";
        
        /// <summary>
        /// Child of the <see cref="PyDelTAtomTarget"/> node, corresponding to its Lpar member
        /// </summary>
        public readonly PyPunctuator Lpar;
        /// <summary>
        /// Child of the <see cref="PyDelTAtomTarget"/> node, corresponding to its Target member
        /// </summary>
        public readonly PyDelTarget Target;
        /// <summary>
        /// Child of the <see cref="PyDelTAtomTarget"/> node, corresponding to its Rpar member
        /// </summary>
        public readonly PyPunctuator Rpar;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PyDelTAtomTarget"/> class.
        /// </summary>
        /// <param name="lpar"></param>
        /// <param name="target"></param>
        /// <param name="rpar"></param>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDelTAtomTarget(PyPunctuator lpar, PyDelTarget target, PyPunctuator rpar)
                : this(MemberValidation(lpar, target, rpar) ? lpar : null, target, rpar, 0)
        {
        }
        
        /// <summary>
        /// Checks members in declaration order, so when several are null the exception names the
        /// first of Lpar, Target, Rpar.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyDelTarget target, PyPunctuator rpar)
        {
            var lastKeyword = (lpar == null) ? "Lpar"
                : (target == null) ? "Target"
                : (rpar == null) ? "Rpar"
                : null;
            if (lastKeyword != null) 
                throw new ArgumentNullException(lastKeyword, "PyDelTAtomTarget must not contain null members.");
                
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor used by the serializer and subclasses; all three children are
        /// stored even if null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTarget(PyPunctuator lpar, PyDelTarget target, PyPunctuator rpar, int __filler)
                : base(0)
        {
            this.Lpar = lpar;
            this.Target = target;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Validation runs in the initializer, so a null member throws before the location-aware
        /// base constructor executes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDelTAtomTarget(PyPunctuator lpar, PyDelTarget target, PyPunctuator rpar, ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(lpar, target, rpar) ? lpar : null, target, rpar)
        {
        }
        
        /// <summary>
        /// Passes false for the error flag, marking the node as a regular node without checking its
        /// children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTarget(ref LocationInfo locationInfo, PyPunctuator lpar, PyDelTarget target, PyPunctuator rpar)
                : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Target = target;
            this.Rpar = rpar;
        }
        
        /// <summary>Internal constructor that creates an error node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        /// <summary>Internal constructor that creates an error node from error text.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDelTAtomTarget(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>Internal constructor that creates an empty error node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDelTAtomTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        
        /// <summary>Internal constructor that creates an error node from an atom.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTarget(PlainAtom node) : base(node) { }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.DelTAtomTarget; } }

        /// <summary>
        /// Indexes 0 to 2 follow source order: left parenthesis, inner target, right parenthesis.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case  0: return slot.Fill(Lpar);
                case  1: return slot.Fill(Target);
                case  2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of GetSlot cases.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Lazily created without locking; a race can only create extra stateless factories.
        /// </summary>
        private static Factory277 factory;

        /// <summary>The node factory.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<PyDelTAtomTarget, Builder> Factory { get { return factory ?? (factory = new Factory277()); } }

        /// <summary>
        /// Returns a copy of this PyDelTAtomTarget. Any provided argument will replace the corresponding member in the copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyDelTAtomTarget Copy(
            PyDelTarget target = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Only the inner target can be replaced; the parentheses are always reused from this
            // node, and a null argument keeps the current target.
            var copy = PyEmit.Instance.CreateDelTAtomTarget(Lpar, target ?? this.Target, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, punctuators included, goes through the replacer, unlike Copy, which
            // keeps the parentheses.
            return PyEmit.Instance.CreateDelTAtomTarget(ctx.Apply<PyPunctuator>(this.Lpar), 
                ctx.Apply<PyDelTarget>(this.Target), 
                ctx.Apply<PyPunctuator>(this.Rpar));
        }
        
        /// <summary>Gets the name of the node.</summary>
        public override string GetName() { return Target.GetName(); }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory277 : Factory<PyDelTAtomTarget, Builder>
        {
            protected override PyDelTAtomTarget CreateErrorNode(ref LocationInfo location)
            {
                 return new PyDelTAtomTarget(ref location);
            }
            
            protected override PyDelTAtomTarget CreateErrorNode(Sequence<PlainAtom> text)
            {
                 return new PyDelTAtomTarget(text);
            }
            
            public override Builder CreateBuilder(PyDelTAtomTarget node) { return new Builder(node); }
        }

        /// <summary>
        /// Type key for serialized data; it must stay stable for existing streams to read back.
        /// </summary>
        private const long uniqueKey = 638309936253123600L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyDelTAtomTarget>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(PyDelTAtomTarget node, SerializerContext ctx)
            {
                // Write order is Lpar, Target, Rpar and must match the three positional reads in
                // CreateObject.
                ctx.Write<PyPunctuator>(node.Lpar);
                ctx.Write<PyDelTarget>(node.Target);
                ctx.Write<PyPunctuator>(node.Rpar);
            }
            
            protected override PyDelTAtomTarget CreateObject(SerializerContext ctx)
            {
                return new PyDelTAtomTarget(
                    (PyPunctuator)(ctx.Read()),
                    (PyDelTarget)(ctx.Read()),
                    (PyPunctuator)(ctx.Read()),
                    0);
            }
        }

        /// <summary> Builder class for PyDelTAtomTarget. </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDelTAtomTarget>
        {
            /// <summary>Initializes a new instance of the <see cref="Builder"/> class.</summary>
            /// <param name="origin">The origin.</param>
            public Builder(PyDelTAtomTarget origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only Target is seeded; the parentheses are not builder members and come back
                    // through Origin.Copy when an origin exists.
                    target.Value = origin.Target;
                }
            }
            public override int TypeId { get { return PyConstants.DelTAtomTarget; } }
            
            private BaseBuilder.Member<PyDelTarget> target;

            public PyDelTarget Target { get { return target.Value; }
                
                set
                {
                    target.SetValue( value ?? throw new ArgumentNullException(nameof(value), "Target value can't be null."), this);
                }
            }
            
            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyDelTarget
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyDelTarget, TNode, TBuilder>(factory, ref this.target);
            }
            
            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyDelTarget
            {
                 this.target.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyDelTarget> GetTargetSlot()
            {
                return CreateMemberProxy<Builder, PyDelTarget>(this, (Builder node) => ref node.target);
            }

            /// <summary>Returns a new <see cref="PyDelTAtomTarget"/> instance. All members have to be set to non-null before this can be called.</summary>
            protected override PyDelTAtomTarget BuildImpl()
            {
                // With an origin the node is copied, so its original parentheses and copy tracking
                // are kept; the emitter path is used only for a builder started from scratch.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.target.GetValue(),
                        CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the target and the builder's comments are supplied,
                    // so the emitter must produce the parentheses itself.
                    return PyEmit.Instance.DelTAtomTarget(
                        this.target.GetValue(),
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts the emitter's null-argument error into the builder's missing-member
                    // error when Target was never set.
                    throw GetMissingMemberException(e);
                }
            }

        } // Builder
        
    } // PyDelTAtomTarget

    /// <summary>
    /// The PyDelTAtomTargets node
    /// </summary>
    public abstract class PyDelTAtomTargets : PyDelTAtom
    {
        /// <summary>
        /// The node name
        /// </summary>
        public new const string NodeName = "DelTAtomTargets";
        
        /// <summary>
        /// Child of the <see cref="PyDelTAtomTargets"/> node, corresponding to its DelTargets member
        /// </summary>
        public readonly Option<PyDelTargets> DelTargets;
        
        /// <summary>
        /// Subclasses implement the actual copy; a null delTargets means keep the current value,
        /// while an Option without a value clears it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract PyDelTAtomTargets CopyDelTAtomTargets(
            Option<PyDelTargets>? delTargets,
            ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The inner list of targets is optional, so an empty delete tuple or list is represented
        /// without a child.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTargets(Option<PyDelTargets> delTargets, int __filler)
                : base(0)
        {
            this.DelTargets = delTargets;
        }
        
        /// <summary>
        /// Creates a regular, non-error node; no null check applies because the member is an
        /// Option.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTargets(ref LocationInfo locationInfo, Option<PyDelTargets> delTargets)
                : base(ref locationInfo, false)
        {
            this.DelTargets = delTargets;
        }
        
        /// <summary>Internal constructor that creates an error node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTargets(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        /// <summary>Internal constructor that creates an error node from error text.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTargets(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>Internal constructor that creates an empty error node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTargets(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        
        /// <summary>Internal constructor that creates an error node from an atom.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTAtomTargets(PlainAtom node) : base(node) { }

        /// <summary>
        /// Returns a copy of this PyDelTAtomTargets. Any provided argument will replace the corresponding member in the copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyDelTAtomTargets Copy(
            Option<PyDelTargets>? delTargets = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The defaulted nullable Option lets callers distinguish "not given" from "given as
            // empty" when copying.
            return CopyDelTAtomTargets(delTargets, trackerTokenSource);
        }
        
        /// <summary>Gets the name of the node.</summary>
        public override string GetName() { return DelTargets.HasValue ? DelTargets.Value.GetName() : null; }

    } // PyDelTAtomTargets
    
} // Snowflake.SnowConvert.Python.AST
