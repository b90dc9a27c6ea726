/*
 * Represents the SKIPLINEPARAMETERS grammar element as an AST node with a single child, which is
 * either a keyword or a literal punctuator sequence. The internal constructors reject a null
 * choice and then chain to protected constructors; the serializer and the error paths use the
 * protected ones directly, so they skip that check. Copy, Replace and Builder.BuildImpl never
 * change an existing node: each produces a new one through TdsEmit.Instance. The lazily created
 * NodeFactory hands out Builders seeded from an existing node, and the exported Serializer writes
 * and reads the one child in matching order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsSkipLineParameters : TdsCompound
        , IBteqAst
    {
        /// <summary>
        /// BTEQ ELEMENT: <GrammarElement>SKIPLINEPARAMETERS</GrammarElement>
        /// </summary>
        public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters;


        #region Class members

        public const string NodeName = "SkipLineParameters";

        /// <summary>
        /// Returned as Serializer.Key, the value the serialization framework pairs with this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723738792266L;

        /// <summary>
        /// Either throws or returns true, so the ternaries in the internal constructors always pass
        /// the argument through; calling it inside the constructor initializer runs the check
        /// before the chained constructor does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // Only the choice's Value is tested; the exception names the field as Parameters.
            if (parameters.Value is null) throw new ArgumentNullException("Parameters", "TdsSkipLineParameters must not contain null members.");
            return true;
        }
        #endregion

        /// <summary>
        /// The trailing 0 selects the protected filler overload, which has no null check of its
        /// own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSkipLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : this(MemberValidation(parameters) ? parameters : default, 0) { }

        /// <summary>
        /// Same check, then the node keeps its source location through the location-based protected
        /// constructor, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSkipLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameters) ? parameters : default) { }

        /// <summary>
        /// The int argument only tells this overload apart and is ignored, and the base gets 0.
        /// Serializer.CreateObject calls it directly, so deserialized nodes bypass
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsSkipLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, int __filler) : base(0)
        {
            this.Parameters = parameters;
        }

        [ExcludeFromCodeCoverage]
        protected TdsSkipLineParameters(ref LocationInfo locationInfo, Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : base(ref locationInfo, false)
        {
            this.Parameters = parameters;
        }

        [ExcludeFromCodeCoverage]
        protected TdsSkipLineParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory.CreateErrorNode(text) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsSkipLineParameters(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: passes isError true and leaves Parameters at its default
        /// value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsSkipLineParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsSkipLineParameters(PlainAtom node) : base(node)
        {
        }

        #region Ast Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.SkipLineParameters; } }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Parameters.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount
        {
            get { return 1; }
        }
        #endregion

        #region Node Factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsSkipLineParameters, Builder> Factory
        {
            // Created on first access and reused on every later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns a new node instead of changing this one; if an argument is omitted, Copy keeps
        /// the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSkipLineParameters Copy(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
			
            // A choice with Kind 0, which is what the default argument gives, counts as no
            // replacement, so Copy reuses this node's Parameters.
            var copy = TdsEmit.Instance.CreateSkipLineParameters(parameters: parameters.Kind == 0  ? this.Parameters : parameters);
            // Registers the copy against this node through TrackCopy before it is returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may substitute the child; a fresh node is then built from
            // whatever it returns.
            return TdsEmit.Instance.CreateSkipLineParameters(parameters: ctx.Apply(this.Parameters));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdsSkipLineParameters, Builder>
        {
            protected override TdsSkipLineParameters CreateErrorNode(ref LocationInfo location)
            {
                return new TdsSkipLineParameters(ref location);
            }

            protected override TdsSkipLineParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsSkipLineParameters(text);
            }
            public override Builder CreateBuilder(TdsSkipLineParameters node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsSkipLineParameters>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsSkipLineParameters node, SerializerContext ctx)
            {
                // CreateObject must read exactly what is written here, in the same order: one
                // Choice.
                node.Parameters.Serialize(ctx);
            }

            protected override TdsSkipLineParameters CreateObject(SerializerContext ctx)
            {
                return new TdsSkipLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>.Read(ctx), 0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsSkipLineParameters>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's Parameters, so BuildImpl
            /// reproduces the origin unless something is changed.
            /// </summary>
            public Builder(TdsSkipLineParameters origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                    this.parameters = origin.Parameters;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.SkipLineParameters; }
            }


            private Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters;
            private ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> parametersBuilder;

            public ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> ParametersBuilder
            {
                // Created on demand from the current parameters; once it exists, BuildImpl takes
                // the child from it rather than from the parameters field.
                get { return parametersBuilder ?? (parametersBuilder = base.CreateChoiceBuilder(this.parameters)); }
            }

            /// <summary>
            /// BTEQ ELEMENT: <GrammarElement>SKIPLINEPARAMETERS</GrammarElement>
            /// </summary>
            public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters
            {
                get { return this.parameters; }
                set
                {
                    // Null is accepted only when editing an existing node; a builder with no
                    // origin requires a value.
                    if (this.Origin is null && value.Value is null) throw new ArgumentNullException(nameof(value), "Parameters value can't be null.");
                    this.parameters = value;
                    this.SetModified();
                    // Drops any child builder so that BuildImpl does not overwrite the value just
                    // set with the older builder's output.
                    this.parametersBuilder = null;
                }
            }


            protected override TdsSkipLineParameters BuildImpl()
            {
                if (this.Origin is object)
                {
                    var originalNode = this.Origin;
                    // The built child is also written back to parameters, so the field afterwards
                    // holds what was actually used.
                    return originalNode.Copy(parameters: this.parametersBuilder is object ? (this.parameters = parametersBuilder.Build()) : this.parameters, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, the node comes from the emit factory; an
                        // ArgumentNullException for a missing member is rethrown as the builder's
                        // missing-member exception.
                        return TdsEmit.Instance.SkipLineParameters(
                            parameters: this.parametersBuilder is object ? (this.parameters = parametersBuilder.Build()) : this.parameters
                            );
                    }
                    catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
                }
            }
        }
    }
}
