/*
 * Models an implicitly typed value specification as an immutable node with one child. That child
 * is a Choice that holds either a keyword or an empty-specification node. The internal
 * constructors reject a Choice whose Value is null, and the protected ones store it as given; the
 * serializer uses one of the protected ones to rebuild nodes. GetSlot exposes the single child,
 * and Copy and Replace rebuild the node through SqlEmit. The Builder holds either a plain Choice
 * or a lazily created ChoiceBuilder, and when built it gives priority to the ChoiceBuilder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;

    public class SqlImplicitlyTypedValueSpecification : SqlCompound
    {
        public readonly Choice<SqlKeyword, SqlEmptySpecification> Specification;
        public const string NodeName = "ImplicitlyTypedValueSpecification";
        private const long uniqueKey = 639276723486292224L;


        #region Constructors

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<SqlKeyword, SqlEmptySpecification> specification)
        {
            // A Choice with no value, such as a default one, is rejected and the exception names
            // "Specification".
            string message = specification.Value == null ? "Specification" :  null;

            if (message != null)
            {
                throw new System.ArgumentNullException(message, "SqlImplicitlyTypedValueSpecification must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The check happens in the chained argument, so the default fallback is never actually
        /// stored; an invalid choice throws first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlImplicitlyTypedValueSpecification(Choice<SqlKeyword, SqlEmptySpecification> specification) : this(MemberValidation(specification) ? specification : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlImplicitlyTypedValueSpecification(Choice<SqlKeyword, SqlEmptySpecification> specification, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(specification) ? specification : default) { }

        /// <summary>
        /// Stores the choice without validation; the serializer reaches this overload with the
        /// trailing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlImplicitlyTypedValueSpecification(Choice<SqlKeyword, SqlEmptySpecification> specification, int __filler) : base(0)
        {
            this.Specification = specification;
        }

        [ExcludeFromCodeCoverage]
        protected SqlImplicitlyTypedValueSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, Choice<SqlKeyword, SqlEmptySpecification> specification) : base(ref locationInfo, false)
        {
            this.Specification = specification;
        }

        /// <summary>
        /// Error-node forms leave Specification at its default, so its Value may be null on such
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlImplicitlyTypedValueSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlImplicitlyTypedValueSpecification(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlImplicitlyTypedValueSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlImplicitlyTypedValueSpecification(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ImplicitlyTypedValueSpecification;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The node has exactly one slot, index 0. The Choice fills it itself, whichever of its
            // two alternatives it holds.
            if (index == 0)
                return this.Specification.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlImplicitlyTypedValueSpecification, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlImplicitlyTypedValueSpecification Copy(Choice<SqlKeyword, SqlEmptySpecification> specification = default(Choice<SqlKeyword, SqlEmptySpecification>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A choice whose Kind is 0, including the default parameter value, means "keep the
            // current one", so this.Specification is reused. Any other Kind replaces it.
            var result = SqlEmit.Instance.CreateImplicitlyTypedValueSpecification(specification.Kind != 0? specification: this.Specification);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The choice is passed through ctx.Apply so the replacer can swap whichever
            // alternative it holds.
            return SqlEmit.Instance.CreateImplicitlyTypedValueSpecification(ctx.Apply(this.Specification));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlImplicitlyTypedValueSpecification, Builder>
        {
            protected override SqlImplicitlyTypedValueSpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlImplicitlyTypedValueSpecification(ref location);
            }
            protected override SqlImplicitlyTypedValueSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlImplicitlyTypedValueSpecification(text);
            }
            public override Builder CreateBuilder(SqlImplicitlyTypedValueSpecification node)
            {
                return new Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlImplicitlyTypedValueSpecification>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlImplicitlyTypedValueSpecification node, SerializerContext ctx)
            {
                node.Specification.Serialize(ctx);
            }
            protected override SqlImplicitlyTypedValueSpecification CreateObject(SerializerContext ctx)
            {
                // Reads back the single Choice written by WriteChildren, without validation.
                return new SqlImplicitlyTypedValueSpecification(Choice<SqlKeyword, SqlEmptySpecification>.Read(ctx), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlImplicitlyTypedValueSpecification>
        {
            /// <summary>
            /// This plain Choice is the value to build when no ChoiceBuilder has been requested.
            /// </summary>
            private Choice<SqlKeyword, SqlEmptySpecification> specification;
            /// <summary>
            /// Created on demand by SpecificationBuilder. When it exists, its Build result
            /// overrides the plain specification field.
            /// </summary>
            private Zenletia.Common.AST.ChoiceBuilder<SqlKeyword, SqlEmptySpecification> specificationBuilder;

            public Builder(SqlImplicitlyTypedValueSpecification origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.specification = origin.Specification;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.ImplicitlyTypedValueSpecification; }
            }
            public Zenletia.Common.AST.ChoiceBuilder<SqlKeyword, SqlEmptySpecification> SpecificationBuilder
            {
                // The first access seeds the ChoiceBuilder from the current specification; later
                // accesses return the same instance.
                get { return specificationBuilder ?? (specificationBuilder = CreateChoiceBuilder(specification)); }
            }
            public Choice<SqlKeyword, SqlEmptySpecification> Specification
            {
                get { return this.specification; }
                set
                {
                    // An empty choice is rejected only when there is no origin. With an origin, an
                    // empty choice has Kind 0, and Copy then keeps the origin's value.
                    if (Origin == null && value.Value == null)
                        throw new System.ArgumentNullException("value", "Specification value can't be null.");
                    this.specification = value;
                    // Setting a value drops any existing ChoiceBuilder, so the last assignment
                    // wins over edits made through a builder obtained earlier.
                    SetModified(); this.specificationBuilder = null;
                }
            }

            protected override SqlImplicitlyTypedValueSpecification BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = this.Origin;
                    // Building the ChoiceBuilder also writes its result back into the field, so
                    // repeated builds start from the latest value.
                    var specification = this.specificationBuilder != null ? this.specification = specificationBuilder.Build() : this.specification;
                    return origin.Copy(specification, CopyTrackerToken);
                }

                try
                {
                    var emit = SqlEmit.Instance;
                    // The emit path builds the choice the same way, and an ArgumentNullException
                    // from emitting becomes a missing-member error.
                    var specification = this.specificationBuilder != null ? this.specification = specificationBuilder.Build() : this.specification;
                    return emit.ImplicitlyTypedValueSpecification(specification);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
