/*
 * Defines a syntax-tree node whose only child is a Choice between a SqlName and a
 * SqlWindowSpecification; SqlWindowFunctionExpr uses it for its window part. The Choice value
 * handles its own slot filling, serialization and reading, so this class delegates those jobs to
 * it. The internal constructors reject a Choice whose Value is null, and Copy and Replace rebuild
 * the node through SqlEmit.Instance. The Builder keeps either a plain Choice or a lazily created
 * ChoiceBuilder, and builds the latter into the stored Choice when the node is built.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;

    public class SqlWindowNameOrSpecification : SqlExpr
    {
        /// <summary>
        /// Shared NodeFactory instance, created on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;

        public new const string NodeName = "WindowNameOrSpecification";

        /// <summary>
        /// Holds one of the two node types; MemberValidation only checks that its Value is
        /// non-null.
        /// </summary>
        public readonly Choice<SqlName, SqlWindowSpecification> NameOrSpec;

        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const Int64 uniqueKey = 639276723486602173L;

        protected internal override Precedence Precedence => Precedence.Unary;
        #region Public Constructors
        /// <summary>
        /// Throws ArgumentNullException naming NameOrSpec when the Choice holds no value; otherwise
        /// it returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<SqlName, SqlWindowSpecification> nameOrSpec)
        {
            string parameterWithNullValue =
                nameOrSpec.Value == null ? "NameOrSpec" :
                null;

            if (parameterWithNullValue != null)
            {
                throw new ArgumentNullException(parameterWithNullValue, "SqlWindowNameOrSpecification must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validates and then delegates; the default branch is never reached because
        /// MemberValidation throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowNameOrSpecification(Choice<SqlName, SqlWindowSpecification> nameOrSpec) : this(MemberValidation(nameOrSpec) ? nameOrSpec : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlWindowNameOrSpecification(Choice<SqlName, SqlWindowSpecification> nameOrSpec, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nameOrSpec) ? nameOrSpec : default) { }

        /// <summary>
        /// Assigns without validation; Serializer.CreateObject calls this constructor with the
        /// Choice it read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowNameOrSpecification(Choice<SqlName, SqlWindowSpecification> nameOrSpec, int __filler)
            : base(0)
        {
            this.NameOrSpec = nameOrSpec;
        }

        [ExcludeFromCodeCoverage]
        protected SqlWindowNameOrSpecification(ref LocationInfo locationInfo, Choice<SqlName, SqlWindowSpecification> nameOrSpec)
            : base(ref locationInfo, false)
        {
            this.NameOrSpec = nameOrSpec;
        }

        [ExcludeFromCodeCoverage]
        protected SqlWindowNameOrSpecification(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowNameOrSpecification(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location by NodeFactory; it passes true as the base error flag
        /// and leaves NameOrSpec at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowNameOrSpecification(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWindowNameOrSpecification(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return SqlConstants.WindowNameOrSpecification; }
        }

        /// <summary>
        /// Slot 0 is filled by the Choice itself, which writes whichever alternative it holds into
        /// the slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return this.NameOrSpec.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowNameOrSpecification, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy and Replace methods
        /// <summary>
        /// A default argument has Kind None and means keep this node's own choice; any other Kind
        /// is used as given. The new node is recorded with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWindowNameOrSpecification Copy(Choice<SqlName, SqlWindowSpecification> nameOrSpec = default(Choice<SqlName, SqlWindowSpecification>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlWindowNameOrSpecification newNode = SqlEmit.Instance.CreateWindowNameOrSpecification(
                nameOrSpec.Kind == ChoiceKind.None ? this.NameOrSpec : nameOrSpec);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer context to the whole Choice, not to a single alternative.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateWindowNameOrSpecification(ctx.Apply(this.NameOrSpec));
        }

        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowNameOrSpecification, Builder>
        {
            protected override SqlWindowNameOrSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWindowNameOrSpecification(ref location);
            }

            protected override SqlWindowNameOrSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWindowNameOrSpecification(text);
            }

            public override Builder CreateBuilder(SqlWindowNameOrSpecification node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWindowNameOrSpecification>
        {
            public override long Key { get { return SqlWindowNameOrSpecification.uniqueKey; } }

            /// <summary>
            /// The Choice writes itself, and CreateObject reads it back with Choice.Read in
            /// matching form.
            /// </summary>
            protected override void WriteChildren(SqlWindowNameOrSpecification node, SerializerContext ctx)
            {
                node.NameOrSpec.Serialize(ctx);
            }
            
            protected override SqlWindowNameOrSpecification CreateObject(SerializerContext ctx)
            {
                return new SqlWindowNameOrSpecification(Choice<SqlName, SqlWindowSpecification>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowNameOrSpecification>
        {
            /// <summary>
            /// Copies the origin's choice straight into the field, bypassing the setter. No
            /// SetModified call happens and no ChoiceBuilder exists yet.
            /// </summary>
            public Builder(SqlWindowNameOrSpecification origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.nameOrSpec = origin.NameOrSpec;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.WindowNameOrSpecification; }
            }

            private Choice<SqlName, SqlWindowSpecification> nameOrSpec;

            /// <summary>
            /// Created on demand. While it is set, its built result takes precedence over
            /// nameOrSpec when the node is built.
            /// </summary>
            private ChoiceBuilder<SqlName, SqlWindowSpecification> nameOrSpecBuilder;

            /// <summary>
            /// The first access creates a ChoiceBuilder seeded from the current nameOrSpec. Later
            /// accesses return that same builder until the setter clears it.
            /// </summary>
            public ChoiceBuilder<SqlName, SqlWindowSpecification> NameOrSpecBuilder
            {
                get
                {
                    return 
                        nameOrSpecBuilder ??
                            (nameOrSpecBuilder = this.CreateChoiceBuilder(nameOrSpec));
                }
            }

            public Choice<SqlName, SqlWindowSpecification> NameOrSpec
            {
                get
                {
                    return this.nameOrSpec;
                }
                set
                {
                    // A null Value is refused only when there is no origin; with an origin it is
                    // stored as given.
                    if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "NameOrSpec value can't be null.");
                    this.nameOrSpec = value;
                    this.SetModified();
                    // Dropping the ChoiceBuilder makes BuildImpl use the value just assigned
                    // instead of the builder's earlier content.
                    this.nameOrSpecBuilder = null;
                }
            }

            /// <summary>
            /// If a ChoiceBuilder exists, it is built and the result is stored back into nameOrSpec
            /// before use; otherwise the stored Choice is used. With an origin, this goes through
            /// Copy, where a Kind of None keeps the origin's choice. Without an origin, SqlEmit
            /// creates the node, and an ArgumentNullException becomes the missing-member exception.
            /// </summary>
            protected override SqlWindowNameOrSpecification BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.nameOrSpecBuilder != null ? this.nameOrSpec = this.nameOrSpecBuilder.Build() : this.nameOrSpec,
                        this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.WindowNameOrSpecification(
                            this.nameOrSpecBuilder != null ? this.nameOrSpec = this.nameOrSpecBuilder.Build() : this.nameOrSpec);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }

    }
}
