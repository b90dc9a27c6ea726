/*
 * Wraps exactly one alias clause as an immutable column-option node in the syntax tree. Nodes come
 * from the validating internal constructors, from OrasEmit.Instance during Copy and Replace, or
 * from the nested Builder, which collects the child and passes it to OrasEmit in BuildImpl. Tree
 * walkers reach the child through the single slot at index 0. The exported Serializer writes and
 * reads that same child, so a round trip restores the node. Error variants carry only a location
 * or raw text and leave Alias unset; the lazily created Factory makes those error nodes and
 * Builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Miberia.Ora.Script.Ast
{
    public class OrasColumnAliasOption : OrasColumnOption
    {
        /// <summary>
        /// Hidden with new so that this type reports its own node name instead of the base class
        /// constant.
        /// </summary>
        public new const string NodeName = "ColumnAliasOption";
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data; the value is only
        /// an identifier.
        /// </summary>
        private const long uniqueKey = 639276724017959146L;

        /// <summary>
        /// The only child; it is assigned just in the constructors that take an alias, so error
        /// nodes built from a location or text keep it null.
        /// </summary>
        public readonly OrasAliasClause Alias;
        /// <summary>
        /// Validating entry point: MemberValidation either throws or returns true, so the
        /// conditional always passes alias through unchanged before chaining to the filler
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnAliasOption(OrasAliasClause alias) : this(MemberValidation(alias) ? alias : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasAliasClause alias)
        {
			// With a single member, the missing name is either "Alias" or null, and null means
			// nothing is missing.
			var paramMissing = alias == null ? "Alias" : null;
            if (paramMissing != null)
                throw new ArgumentNullException(paramMissing, "OrasColumnAliasOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only separates this overload from the validating one; it stores alias without
        /// any null check, which lets the Serializer rebuild nodes from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnAliasOption(OrasAliasClause alias, int __filler) : base(0)
        {
            this.Alias = alias;
        }

        /// <summary>
        /// Same null check as the plain constructor, but it also records the source location and
        /// passes false so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnAliasOption(OrasAliasClause alias, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alias) ? alias : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasColumnAliasOption(ref Zenletia.Common.AST.LocationInfo locationInfo, OrasAliasClause alias) : base(ref locationInfo, false)
        {
            this.Alias = alias;
        }
        /// <summary>
        /// Location-only form with an explicit error flag; no child is stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnAliasOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text tokens; NodeFactory calls this when parsing yields text
        /// instead of a clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnAliasOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Location-only error node: the base receives true as the error flag and Alias stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnAliasOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OrasColumnAliasOption(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must equal Builder.TypeId so that nodes and builders of this kind share one type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (OrasConstants.ColumnAliasOption); } }

        /// <summary>
        /// Generic traversal sees the child here: index 0 fills the slot with Alias, and any other
        /// index throws ArgumentException, which keeps it consistent with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) 
        {
            if (index == 0)
                return slot.Fill((Zenletia.Common.AST.ICompound) Alias);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

    	/// <summary>
    	/// Created on the first read and then reused for every later call.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OrasColumnAliasOption, OrasColumnAliasOption.Builder> Factory {
            get {
				if (factory == null) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Deep copy: Alias is copied with the same text and token source, the new node is made
        /// through OrasEmit, and TrackCopy is then called on the original with the copy and the
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasColumnAliasOption Copy(OrasLiteralExpr text = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OrasColumnAliasOption __copied__ = OrasEmit.Instance.CreateColumnAliasOption(
				alias:Alias.Copy(text:text, trackerTokenSource:trackerTokenSource)
			);
			this.TrackCopy(__copied__, trackerTokenSource);
			return __copied__;
		}

        /// <summary>
        /// Passes the child through ctx.Apply and builds a fresh node from the result, so the
        /// current node itself is never modified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
			return OrasEmit.Instance.CreateColumnAliasOption(
				alias:ctx.Apply(Alias)
			);
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasColumnAliasOption, OrasColumnAliasOption.Builder>
        {
            protected override OrasColumnAliasOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OrasColumnAliasOption(ref location);
            }

            protected override OrasColumnAliasOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OrasColumnAliasOption( text);
            }

            public override OrasColumnAliasOption.Builder CreateBuilder(OrasColumnAliasOption node)
            {
                return new OrasColumnAliasOption.Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export lets the serialization framework discover this class as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OrasColumnAliasOption>
        {

            public override long Key { get { return Miberia.Ora.Script.Ast.OrasColumnAliasOption.uniqueKey; } }

            /// <summary>
            /// Only the one child is written, and CreateObject must read it back in the same order.
            /// </summary>
            protected override void WriteChildren(OrasColumnAliasOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {   
			    ctx.Write(node.Alias);
            }

            /// <summary>
            /// Uses the filler constructor, so no null check runs on a child read from serialized
            /// data.
            /// </summary>
            protected override OrasColumnAliasOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
				return new OrasColumnAliasOption((OrasAliasClause)ctx.Read(), 0);
			}
        }
    
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OrasColumnAliasOption>
        {
            /// <summary>
            /// When an origin is given, its child is copied in so callers only set what changes;
            /// without one the member starts empty.
            /// </summary>
            public Builder(OrasColumnAliasOption origin = null) : base(origin)
            {
                if (origin != null) {
					alias.Value = origin.Alias;
                }
            }

            public override int TypeId { get { return OrasConstants.ColumnAliasOption; } }
    
            private Zenletia.Common.AST.BaseBuilder.Member<OrasAliasClause> alias;
            public OrasAliasClause Alias { 
                get { 
                    return this.alias.Value;
                }
                set { 
                    // Null is rejected when assigned rather than later, at Build time.
                    this.alias.SetValue(value ?? throw new System.ArgumentNullException("value", "Alias value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets or creates a nested builder for the alias member through factory, so the child
            /// can be edited in place.
            /// </summary>
            public TBuilder GetAliasBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasAliasClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.alias);
            }
            /// <summary>
            /// Attaches an existing builder for the child in place of a fixed value.
            /// </summary>
            public void SetAliasBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : OrasAliasClause{
                this.alias.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the alias member directly on
            /// this builder.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OrasAliasClause> GetAliasSlot() { 
                return CreateMemberProxy(this, (builder) => ref builder.alias);
            }
    
        	[ExcludeFromCodeCoverage]
            protected override OrasColumnAliasOption BuildImpl()
            {
                // An ArgumentNullException raised while fetching the member or creating the node
                // is rethrown as the exception from GetMissingMemberException.
                try {
                    return OrasEmit.Instance.ColumnAliasOption(
			        			alias:this.alias.GetValue()
			        		);
                } catch (System.ArgumentNullException missingMember) {
                    throw GetMissingMemberException(missingMember);
                }
            }
        }
    }
}
