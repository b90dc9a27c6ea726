/*
 * Wraps exactly one clear clause as an immutable column-option node in the syntax tree. The
 * internal constructors validate the child. Copy and Replace create new nodes through
 * OrasEmit.Instance, and the nested Builder gathers the child, or a nested builder for it, before
 * passing it to OrasEmit in BuildImpl. Traversal sees the clause in the single slot at index 0.
 * The exported Serializer stores and restores that one child. Error variants hold only a location
 * or raw text, and the lazily created Factory produces those error nodes and Builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Miberia.Ora.Script.Ast
{
    public class OrasColumnClearOption : OrasColumnOption
    {
        /// <summary>
        /// Declared with new so that this type reports its own node name instead of the base class
        /// constant.
        /// </summary>
        public new const string NodeName = "ColumnClearOption";
        private static NodeFactory factory = null;
        /// <summary>
        /// Serializer.Key returns this value to mark this node type in serialized output; it is
        /// only an identifier.
        /// </summary>
        private const long uniqueKey = 639276724017960190L;

        /// <summary>
        /// The only child; only the constructors that receive a clear clause assign it, so error
        /// nodes leave it null.
        /// </summary>
        public readonly OrasClearClause Clear;
        /// <summary>
        /// MemberValidation returns true or throws, so the conditional always forwards clear
        /// unchanged to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnClearOption(OrasClearClause clear) : this(MemberValidation(clear) ? clear : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasClearClause clear)
        {
			// Because there is one member, the result is either "Clear" or null, and null means
			// the check passed.
			var paramMissing = clear == null ? "Clear" : null;
            if (paramMissing != null)
                throw new ArgumentNullException(paramMissing, "OrasColumnClearOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int exists only to tell this overload apart from the validating one; it skips
        /// validation so that deserialization can call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnClearOption(OrasClearClause clear, int __filler) : base(0)
        {
            this.Clear = clear;
        }

        /// <summary>
        /// Validates like the plain constructor and also keeps the source location, passing false
        /// so the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnClearOption(OrasClearClause clear, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clear) ? clear : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasColumnClearOption(ref Zenletia.Common.AST.LocationInfo locationInfo, OrasClearClause clear) : base(ref locationInfo, false)
        {
            this.Clear = clear;
        }
        /// <summary>
        /// Location-only form with a caller-chosen error flag and no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnClearOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text tokens; used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnClearOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Location-only error node: the base gets true as the error flag and Clear stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnClearOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OrasColumnClearOption(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Matches Builder.TypeId so that builders and nodes of this kind agree on the type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (OrasConstants.ColumnClearOption); } }

        /// <summary>
        /// Index 0 yields Clear, and every other index throws ArgumentException, consistent with
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) 
        {
            if (index == 0)
                return slot.Fill((Zenletia.Common.AST.ICompound) Clear);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

    	/// <summary>
    	/// Created on the first access and reused after that.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OrasColumnClearOption, OrasColumnClearOption.Builder> Factory {
            get {
				if (factory == null) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Unlike the alias and format options, this Copy takes no text argument; the child is
        /// copied with the token source only, rebuilt through OrasEmit, and TrackCopy then receives
        /// the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasColumnClearOption Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OrasColumnClearOption __copied__ = OrasEmit.Instance.CreateColumnClearOption(
				clear:Clear.Copy(trackerTokenSource:trackerTokenSource)
			);
			this.TrackCopy(__copied__, trackerTokenSource);
			return __copied__;
		}

        /// <summary>
        /// Applies ctx to the child and wraps the result in a new node, leaving this node
        /// untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
			return OrasEmit.Instance.CreateColumnClearOption(
				clear:ctx.Apply(Clear)
			);
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasColumnClearOption, OrasColumnClearOption.Builder>
        {
            protected override OrasColumnClearOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OrasColumnClearOption(ref location);
            }

            protected override OrasColumnClearOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OrasColumnClearOption( text);
            }

            public override OrasColumnClearOption.Builder CreateBuilder(OrasColumnClearOption node)
            {
                return new OrasColumnClearOption.Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OrasColumnClearOption>
        {

            public override long Key { get { return Miberia.Ora.Script.Ast.OrasColumnClearOption.uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject reads it back in the same order.
            /// </summary>
            protected override void WriteChildren(OrasColumnClearOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {   
			    ctx.Write(node.Clear);
            }

            /// <summary>
            /// Goes through the filler constructor, so the deserialized child is not null-checked.
            /// </summary>
            protected override OrasColumnClearOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
				return new OrasColumnClearOption((OrasClearClause)ctx.Read(), 0);
			}
        }
    
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OrasColumnClearOption>
        {
            /// <summary>
            /// Copies the child from origin when one is given, so an edit can start from an
            /// existing node.
            /// </summary>
            public Builder(OrasColumnClearOption origin = null) : base(origin)
            {
                if (origin != null) {
					clear.Value = origin.Clear;
                }
            }

            public override int TypeId { get { return OrasConstants.ColumnClearOption; } }
    
            private Zenletia.Common.AST.BaseBuilder.Member<OrasClearClause> clear;
            public OrasClearClause Clear { 
                get { 
                    return this.clear.Value;
                }
                set { 
                    // A null assignment throws at once instead of failing later, at Build time.
                    this.clear.SetValue(value ?? throw new System.ArgumentNullException("value", "Clear value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets or creates, through factory, a nested builder for the clear member so the child
            /// can be edited in place.
            /// </summary>
            public TBuilder GetClearBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasClearClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.clear);
            }
            /// <summary>
            /// Attaches an already existing builder for the child.
            /// </summary>
            public void SetClearBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : OrasClearClause{
                this.clear.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the clear member by reference through the lambda, so it can read
            /// and write it on this builder.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OrasClearClause> GetClearSlot() { 
                return CreateMemberProxy(this, (builder) => ref builder.clear);
            }
    
        	[ExcludeFromCodeCoverage]
            protected override OrasColumnClearOption BuildImpl()
            {
                // If a nested builder is attached, its Build result is used; otherwise the stored
                // value is used. An ArgumentNullException raised along the way is rethrown through
                // GetMissingMemberException.
                try {
                    return OrasEmit.Instance.ColumnClearOption(
			        			clear:clear.Builder?.Build() ?? this.clear.Value
			        		);
                } catch (System.ArgumentNullException missingMember) {
                    throw GetMissingMemberException(missingMember);
                }
            }
        }
    }
}
