/*
 * Defines an immutable syntax-tree node with a single child. That child is a three-way choice
 * between a keyword, a self clause and a by-reference property clause. The validating constructors
 * reject a choice whose Value is null. Slot 0 exposes the choice, and the nested Serializer lets
 * the choice write and read itself. Copy and Replace rebuild the node through OraEmit.Instance.
 * The nested Builder keeps either a plain choice value or a lazily created choice builder. Its
 * BuildImpl stores the builder's output back into the plain value before it copies the origin or
 * emits a new node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCDeclarationExternalParameter : OraCompound
    {
        public readonly Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> ParameterOption;
        public const string NodeName = "PlCDeclarationExternalParameter";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723780301544L;
        /// <summary>
        /// Checks only the choice's Value and throws with parameter name "ParameterOption" when it
        /// is null. Returns true so that it fits in the conditional of a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption)
        {
            var memberName = parameterOption.Value == null
                ? "ParameterOption"
                : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "OraPlCDeclarationExternalParameter must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validation runs first inside the initializer. On failure it throws rather than returning
        /// false, so the default branch of the conditional is not taken after an exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationExternalParameter(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption) : this(MemberValidation(parameterOption) ? parameterOption : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationExternalParameter(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameterOption) ? parameterOption : default) { }

        /// <summary>
        /// Stores the choice without a check; __filler only distinguishes this overload, and the
        /// serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationExternalParameter(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption, int __filler) : base(0)
        {
            ParameterOption = parameterOption;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationExternalParameter(ref LocationInfo locationInfo, Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption) : base(ref locationInfo, false)
        {
            ParameterOption = parameterOption;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationExternalParameter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationExternalParameter(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the base error flag and leaves ParameterOption at its default;
        /// NodeFactory uses this constructor for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationExternalParameter(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationExternalParameter(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlCDeclarationExternalParameter; } }
        /// <summary>
        /// Slot 0 is filled by the choice itself, which decides how its current alternative goes
        /// into the slot. Any other index throws, consistent with SlotCount 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return ParameterOption.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCDeclarationExternalParameter, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Keeps the current ParameterOption when the argument's Kind is ChoiceKind.Empty and
        /// otherwise uses the argument. Because the test is on Kind, an empty choice passed here
        /// cannot clear the child. The new node is then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationExternalParameter Copy(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption = default(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var result = OraEmit.Instance.CreatePlCDeclarationExternalParameter(parameterOption.Kind == ChoiceKind.Empty ? ParameterOption : parameterOption);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The replacer is applied to the choice as a whole, with all three alternative types
        /// supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlCDeclarationExternalParameter(
                ctx.Apply<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause>(ParameterOption)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCDeclarationExternalParameter, Builder>
        {
            protected override OraPlCDeclarationExternalParameter CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCDeclarationExternalParameter(ref location);
            }

            protected override OraPlCDeclarationExternalParameter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCDeclarationExternalParameter(text);
            }

            public override Builder CreateBuilder(OraPlCDeclarationExternalParameter node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCDeclarationExternalParameter>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraPlCDeclarationExternalParameter node, SerializerContext ctx)
            {
                node.ParameterOption.Serialize(ctx);
            }

            /// <summary>
            /// Choice.Read must consume exactly what Serialize wrote in WriteChildren. Its result
            /// goes to the unvalidated constructor.
            /// </summary>
            protected override OraPlCDeclarationExternalParameter CreateObject(SerializerContext ctx)
            {
                return new OraPlCDeclarationExternalParameter(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCDeclarationExternalParameter>
        {
            /// <summary>
            /// Seeded from the origin. It stays authoritative while parameterOptionBuilder is null,
            /// and BuildImpl overwrites it with the built choice.
            /// </summary>
            private Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption;
            private ChoiceBuilder<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOptionBuilder;

            public Builder(OraPlCDeclarationExternalParameter origin = default(OraPlCDeclarationExternalParameter)) : base(origin)
            {
                if (origin != null)
                {
                    parameterOption = origin.ParameterOption;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.PlCDeclarationExternalParameter; }
            }

            /// <summary>
            /// Creates the choice builder from the current value on first access. Later edits go
            /// through that builder until ParameterOption is set again.
            /// </summary>
            public ChoiceBuilder<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> ParameterOptionBuilder
            {
                get
                {
                    if (parameterOptionBuilder == null)
                    {
                        parameterOptionBuilder = CreateChoiceBuilder(parameterOption);
                    }

                    return parameterOptionBuilder;
                }
            }

            public Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> ParameterOption
            {
                get
                {
                    return parameterOption;
                }

                // A choice without a value is rejected only when there is no origin. Setting the
                // value marks the builder modified and drops any choice builder, so edits made
                // through an earlier ParameterOptionBuilder are discarded.
                set
                {
                    if (Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException("value", "ParameterOption value can't be null.");
                    }

                    this.parameterOption = value;
                    SetModified();
                    parameterOptionBuilder = null;
                }
            }

            /// <summary>
            /// If a choice builder exists, its result is built and written back into
            /// parameterOption, so reading ParameterOption after Build returns the built choice.
            /// With an origin, the value goes through Origin.Copy; otherwise OraEmit creates the
            /// node, and an ArgumentNullException becomes the framework's missing-member exception.
            /// </summary>
            protected override OraPlCDeclarationExternalParameter BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        parameterOptionBuilder != null ? (parameterOption = parameterOptionBuilder.Build()) : parameterOption
                        , CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.PlCDeclarationExternalParameter((parameterOptionBuilder != null ? (parameterOption = parameterOptionBuilder.Build()) : parameterOption));
                    }
                    catch (System.ArgumentNullException nullEx)
                    {
                        throw GetMissingMemberException(nullEx);
                    }
                }
            }
        }
    }
}
