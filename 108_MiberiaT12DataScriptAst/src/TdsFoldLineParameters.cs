/*
 * Defines the AST node for the parameter part of a FOLDLINE statement. Its single required slot
 * holds either a keyword or a literal/punctuator sequence, carried as a Choice. The node can be
 * created through the validating constructors, Copy, Replace or the serializer. Its Builder keeps
 * the Choice and can also hand out a lazily created ChoiceBuilder whose result takes priority when
 * building.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFoldLineParameters : TdsCompound, IBteqAst
    {
        /// <summary>Slot &quot;Parameters&quot;</summary>
        public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters;
        /// <summary>Node name</summary>
        public const string NodeName = "FoldLineParameters";

        /// <summary>Node validation code</summary>
        [ExcludeFromCodeCoverage()]
        static bool MemberValidation(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // The check looks at the chosen value inside the Choice, not at the Choice itself,
            // which is a struct argument. A Choice whose value is null throws with "Parameters" as
            // the parameter name.
            string __missingMember = (parameters.Value == null) ? "Parameters" : null;
            if (__missingMember != null)
            {
                throw new ArgumentNullException(__missingMember, $"{nameof(TdsFoldLineParameters)} must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdsFoldLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters) : this(MemberValidation(parameters) ? parameters : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsFoldLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameters) ? parameters : default) { }

        [ExcludeFromCodeCoverage()]
        protected TdsFoldLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters, Int32 __filler)
            : base(0)
        {
            Parameters = parameters;
        }

        /// <summary>Builds node of <see cref="TdsFoldLineParameters"/> type</summary>
        [ExcludeFromCodeCoverage()]
        protected TdsFoldLineParameters(ref LocationInfo locationInfo, Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
            : base(ref locationInfo, false)
        {
            Parameters = parameters;
        }

        [ExcludeFromCodeCoverage()]
        protected TdsFoldLineParameters(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage()]
        protected internal TdsFoldLineParameters(Sequence<PlainAtom> text)
                    : base(text)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected internal TdsFoldLineParameters(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected TdsFoldLineParameters(PlainAtom node)
            : base(node) { }

        /// <summary>Returns node type id</summary>
        [ExcludeFromCodeCoverage()]
        protected override Int32 AstType => TdsConstants.FoldLineParameters;

        [ExcludeFromCodeCoverage()]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // There is only one slot, so only index 0 is valid and any other index throws.
            switch (index)
            {
                case 0:
                    return Parameters.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count must match the single case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Int32 SlotCount => 1;

        /// <summary>
        /// The factory supplies error nodes for a location or for raw text, and creates Builders
        /// over existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsFoldLineParameters, Builder>
        {
            protected override TdsFoldLineParameters CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFoldLineParameters(ref location);
            }

            protected override TdsFoldLineParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFoldLineParameters(text);
            }

            public override Builder CreateBuilder(TdsFoldLineParameters node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage()]
        public static new Factory<TdsFoldLineParameters, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory;

        /// <summary>Create a copy of <see cref="TdsFoldLineParameters"/> allowing modification of any children</summary>
        [ExcludeFromCodeCoverage()]
        public TdsFoldLineParameters Copy(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Kind of 0, as in the default argument, keeps the current Parameters. Copy
            // therefore cannot be used to clear the slot.
            var node = TdsEmit.Instance.CreateFoldLineParameters((parameters.Kind == 0) ? Parameters : parameters);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the chosen child, and a new node is emitted around the
            // result.
            return TdsEmit.Instance.CreateFoldLineParameters(ctx.Apply(Parameters));
        }

        [ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFoldLineParameters>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdsFoldLineParameters node, SerializerContext ctx)
            {
                // Only the Choice is written. CreateObject reads it back with Choice.Read in the
                // same position.
                node.Parameters.Serialize(ctx);
            }

            protected override TdsFoldLineParameters CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the constructor without validation, so a stored null
                // choice is not rejected at this point.
                return new TdsFoldLineParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723738579711L;
        /// <summary>Builder type for <see cref="TdsFoldLineParameters"/> nodes</summary>
        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<TdsFoldLineParameters>
        {
            public Builder(TdsFoldLineParameters origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The origin's Choice is copied as it is. Its ChoiceBuilder stays unset until
                    // ParametersBuilder is first read.
                    parameters = origin.Parameters;
                }
            }

            public override Int32 TypeId => TdsConstants.FoldLineParameters;

            private Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters;
            /// <summary>
            /// This field is created on demand from the current parameters and then used in place
            /// of them when building.
            /// </summary>
            private ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> parametersBuilder;
            /// <summary>Provides a builder for <see cref="Parameters"/> choice</summary>
            public ChoiceBuilder<TdsKeyword, TdsLiteralPunctuatorSequence> ParametersBuilder => parametersBuilder ?? (parametersBuilder = CreateChoiceBuilder(parameters));
            /// <summary>Node &quot;Parameters&quot;</summary>
            public Choice<TdsKeyword, TdsLiteralPunctuatorSequence> Parameters
            {
                get { return parameters; }
                set
                {
                    // A null choice value is rejected only for builders with no origin. With an
                    // origin, the null reaches Copy, where the Kind test decides whether the
                    // origin's value is kept.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Parameters value can't be null.");
                    }

                    parameters = value;
                    SetModified();
                    // The cached ChoiceBuilder is discarded so that the value just assigned wins
                    // at build time and a later ParametersBuilder read starts from it.
                    parametersBuilder = null;
                }
            }
            protected override TdsFoldLineParameters BuildImpl()
            {

                var __origin = Origin;
                if (__origin != null)
                {
                    // When a ChoiceBuilder exists, its result is written back into parameters
                    // before copying. The builder's stored value then matches the node it built.
                    return __origin.Copy(parametersBuilder != null ? (parameters = parametersBuilder.Build()) : parameters, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the node is emitted fresh. Here a null value raises
                    // ArgumentNullException, which is converted into the builder's missing-member
                    // exception.
                    return TdsEmit.Instance.FoldLineParameters(parametersBuilder != null ? (parameters = parametersBuilder.Build()) : parameters);
                }
                catch (ArgumentNullException __ex)
                {
                    throw GetMissingMemberException(__ex);
                }
            }
        }
    }
}
