/*
 * Defines the syntax-tree node for a labeled JavaScript statement: an identifier, a colon
 * punctuator and the statement it labels. Public and internal constructors reject null members
 * before chaining to protected constructors that only assign. The serializer goes straight to the
 * non-checking filler constructor. Children are exposed, written, read and replaced in the order
 * label, colon, statement. `Builder` lets the label and statement be changed, while the colon is
 * never taken from the builder. It builds either by copying an origin node, which keeps unset
 * parts, or through `JSEmit` for a fresh node.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using NodeFactory = Zenletia.Common.AST.Factory<Zenletia.JavaScript.AST.JSLabeledStat, Zenletia.JavaScript.AST.JSLabeledStat.Builder>;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SerializationComponentModel = System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSLabeledStat: JSStat
    {
        public readonly JSIdent Label;
        /// <summary>
        /// Reused unchanged by `Copy`, since no parameter can replace it.
        /// </summary>
        public readonly JSPunctuator Colon;
        public readonly JSStat Stat;
        
        public const string NodeName = "LabeledStat";
        
        /// <summary>
        /// Validation runs inside the argument list so it happens before the chained constructor;
        /// it throws or returns true, so `label` always passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSLabeledStat(JSIdent label, JSPunctuator colon, JSStat stat)
            : this(MemberValidation(label, colon, stat) ? label : null, colon, stat, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSIdent label, JSPunctuator colon, JSStat stat)
        {
            // Names only the first null member in the order label, colon, statement, using
            // `JSStat.NodeName` for the statement.
            var missing =  label == null ? "Label" : colon == null ? "Colon" : stat == null ? JSStat.NodeName : null;
            if (missing != null) throw new ArgumentNullException(missing, "JSLabeledStat must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; nothing here
        /// checks for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSLabeledStat(JSIdent label, JSPunctuator colon, JSStat stat, int __filler)
            : base(0)
        {
            Label = label;
            Colon = colon;
            Stat = stat;
            
        }
                                                        
        [ExcludeFromCodeCoverage]
        internal JSLabeledStat(JSIdent label, JSPunctuator colon, JSStat stat, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(label, colon, stat) ? label : null, colon, stat) { }

        /// <summary>
        /// The `false` flag marks a well-formed located node, in contrast to the error constructors
        /// that follow.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSLabeledStat(ref LocationInfo locationInfo, JSIdent label, JSPunctuator colon, JSStat stat)
            :base (ref locationInfo, false)
        {
            Label = label;
            Colon = colon;
            Stat = stat;
            
        }
                                                
        [ExcludeFromCodeCoverage]
        protected JSLabeledStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal JSLabeledStat(Sequence<PlainAtom> text)
            :base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal JSLabeledStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected JSLabeledStat(PlainAtom node)
            :base(node) {}
                          	
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return JSConstants.LabeledStat; } }
		
		/// <summary>
		/// Slot 0 is the label, 1 the colon, 2 the statement; any other index throws, consistent
		/// with `SlotCount` of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index) {
            case 0: return slot.Fill(Label); 
            case 1: return slot.Fill(Colon); 
            case 2: return slot.Fill(Stat); 
            default: throw new ArgumentException("Index out of bounds");
            }
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		
		/// <summary>
		/// Created on first use and cached in the static `factory` field below.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<JSLabeledStat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<JSLabeledStat, Builder>
		{
			protected override JSLabeledStat CreateErrorNode(ref LocationInfo location)
				{ return new JSLabeledStat(ref location); }
            protected override JSLabeledStat CreateErrorNode(Sequence<PlainAtom> text)
                { return new JSLabeledStat(text); }
			public override Builder CreateBuilder(JSLabeledStat node)
				{ return new Builder(node); }
		}                        	
		
        private static Factory<JSLabeledStat, Builder> factory;

        /// <summary>
        /// Each null argument keeps the existing child; for example, `Copy(stat: s)` yields a node
        /// with the old label and colon and statement `s`, then records the copy via `TrackCopy`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSLabeledStat Copy(JSIdent label = null, JSStat stat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var rslt = JSEmit.Instance
                .CreateLabeledStat(label ?? Label, Colon, stat ?? Stat);
            TrackCopy(rslt, trackerTokenSource);
            return rslt;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            JSEmit.Instance.CreateLabeledStat(ctx.Apply(Label), ctx.Apply(Colon), ctx.Apply(Stat));
        

        private const long uniqueKey = 635931956086977757;                
		[ExcludeFromCodeCoverage]
		[SerializationComponentModel.Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<JSLabeledStat>
		{
			public override long Key { get { return uniqueKey; } }			
			                                                                      
            /// <summary>
            /// Order here must match the three reads in `CreateObject`: label, colon, statement.
            /// </summary>
            protected override void WriteChildren(JSLabeledStat node, SerializerContext ctx)
			{
			    ctx.Write(node.Label);
			    ctx.Write(node.Colon);
			    ctx.Write(node.Stat);
			}
			                                                                                     			
			protected override JSLabeledStat CreateObject(SerializerContext ctx)
			{
			    // The casts fail if the stream's children are of other types; null children pass
			    // because the filler constructor does not validate.
			    var rslt = new JSLabeledStat(
			        (JSIdent) ctx.Read(), 
			        (JSPunctuator) ctx.Read(), 
			        (JSStat) ctx.Read(), 0
			        );
				return rslt;
			}
		}
		        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSLabeledStat>
        {
			/// <summary>
			/// Held as a plain field, unlike the statement, so the label has no nested-builder
			/// support and setting it calls `SetModified` directly.
			/// </summary>
			JSIdent label;
			Member<JSStat> stat;
            
			public Builder(JSLabeledStat origin = null) : base (origin)
			{
				if (origin != null) {
					label = origin.Label;
					stat.Value = origin.Stat;
				}
			}

            public override int TypeId { get { return JSConstants.LabeledStat; } }
			public JSIdent Label
			{
				get { return label; }
				// Null is refused only for a fresh builder. With an origin, null is accepted and
				// `BuildImpl` passes it to `Copy`, which falls back to the origin's label.
				set
				{
				    if (Origin == null && value == null) 
				        throw new ArgumentNullException("value", "Label value can't be null.");
					label = value;
					SetModified();
				}	
			}
			public JSStat Stat
			{
				get { return stat.Value; }
				// Null is always refused here, with or without an origin.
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
            /// With an origin, `Copy` rebuilds from the current label and statement, keeping the
            /// origin's colon. Without one, `JSEmit` creates the node; a label never set stays
            /// null, and the resulting `ArgumentNullException` is rethrown via
            /// `GetMissingMemberException`.
            /// </summary>
            protected override JSLabeledStat BuildImpl()
            {
                if (Origin != null) return Origin.Copy(label, stat.GetValue(), CopyTrackerToken); 
                try { 
                    return JSEmit.Instance.LabeledStat( 
                        label, 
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
