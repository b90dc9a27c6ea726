/*
 * Models a multi-load FILLER statement as a syntax-tree node that wraps exactly one
 * TdsCommonFiller child. Normal nodes come from constructors that validate the child, error nodes
 * come from the nested factory, and generic tree code reaches the child through a single slot.
 * Copy, Replace, the serializer and the builder each rebuild a node from that one child, so a new
 * member would have to be added to all of them.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using SnowFlake.Common.Script.Ast;

    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [Category("Multi Load", true, false)]
    [GrammarElement("FILLER", true, false)]
    public class TdsMLFiller : TdsStat, IMLoadAst, ITdsRemovableScriptStat
    {

        /// <summary>
        /// The only child; the validating constructors reject null, but the error-node constructors
        /// never assign it, so it stays null on error nodes.
        /// </summary>
        public readonly TdsCommonFiller Filler;
        [ExcludeFromCodeCoverage]
        protected internal TdsMLFiller(Sequence<PlainAtom> text) 
            : base(text) {}

        #region Auto-generated pieces
        
        /* This code is auto-generated. The code that follows should not be modified, any changes
         *  will be lost when running the generation process again. If there's anything missing,
         *  talk to the architecture group. */

        public const string NodeName = "MLFiller";


        [ExcludeFromCodeCoverage]
        internal  TdsMLFiller(TdsCommonFiller filler)
            : this(MemberValidation(filler) ? filler : null, 0)
        {
        }
	    /// <summary>
	    /// Runs inside the constructor initializer, before the base constructor, so a null filler
	    /// throws ArgumentNullException naming the Filler field; otherwise it returns true and the
	    /// caller's conditional passes the filler through unchanged.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    static bool MemberValidation(TdsCommonFiller filler)
	    {
		    string offender;
            if (filler == null) offender = nameof(TdsMLFiller.Filler);
		    else offender = null;
		    if (offender != null) throw new ArgumentNullException(offender, $"{nameof(TdsMLFiller)} must not contain null members.");
		    return true;
	    }

	    /// <summary>
	    /// The int exists only to give this overload a signature distinct from the validating one;
	    /// this path skips validation, which is why the serializer calls it with 0.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
        protected TdsMLFiller(TdsCommonFiller filler, int __filler)
		    : base(0)
        {
            Filler = filler;
        }

        [ExcludeFromCodeCoverage]
        internal  TdsMLFiller(TdsCommonFiller filler, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(filler) ? filler : null)
        {
        }
	    [ExcludeFromCodeCoverage]
        protected TdsMLFiller(ref LocationInfo locationInfo, TdsCommonFiller filler)
            : base(ref locationInfo, false)
        {
            Filler = filler;
        }




        /// <summary>
        /// Error-node constructors leave Filler unassigned; the location-only form fixes isError to
        /// true and is the one the factory uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLFiller(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLFiller(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdsMLFiller(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.MLFiller;
        /// <summary>
        /// Exposes the child to generic traversal as slot 0; any other index throws, which matches
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, 
			ref Slot slot)
        {
			if (index == 0)
			{
				return slot.Fill(this.Filler);
			}
			throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;


        /// <summary>
        /// Created on first access and then reused from this static field.
        /// </summary>
        static Factory<TdsMLFiller, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLFiller, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLFiller, Builder>
        {
            protected override TdsMLFiller CreateErrorNode(ref LocationInfo location)
                => new TdsMLFiller(ref location);
            protected override TdsMLFiller CreateErrorNode(Sequence<PlainAtom> text)
                => new TdsMLFiller(text);

            public override Builder CreateBuilder(TdsMLFiller node)
                => new Builder(node);
        }

        /// <summary>
        /// Null arguments are handed on to Filler.Copy, which decides what to keep; the new node
        /// wraps that copy, and TrackCopy then links it to this node through the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLFiller Copy(bool? point = null,
            TdsLiteral fieldName = null,
            TdsStartPosition startPosition = null,
            TdsDataType dataType = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreateMLFiller(
                Filler.Copy(point, fieldName, startPosition, dataType, trackerTokenSource));
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Builds a fresh node around whatever the context substitutes for the child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLFiller(
    ctx.Apply(this.Filler));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLFiller>
        {
            public override long Key => TdsMLFiller.uniqueKey;

            /// <summary>
            /// Writes exactly one child, and CreateObject reads exactly one back, so both must keep
            /// the same order; a value read back that is not a TdsCommonFiller fails at the cast.
            /// </summary>
            protected override void WriteChildren(TdsMLFiller node, SerializerContext ctx)
            {
                ctx.Write(node.Filler);
            }
            protected override TdsMLFiller CreateObject(SerializerContext ctx)
            {
                return new TdsMLFiller((TdsCommonFiller)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned as the serializer Key, which ties serialized data to this node type.
        /// </summary>
        const long uniqueKey = 639276723739017359;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLFiller>
        {
            Member<TdsCommonFiller> filler;
            /// <summary>
            /// Starting from an existing node copies its child, so only the members being changed
            /// need setting.
            /// </summary>
            public Builder(TdsMLFiller origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.filler.Value = origin.Filler;
                }
            }
            public override int TypeId => TdsConstants.MLFiller;
            public TdsCommonFiller Filler
            {
                get { return filler.Value; }
                // Rejecting null here makes a missing child fail at assignment instead of only at
                // build time.
                set { filler.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Filler)} value can't be null."), this); }
            }
            public TBuilder GetFillerBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsCommonFiller
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.filler);
            }
            public void SetFillerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsCommonFiller
            {
                this.filler.SetBuilder(builder, this);
            }
            public MemberProxy<TdsCommonFiller> GetFillerSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.filler);
            }
            /// <summary>
            /// An ArgumentNullException raised while reading or emitting the filler is rethrown as
            /// the base builder's missing-member exception.
            /// </summary>
            protected override TdsMLFiller BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.MLFiller(filler.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                   throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
