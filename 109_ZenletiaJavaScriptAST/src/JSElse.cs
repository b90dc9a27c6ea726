/*
 * Defines the syntax-tree node for a JavaScript `else` clause, made of the `else` keyword and the
 * statement that follows it. Public and internal constructors check both members for null before
 * chaining to protected constructors that only assign. The serializer and the protected filler
 * constructor skip that check. `GetSlot` and `SlotCount` expose the children by position as 0 =
 * keyword and 1 = statement. The serializer, `Replace` and `Copy` all keep that same order.
 * `Builder` edits only the statement and builds either by copying an origin node or through
 * `JSEmit`.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using NodeFactory = Zenletia.Common.AST.Factory<Zenletia.JavaScript.AST.JSElse, Zenletia.JavaScript.AST.JSElse.Builder>;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SerializationComponentModel = System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSElse: JSCompound
    {
        /// <summary>
        /// The `else` keyword token; no `Copy` or `Builder` path replaces it, so edited nodes reuse
        /// the original keyword.
        /// </summary>
        public readonly JSKeyword Else;
        public readonly JSStat Stat;
        
        public const string NodeName = "Else";
        
        [ExcludeFromCodeCoverage]
        internal JSElse(JSKeyword @else, JSStat stat)
            : this(MemberValidation(@else, stat) ? @else : null, stat, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @else, JSStat stat)
        {
            // Reports only the first null member, checked keyword first, so with both null the
            // exception names "Else" (the `NodeName` value) rather than "Stat".
            var missing =  @else == null ? NodeName : stat == null ? "Stat" : null;
            if (missing != null) throw new ArgumentNullException(missing, "JSElse must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this overload apart from the validating internal
        /// one. Callers reaching it, such as the serializer, get no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSElse(JSKeyword @else, JSStat stat, int __filler)
            : base(0)
        {
            Else = @else;
            Stat = stat;
            
        }
                                                        
        [ExcludeFromCodeCoverage]
        internal JSElse(JSKeyword @else, JSStat stat, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@else, stat) ? @else : null, stat) { }

        /// <summary>
        /// Passes `false` to the base, marking a well-formed node with a location, unlike the error
        /// constructors below, which pass `true` or raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSElse(ref LocationInfo locationInfo, JSKeyword @else, JSStat stat)
            :base (ref locationInfo, false)
        {
            Else = @else;
            Stat = stat;
            
        }
                                                
        [ExcludeFromCodeCoverage]
        protected JSElse(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal JSElse(Sequence<PlainAtom> text)
            :base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal JSElse(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected JSElse(PlainAtom node)
            :base(node) {}
                          	
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return JSConstants.Else; } }
		
		/// <summary>
		/// Index 0 gives the keyword and 1 the statement; any other index throws, matching
		/// `SlotCount` of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    if (index == 0) return slot.Fill(Else);
		    else if (index == 1) return slot.Fill(Stat);
		    else throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		
		/// <summary>
		/// The factory is created on first access and then cached in the static `factory` field.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<JSElse, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<JSElse, Builder>
		{
			protected override JSElse CreateErrorNode(ref LocationInfo location)
				{ return new JSElse(ref location); }
            protected override JSElse CreateErrorNode(Sequence<PlainAtom> text)
                { return new JSElse(text); }
			public override Builder CreateBuilder(JSElse node)
				{ return new Builder(node); }
		}                        	
		
        private static Factory<JSElse, Builder> factory;

        /// <summary>
        /// A null `stat` keeps the current statement, so `Copy()` with no arguments yields a new
        /// node with the same children, registered through `TrackCopy`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSElse Copy(JSStat stat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var rslt = JSEmit.Instance
                .CreateElse(Else, stat ?? Stat);
            TrackCopy(rslt, trackerTokenSource);
            return rslt;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            JSEmit.Instance.CreateElse(ctx.Apply(Else), ctx.Apply(Stat));
        

        private const long uniqueKey = 635931956086821504;                
		[ExcludeFromCodeCoverage]
		[SerializationComponentModel.Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<JSElse>
		{
			public override long Key { get { return uniqueKey; } }			
			                                                                      
            /// <summary>
            /// Children are written keyword first, then statement; `CreateObject` must read them
            /// back in exactly this order.
            /// </summary>
            protected override void WriteChildren(JSElse node, SerializerContext ctx)
			{
			    ctx.Write(node.Else);
			    ctx.Write(node.Stat);
			}
			                                                                                     			
			protected override JSElse CreateObject(SerializerContext ctx)
			{
			    // Uses the filler constructor, so a stream holding a null child produces a node
			    // without throwing.
			    var rslt = new JSElse(
			        (JSKeyword) ctx.Read(), 
			        (JSStat) ctx.Read(), 0
			        );
				return rslt;
			}
		}
		        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSElse>
        {
			/// <summary>
			/// The builder tracks only the statement; the keyword comes from the origin on copy or
			/// from `JSEmit` otherwise.
			/// </summary>
			Member<JSStat> stat;
            
			public Builder(JSElse origin = null) : base (origin)
			{
				// When editing an existing node, the statement starts as the origin's, so building
				// without changes reproduces it.
				if (origin != null) {
					stat.Value = origin.Stat;
				}
			}

            public override int TypeId { get { return JSConstants.Else; } }
			public JSStat Stat
			{
				get { return stat.Value; }
				set { stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this); }
			}
			public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: JSStat
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
				{ return GetBuilder(factory, ref stat); }
			
			public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: JSStat
				{ stat.SetBuilder(builder, this); }
			
			public MemberProxy<JSStat> GetStatSlot() { return CreateMemberProxy<Builder, JSStat>(this, builder => ref builder.stat); }

            /// <summary>
            /// With an origin, the node is copied with the current statement. Without one, `JSEmit`
            /// creates the node, and a missing statement's `ArgumentNullException` is rethrown
            /// through `GetMissingMemberException`.
            /// </summary>
            protected override JSElse BuildImpl()
            {
                if (Origin != null) return Origin.Copy(stat.GetValue(), CopyTrackerToken); 
                try { 
                    return JSEmit.Instance.Else( 
                        stat.GetValue(), 
                        Comments); 
                }
                catch (ArgumentNullException e) { 
                    throw GetMissingMemberException(e); 
                }
            }
 		}       
	}
}
