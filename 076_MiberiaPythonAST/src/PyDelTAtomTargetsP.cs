/*
 * Represents a parenthesized delete target as a syntax node with required Lpar and Rpar
 * punctuators around an optional PyDelTargets. That optional member is held by the
 * PyDelTAtomTargets base class. The validating constructors check only the two parentheses,
 * because the inner targets may be absent. GetSlot, Replace and the Serializer all handle the
 * children in the order Lpar, DelTargets, Rpar, and the optional member fills its own slot and
 * serializes itself. The Builder edits only DelTargets, prefers a pending child builder over a
 * stored value, and rebuilds either by copying the origin or by calling PyEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public  class PyDelTAtomTargetsP : PyDelTAtomTargets
    {
    
        [FirstAttribute]
        public readonly PyPunctuator Lpar;

        [LastAttribute]
        public readonly PyPunctuator Rpar;
    
        public const string NodeName = "DelTAtomTargetsP";
        private static NodeFactory factory;
        private const long uniqueKey = 637818994579581094L;
    
        /// <summary>
        /// MemberValidation throws on a null parenthesis before the filler constructor runs;
        /// delTargets is passed on unchecked because it is an Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTAtomTargetsP(PyPunctuator lpar, Option<PyDelTargets> delTargets, PyPunctuator rpar) 
            :this(MemberValidation(lpar, rpar)?lpar:null, delTargets, rpar,0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar) 
        {
            // Lpar is checked first, so a node missing both parentheses reports "Lpar".
            var memberError = null == lpar ? "Lpar" : null == rpar ? "Rpar" : null;
            if (null != memberError)
                throw new ArgumentNullException(memberError, "PyDelTAtomTargetsP must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Skips validation; the int parameter only picks this overload, which the deserializer
        /// uses. The delTargets Option goes to the base constructor, which owns the DelTargets
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDelTAtomTargetsP(PyPunctuator lpar, Option<PyDelTargets> delTargets, PyPunctuator rpar, int __filler) :

                    base(delTargets,0)
		{
            this.Lpar = lpar;
            this.Rpar = rpar;
		}
    
        [ExcludeFromCodeCoverage]
        internal PyDelTAtomTargetsP(PyPunctuator lpar, Option<PyDelTargets> delTargets, PyPunctuator rpar, ref LocationInfo locationInfo) 
            :this(ref locationInfo, MemberValidation(lpar, rpar)?lpar:null, delTargets, rpar)
        {
        }
    
        /// <summary>
        /// Location-aware variant that hands delTargets to the base location constructor instead of
        /// an error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDelTAtomTargetsP(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyDelTargets> delTargets, PyPunctuator rpar) : 
                base(ref locationInfo, delTargets)
        {
            this.Lpar = lpar;
            this.Rpar = rpar;
        }
    
        [ExcludeFromCodeCoverage]
        protected PyDelTAtomTargetsP(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal PyDelTAtomTargetsP(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// The error-node constructors never assign Lpar or Rpar, so both stay null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDelTAtomTargetsP(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected PyDelTAtomTargetsP(PlainAtom node) : base(node) {}
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.DelTAtomTargetsP; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Lpar);
            case 1:
                // Slot 1 delegates to the Option's own Fill instead of slot.Fill, which lets the
                // Option decide how an absent value occupies the slot.
                return DelTargets.Fill(ref slot);
            case 2:
                return slot.Fill(Rpar);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
    
        [ExcludeFromCodeCoverage]
        public new static Factory<PyDelTAtomTargetsP,Builder> Factory { get
        {
            return factory ?? (factory = new NodeFactory());
        }}
        /// <summary>
        /// Lets code that holds a PyDelTAtomTargets copy it without knowing the subtype; the result
        /// is still a PyDelTAtomTargetsP.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyDelTAtomTargets CopyDelTAtomTargets(Option<PyDelTargets>? delTargets,ICopyTrackerTokenSource trackerTokenSource) => Copy(delTargets,trackerTokenSource);
        [ExcludeFromCodeCoverage]
        public PyDelTAtomTargetsP Copy(Option<PyDelTargets>? delTargets = null, ICopyTrackerTokenSource trackerTokenSource = null) 
        {
            // The parameter is a nullable Option: null keeps the current DelTargets, while any
            // supplied Option replaces it, including one whose HasValue is false. The parentheses
            // are always reused from this node.
            var newNode = PyEmit.Instance.CreateDelTAtomTargetsP(Lpar,(delTargets?? DelTargets),Rpar);
            TrackCopy(newNode,trackerTokenSource);
            return newNode;
        }
    
        /// <summary>
        /// Every child, the optional one included, passes through the replacer context before a new
        /// node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateDelTAtomTargetsP(ctx.Apply(Lpar), ctx.Apply(DelTargets), ctx.Apply(Rpar));
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyDelTAtomTargetsP,Builder> 
		{
	
			protected override PyDelTAtomTargetsP CreateErrorNode(ref LocationInfo location) => new PyDelTAtomTargetsP(ref location);
			protected override PyDelTAtomTargetsP CreateErrorNode(Sequence<PlainAtom> text) => new PyDelTAtomTargetsP(text);
            public override Builder CreateBuilder(PyDelTAtomTargetsP node) => new Builder(node);
		}
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDelTAtomTargetsP>
        {
	
            public override long Key { get { return PyDelTAtomTargetsP.uniqueKey; } }
	
            protected override void WriteChildren(PyDelTAtomTargetsP node,SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                // The optional member writes itself between the two punctuators, so CreateObject
                // must read it with Option.Read at the same position.
                node.DelTargets.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
	
            protected override PyDelTAtomTargetsP CreateObject(SerializerContext ctx) 
            {
                // Arguments are evaluated left to right, so the reads happen in the order Lpar,
                // DelTargets, Rpar, matching WriteChildren.
                var node = new PyDelTAtomTargetsP((PyPunctuator)ctx.Read(),Option<PyDelTargets>.Read(ctx),(PyPunctuator)ctx.Read(),0);
                return node;
            }
        }
		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<PyDelTAtomTargetsP>
		{
			/// <summary>
			/// Only the inner targets are editable here; the parentheses come from the origin.
			/// </summary>
			private BaseBuilder.Member<PyDelTargets> delTargets;
	
			public Builder(PyDelTAtomTargetsP origin = null) : base(origin)
			{
		        if(null!=origin)
                {
                // The origin's targets are copied only when present. The other branch just reads
                // the member and discards the result, so an origin without targets leaves the
                // member unset.
                _ = origin.DelTargets.HasValue ? delTargets.Value = origin.DelTargets.Value : delTargets.Value;
                }
			}
	
			public override int TypeId => PyConstants.DelTAtomTargetsP;
	        /// <summary>
	        /// Unlike the required Slices setter in PyBracedSlices, this setter accepts null
	        /// because the targets are optional.
	        /// </summary>
	        public new PyDelTargets DelTargets { get => delTargets.Value; set => delTargets.SetValue(value, this); }
			/// <summary>
			/// Retrieve an <see cref="IAstBuilder"/> mirroring the current state of the <see cref="DelTargets"/> node.
			/// The resulting builder can be modified and then assigned to the Builder using <see cref="SetDelTargetsBuilder"/>.
			/// If the member is modified in any way, this node will be regarded as modified.
			/// This operation can be used with optionals and lists to alter, add, or remove elements.
			///</summary>
			public TBuilder GetDelTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :PyDelTargets
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
				return GetBuilder<PyDelTargets, TNode, TBuilder>(factory, ref delTargets);
            }
	
			/// <summary>
			/// Retrieve an <see cref="PyDelTargets.Builder"/> mirroring the current state of the <see cref="DelTargets"/> node.
			/// The resulting builder can be modified and then assigned to the Builder using <see cref="SetDelTargetsBuilder"/>.
			/// If the member is modified in any way, this node will be regarded as modified.
			/// This operation can be used with optionals and lists to alter, add, or remove elements.
			///</summary>
			public PyDelTargets.Builder GetDelTargetsBuilder() => GetDelTargetsBuilder(PyDelTargets.Factory);
			/// <summary>
			///  Assigns a builder for the <see cref="DelTargets"/> member. 
			///</summary>
		    public void SetDelTargetsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyDelTargets
            {
                delTargets.SetBuilder(builder, this);
            }
	
			/// <summary>
			/// Retrieve a proxy for the  <see cref="DelTargets"/> member. 
			/// </summary>
    		public MemberProxy<PyDelTargets> GetDelTargetsSlot() => CreateMemberProxy(this, static builder => ref builder.delTargets);
			protected override PyDelTAtomTargetsP BuildImpl()
			{
                // A pending child builder wins: if one exists, its Build result is used, and the
                // stored value is used only otherwise. The result is wrapped with Option.New and
                // passed to the origin's Copy, which keeps the origin's parentheses.
                if (Origin != null) return Origin.Copy(Option.New(delTargets.Builder?.Build()??delTargets.Value), CopyTrackerToken);

				try 
				{
					// Without an origin, PyEmit creates the node from the resolved targets and the
					// builder's Comments; any ArgumentNullException becomes the builder's
					// missing-member exception.
					return PyEmit.Instance.DelTAtomTargetsP(delTargets.Builder?.Build()??delTargets.Value, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
    }
}
