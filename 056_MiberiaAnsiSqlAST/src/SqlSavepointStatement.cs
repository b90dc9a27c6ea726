using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Transaction savepoint statement node with two required children, the savepoint keyword and
    /// the savepoint name. Child order is fixed across slots, serialization and construction.
    /// </summary>
    public class SqlSavepointStatement : SqlTransactionControlLanguage
    {
        public readonly SqlKeyword Savepoint;

        public readonly SqlName SavepointSpecifier;

        public const string NodeName = "SavepointStatement";

        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized data. Changing it makes previously serialized
        /// trees unreadable, and it must not collide with the key of any other serializer.
        /// </summary>
        private const long uniqueKey = 639276723486390077L;

        /// <summary>
        /// Retrieves a factory of <see cref="SqlSavepointStatement"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSavepointStatement, Builder> Factory
        {
            get
            {
                // Lazily created and not synchronized, so concurrent first access may create more
                // than one factory. This is harmless because the factory holds no state.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a new <see cref="SqlSavepointStatement"/> node.
        /// </summary>
        /// <param name="savepointSpecifier">The actual value of the <see cref="SavepointSpecifier"/> property.</param>
        /// <returns>
        /// A new <see cref="SqlSavepointStatement"/> node that is a copy of this node with the specified alterations.
        /// </returns>
        /// <estimated>NO</estimated>
        [ExcludeFromCodeCoverage]
        public SqlSavepointStatement Copy(SqlName savepointSpecifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword always comes from this node, so a copy can change only the specifier. A
            // null argument keeps the current specifier, which means the specifier cannot be
            // cleared through Copy.
            SqlSavepointStatement node = SqlEmit.Instance.CreateSavepointStatement(Savepoint, savepointSpecifier ?? SavepointSpecifier);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Create a copy of this node with the children replaced by the context.
        /// </summary>
        /// <param name="ctx">The replacer context.</param>
        /// <returns>The copy of this node with the children replacement.</returns>
        /// <estimated>NO</estimated>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSavepointStatement(ctx.Apply(Savepoint), ctx.Apply(SavepointSpecifier));
        }

        /// <summary>
        /// Exported through MEF so the serialization infrastructure can discover this delegate
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSavepointStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlSavepointStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Savepoint);
                ctx.Write(node.SavepointSpecifier);
            }

            protected override SqlSavepointStatement CreateObject(SerializerContext ctx)
            {
                // Reads children in the same order WriteChildren writes them and skips null
                // validation through the filler constructor. Reordering either side breaks
                // round-tripping.
                return new SqlSavepointStatement((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Creates a non-terminal <see cref="SqlSavepointStatement"/> node.
        /// </summary>
        /// <param name="savepoint">Initializes the value of <see cref="P:SqlSavepointStatement.Savepoint"/> property, must not be null.</param>
        /// <param name="savepointSpecifier">Initializes the value of <see cref="P:SqlSavepointStatement.SavepointSpecifier"/> property, must not be null.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///     Throws if any argument is null besides childrens of type <see cref="T:Artinsoft.Common.AST.Option{T}"/> and <see cref="T:Artinsoft.Common.AST.Sequence{T}"/> that are nullable.
        ///     Throws if location information is not complete. In particular, if nor the <see cref="locationInfo"/> neither the <em>children</em> provide the information.
        /// </exception>
        /// <estimated>NO</estimated>
        [ExcludeFromCodeCoverage]
        internal SqlSavepointStatement(SqlKeyword savepoint, SqlName savepointSpecifier) :
            this(MemberValidation(savepoint, savepointSpecifier) ? savepoint : null, savepointSpecifier, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword savepoint, SqlName savepointSpecifier)
        {
            // When both children are null, only "Savepoint" is reported, because the chain stops
            // at the first null.
            string memberName = savepoint == null ? "Savepoint" : savepointSpecifier == null ? "SavepointSpecifier" : null;
            if (memberName != null) throw new System.ArgumentNullException(memberName, "SqlSavepointStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler parameter only sets this constructor apart from the public-facing one. It
        /// performs no validation, so callers must supply non-null children themselves, as the
        /// serializer does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSavepointStatement(SqlKeyword savepoint, SqlName savepointSpecifier, int __filler) : base(0)
        {
            Savepoint = savepoint;
            SavepointSpecifier = savepointSpecifier;
        }

        /// <summary>
        /// Creates a non-terminal <see cref="SqlSavepointStatement"/> node.
        /// </summary>
        /// <param name="location">The information about the source location that surrounds the new node.</param>
        /// <param name="savepoint">Initializes the value of <see cref="P:SqlSavepointStatement.Savepoint"/> property, must not be null.</param>
        /// <param name="savepointSpecifier">Initializes the value of <see cref="P:SqlSavepointStatement.SavepointSpecifier"/> property, must not be null.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///     Throws if any argument is null besides childrens of type <see cref="T:Artinsoft.Common.AST.Option{T}"/> and <see cref="T:Artinsoft.Common.AST.Sequence{T}"/> that are nullable.
        ///     Throws if location information is not complete. In particular, if nor the <see cref="locationInfo"/> neither the <em>children</em> provide the information.
        /// </exception>
        /// <estimated>NO</estimated>
        [ExcludeFromCodeCoverage]
        internal SqlSavepointStatement(SqlKeyword savepoint, SqlName savepointSpecifier, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(savepoint, savepointSpecifier) ? savepoint : null, savepointSpecifier) { }

        [ExcludeFromCodeCoverage]
        protected SqlSavepointStatement(ref LocationInfo locationInfo, SqlKeyword savepoint, SqlName savepointSpecifier) : base(ref locationInfo, false)
        {
            Savepoint = savepoint;
            SavepointSpecifier = savepointSpecifier;
        }

        /// <summary>
        /// Error-node constructors leave the children unassigned, so Savepoint and
        /// SavepointSpecifier may be null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSavepointStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlSavepointStatement(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlSavepointStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSavepointStatement(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return AST.SqlConstants.SavepointStatement;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the name. The indexes must match SlotCount and the
        /// serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (0 == index)
                return slot.Fill(Savepoint);
            if (1 == index)
                return slot.Fill(SavepointSpecifier);
            // Only indexes 0 and 1 are valid; any other index is a caller error.
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSavepointStatement, Builder>
        {
            protected override SqlSavepointStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSavepointStatement(ref location);
            }

            protected override SqlSavepointStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSavepointStatement(text);
            }

            public override Builder CreateBuilder(SqlSavepointStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSavepointStatement>
        {
            /// <summary>
            /// Only the name is tracked here. The keyword is not buildable and comes from the
            /// origin, or is produced by SqlEmit when the node is built from scratch.
            /// </summary>
            private Member<SqlName> savepointSpecifier;

            public Builder(SqlSavepointStatement origin = null) : base(origin)
            {
                // Seeding from the origin lets BuildImpl copy the node with only the edited
                // members changed.
                if (origin != null)
                {
                    savepointSpecifier.Value = origin.SavepointSpecifier;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.SavepointStatement;
                }
            }

            /// <summary>
            /// Gets or sets the value for <see cref="SavepointSpecifier"/> element.
            /// </summary>
            /// <value>A value convertible to <see cref="SqlName"/> node.<br/>
            /// Getting this property should return a value if it was previously set.<br/>
            /// It is not valid to set this property to <see langword="null"/>, otherwise an <see cref="System.ArgumentNullException"/> will be throw.
            /// </value>
            [ExcludeFromCodeCoverage]
            public SqlName SavepointSpecifier
            {
                get
                {
                    return savepointSpecifier.Value;
                }

                set
                {
                    savepointSpecifier.SetValue(value ?? throw new System.ArgumentNullException("value", "SavepointSpecifier value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for <see cref="SavepointSpecifier"/>, assigning one if it is not present.
            /// </summary>
            /// <param name="factory">The factory to use if <see cref="SavepointSpecifier"/> is not present.</param>
            /// <returns>The builder for <see cref="SavepointSpecifier"/>.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetSavepointSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref savepointSpecifier);
            }

            /// <summary>
            /// Assigns the specified builder for <see cref="SavepointSpecifier"/>.
            /// </summary>
            /// <param name="builder">The builder to assign to <see cref="SavepointSpecifier"/>.</param>
            [ExcludeFromCodeCoverage]
            public void SetSavepointSpecifierBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                savepointSpecifier.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a <see cref="MemberProxy{TNode}"/> to the <see cref="SavepointSpecifier"/> element.
            /// </summary>
            /// <returns>
            /// A new <see cref="MemberProxy{TNode}"/> referencing the <see cref="SavepointSpecifier"/> element of the building node.
            /// </returns>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetSavepointSpecifierSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.savepointSpecifier);
            }

            protected override SqlSavepointStatement BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, only the name can change. The keyword is always taken from
                    // the origin in Copy, and comments are not passed on this path.
                    return Origin.Copy(savepointSpecifier.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // A missing specifier surfaces as ArgumentNullException from emission. It is
                    // rethrown as a missing-member error so that callers see which builder member
                    // was not set.
                    return SqlEmit.Instance.SavepointStatement(savepointSpecifier.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
