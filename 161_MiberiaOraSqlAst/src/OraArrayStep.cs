/*
 * Models a bracketed array step as an immutable AST node with three children: a left bracket
 * punctuator, an element derived from OraArrayStepElement, and a right bracket punctuator. The
 * validating internal constructors reject any null child through MemberValidation, while
 * deserialization uses the unchecked overload. The tree manager exposes the three children in
 * source order as slots 0 to 2, and the serializer writes and reads them in that same order. Copy,
 * Replace and the nested Builder produce new nodes through OraEmit. The builder tracks only the
 * element, so when a node is copied the brackets come from the origin.
 */
#region Using Directives

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

#endregion


namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraArrayStep : SqlCompound, IOraAst, IAst, IVisitable<IAst>, ILocatable
    {
        #region MEMBERS

        public readonly SqlPunctuator Lbracket;
        /// <summary>
        /// The element between the brackets, typed as the abstract OraArrayStepElement, so it may
        /// hold either the integer sequence form or the pointer form.
        /// </summary>
        public readonly OraArrayStepElement StepElement;
        public readonly SqlPunctuator Rbracket;
        /// <summary>
        /// Assigned once by the static constructor from OraLanguageServices.InitToken; every
        /// instance constructor reads it into a discard.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        public const string NodeName = "ArrayStep";

        static OraArrayStep()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Null checks run first, during argument evaluation, and then the unchecked overload
        /// assigns the children. MemberValidation returns true or throws, so lbracket always passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraArrayStep(SqlPunctuator lbracket, OraArrayStepElement stepElement, SqlPunctuator rbracket) : this(MemberValidation(lbracket, stepElement, rbracket) ? lbracket : null, stepElement, rbracket, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lbracket, OraArrayStepElement stepElement, SqlPunctuator rbracket)
        {
            // Checks run left to right and the first null wins. Example: with lbracket present and
            // both stepElement and rbracket null, the exception names only "StepElement".
            string nullMember = lbracket == null ? "Lbracket" : stepElement == null ? "StepElement" : rbracket == null ? "Rbracket" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "OraArrayStep must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStep(SqlPunctuator lbracket, OraArrayStepElement stepElement, SqlPunctuator rbracket, int __filler) : base(0)
        {
            // The static constructor has already assigned InitToken before any instance
            // constructor runs; this read is discarded.
            _ = InitToken;
            Lbracket = lbracket;
            StepElement = stepElement;
            Rbracket = rbracket;
        }

        /// <summary>
        /// Validates all three children, then forwards to the location-taking constructor below,
        /// which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraArrayStep(SqlPunctuator lbracket, OraArrayStepElement stepElement, SqlPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbracket, stepElement, rbracket) ? lbracket : null, stepElement, rbracket)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStep(ref LocationInfo locationInfo, SqlPunctuator lbracket, OraArrayStepElement stepElement, SqlPunctuator rbracket)
          : base(ref locationInfo, false)
        {
            _ = InitToken;
            Lbracket = lbracket;
            StepElement = stepElement;
            Rbracket = rbracket;
        }

        /// <summary>
        /// Leaves all three children null and passes isError to the base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraArrayStep(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraArrayStep(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node, always flagged with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraArrayStep(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStep(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region PROPERTIES

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ArrayStep; } }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
        #endregion

        #region TreeManager methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices follow source order: left bracket, element, right bracket. Any index outside
            // 0 to 2 throws, matching SlotCount of 3.
            switch (index)
            {
                case 0: return slot.Fill(Lbracket);
                case 1: return slot.Fill(StepElement);
                case 2: return slot.Fill(Rbracket);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region FACTORY

        /// <summary>
        /// Created by the Factory property on first access and cached here.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraArrayStep, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraArrayStep, Builder>
        {
            protected override OraArrayStep CreateErrorNode(ref LocationInfo location)
            {
                return new OraArrayStep(ref location);
            }

            protected override OraArrayStep CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraArrayStep(text);
            }

            public override Builder CreateBuilder(OraArrayStep node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region API

        [ExcludeFromCodeCoverage]
        public OraArrayStep Copy(OraArrayStepElement stepElement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The brackets are always taken from this node, and only the element can be swapped; a
            // null stepElement argument keeps the current element.
            OraArrayStep copy = OraEmit.Instance.CreateArrayStep(this.Lbracket, (stepElement ?? this.StepElement), this.Rbracket);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children goes through the replacer context separately before a new
            // node is emitted from the results.
            return OraEmit.Instance.CreateArrayStep(ctx.Apply(Lbracket), ctx.Apply(StepElement), ctx.Apply(Rbracket));
        }

        #region SERIALIZATION

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraArrayStep>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraArrayStep node, SerializerContext ctx)
            {
                // The write order must match the three ctx.Read calls in CreateObject.
                ctx.Write(node.Lbracket);
                ctx.Write(node.StepElement);
                ctx.Write(node.Rbracket);
            }

            protected override OraArrayStep CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads return the left bracket,
                // element and right bracket in the order WriteChildren wrote them. The unchecked
                // constructor skips null validation.
                return new OraArrayStep((SqlPunctuator)ctx.Read(), (OraArrayStepElement)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
        /// <summary>
        /// Value that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723780756578;

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraArrayStep>
        {
            /// <summary>
            /// Tracks only the element, either as a value or through a nested builder; the builder
            /// has no bracket fields.
            /// </summary>
            private Member<OraArrayStepElement> stepElement;
            public Builder(OraArrayStep origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's element, so an unedited builder copies it as is.
                    this.stepElement.Value = origin.StepElement;
                }
            }

            public override int TypeId { get { return OraConstants.ArrayStep; } }

            public OraArrayStepElement StepElement
            {
                get { return stepElement.Value; }
                // A null value throws ArgumentNullException naming value; a non-null value goes to
                // SetValue together with this builder.
                set { stepElement.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(StepElement)} value can't be null."), this); }
            }

            /// <summary>
            /// There are three ways to work on the element through its Member: get or create a
            /// typed nested builder from a factory, attach an existing builder, or obtain a proxy
            /// to the field through a ref-returning lambda.
            /// </summary>
            public TBuilder GetStepElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraArrayStepElement where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref stepElement); }
            public void SetStepElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraArrayStepElement { stepElement.SetBuilder(builder, this); }
            public MemberProxy<OraArrayStepElement> GetStepElementSlot() { return CreateMemberProxy(this, (ref Member<OraArrayStepElement> (Builder builder) => ref builder.stepElement)); }

            protected override OraArrayStep BuildImpl()
            {
                if (Origin != null)
                {
                    // Copying keeps the origin's brackets and replaces only the element, using the
                    // value GetValue returns.
                    return Origin.Copy(stepElement.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the element and the builder's Comments reach the
                    // emit call; no brackets are passed here.
                    return OraEmit.Instance.ArrayStep(stepElement.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts an ArgumentNullException from the emit call into the exception
                    // GetMissingMemberException returns.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
