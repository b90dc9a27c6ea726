/*
 * Wraps exactly one format clause as an immutable column-option node in the syntax tree.
 * Construction is validated in the internal constructors, Copy and Replace produce new nodes
 * through OrasEmit.Instance, and the nested Builder gathers the child and hands it to OrasEmit in
 * BuildImpl. The clause is the only traversal slot, at index 0. The exported Serializer writes it
 * out and reads it back to rebuild the node. Error variants carry just a location or raw text, and
 * the Factory, created on first use, creates them along with Builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Miberia.Ora.Script.Ast
{
    public class OrasColumnFormatOption : OrasColumnOption
    {
        /// <summary>
        /// Uses new so that this type exposes its own node name in place of the base class
        /// constant.
        /// </summary>
        public new const string NodeName = "ColumnFormatOption";
        private static NodeFactory factory = null;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized form; it
        /// serves only as a tag.
        /// </summary>
        private const long uniqueKey = 639276724017961265L;

        /// <summary>
        /// The only child; only the constructors that take a format clause set it, so error nodes
        /// keep it null.
        /// </summary>
        public readonly OrasFormatClause Format;
        /// <summary>
        /// Since MemberValidation throws or returns true, the conditional always forwards format as
        /// is to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnFormatOption(OrasFormatClause format) : this(MemberValidation(format) ? format : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasFormatClause format)
        {
			// With one member, the result is either "Format" or null, and null means no member is
			// missing.
			var paramMissing = format == null ? "Format" : null;
            if (paramMissing != null)
                throw new ArgumentNullException(paramMissing, "OrasColumnFormatOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only distinguishes this overload from the validating one; no null check is done
        /// here, which lets the serializer use it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnFormatOption(OrasFormatClause format, int __filler) : base(0)
        {
            this.Format = format;
        }

        /// <summary>
        /// Performs the same null check and also stores the source location, passing false so the
        /// node counts as valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasColumnFormatOption(OrasFormatClause format, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(format) ? format : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasColumnFormatOption(ref Zenletia.Common.AST.LocationInfo locationInfo, OrasFormatClause format) : base(ref locationInfo, false)
        {
            this.Format = format;
        }
        /// <summary>
        /// Location-only form where the caller picks the error flag; no child is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasColumnFormatOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text tokens, as requested by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnFormatOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Location-only error node: true goes to the base as the error flag and Format stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasColumnFormatOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OrasColumnFormatOption(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must match Builder.TypeId so that nodes and builders share one type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (OrasConstants.ColumnFormatOption); } }

        /// <summary>
        /// Index 0 fills the slot with Format, and any other index throws ArgumentException,
        /// matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) 
        {
            if (index == 0)
                return slot.Fill((Zenletia.Common.AST.ICompound) Format);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

    	/// <summary>
    	/// Built on the first call and cached for every call after that.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OrasColumnFormatOption, OrasColumnFormatOption.Builder> Factory {
            get {
				if (factory == null) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Copies Format with the given text and token source, creates the node through OrasEmit,
        /// and then calls TrackCopy on the original with the copy and the same token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasColumnFormatOption Copy(OrasLiteralExpr text = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OrasColumnFormatOption __copied__ = OrasEmit.Instance.CreateColumnFormatOption(
				format:Format.Copy(text:text, trackerTokenSource:trackerTokenSource)
			);
			this.TrackCopy(__copied__, trackerTokenSource);
			return __copied__;
		}

        /// <summary>
        /// The child goes through ctx.Apply and a new node wraps the result; the existing node is
        /// not changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
			return OrasEmit.Instance.CreateColumnFormatOption(
				format:ctx.Apply(Format)
			);
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasColumnFormatOption, OrasColumnFormatOption.Builder>
        {
            protected override OrasColumnFormatOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OrasColumnFormatOption(ref location);
            }

            protected override OrasColumnFormatOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OrasColumnFormatOption( text);
            }

            public override OrasColumnFormatOption.Builder CreateBuilder(OrasColumnFormatOption node)
            {
                return new OrasColumnFormatOption.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can find
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OrasColumnFormatOption>
        {

            public override long Key { get { return Miberia.Ora.Script.Ast.OrasColumnFormatOption.uniqueKey; } }

            /// <summary>
            /// Writes only the format child, in the order that CreateObject reads it.
            /// </summary>
            protected override void WriteChildren(OrasColumnFormatOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {   
			    ctx.Write(node.Format);
            }

            /// <summary>
            /// Calls the filler constructor, so the child read back is not checked for null.
            /// </summary>
            protected override OrasColumnFormatOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
				return new OrasColumnFormatOption((OrasFormatClause)ctx.Read(), 0);
			}
        }
    
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OrasColumnFormatOption>
        {
            /// <summary>
            /// Starts from the given node's child when an origin is passed; otherwise the member is
            /// empty until it is set.
            /// </summary>
            public Builder(OrasColumnFormatOption origin = null) : base(origin)
            {
                if (origin != null) {
					format.Value = origin.Format;
                }
            }

            public override int TypeId { get { return OrasConstants.ColumnFormatOption; } }
    
            private Zenletia.Common.AST.BaseBuilder.Member<OrasFormatClause> format;
            public OrasFormatClause Format { 
                get { 
                    return this.format.Value;
                }
                set { 
                    // Rejects null on assignment rather than later, at Build time.
                    this.format.SetValue(value ?? throw new System.ArgumentNullException("value", "Format value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets or creates, through factory, a nested builder for the format member so the
            /// child can be edited in place.
            /// </summary>
            public TBuilder GetFormatBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasFormatClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.format);
            }
            /// <summary>
            /// Attaches an existing builder for the child in place of a fixed value.
            /// </summary>
            public void SetFormatBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : OrasFormatClause{
                this.format.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the format member on this
            /// builder.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OrasFormatClause> GetFormatSlot() { 
                return CreateMemberProxy(this, (builder) => ref builder.format);
            }
    
        	[ExcludeFromCodeCoverage]
            protected override OrasColumnFormatOption BuildImpl()
            {
                // Any ArgumentNullException from fetching the member or creating the node is
                // rethrown as the exception from GetMissingMemberException.
                try {
                    return OrasEmit.Instance.ColumnFormatOption(
			        			format:this.format.GetValue()
			        		);
                } catch (System.ArgumentNullException missingMember) {
                    throw GetMissingMemberException(missingMember);
                }
            }
        }
    }
}
