/*
 * Represents an IN clause naming a dbspace as an immutable syntax-tree node with two children, the
 * keyword and the space name, usable wherever the listed table, column, DDL and constraint option
 * interfaces are accepted. The internal constructors reject a null child by name before delegating
 * to protected constructors that store the pair, and the other protected constructors create error
 * nodes from a location, raw text or a single atom. GetSlot exposes the children at positions 0
 * and 1, and the nested serializer writes and reads them in that order. Copy, Replace and the
 * Builder make new nodes through SyEmit, and Copy reuses the existing keyword.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{

    /// <summary>
    /// In DbSpace 
    /// </summary> 
    public class SyInDbSpace :
        SyCompound,
        ISqlCreateTableOption,
        ISqlCreateTableProperty,
        ISqlDdlOption,
        ISqlCompound,
        ISqlColumnDefinitionOption,
        ISqlOrderSensitiveOption,
        ISqlConstraintCharacteristics 
    {
        /// <summary>
        /// In Keyword Node
        /// </summary>
        public readonly SqlKeyword In;
        /// <summary>
        /// sql name node
        /// </summary>
        public readonly SqlName DbSpaceName;
        /// <summary>
        /// The name of the node used to represent SyCompound
        /// </summary>
        public const string NodeName = "InDbSpace";
        /// <summary>
        /// Cached factory instance, null until the Factory property first creates it.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// The unique key for this class
        /// </summary>
        private const long uniqueKey = 639276723919633201L;


        #region Constructors

        /// <summary>
        /// Creates a new instance of the type <see cref="SyInDbSpace"/> representing sqlcode.
        /// </summary>
        /// <param name="in">In Keyword Node</param>
        /// <param name="dbSpaceName">sql name node</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal SyInDbSpace(SqlKeyword @in, SqlName dbSpaceName)
            : this(MemberValidation(@in, dbSpaceName) ? @in : null, dbSpaceName, 0)
        {
        }

        /// <summary>
        /// Reports only the first null child, checking In before DbSpaceName, so when both are null
        /// the exception names "In". It returns true so it can run inside constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @in, SqlName dbSpaceName)
        {
            string __paramName =
                @in is null ? "In" :
                dbSpaceName is null ? "DbSpaceName" :
                null;
            if (__paramName != null)
                throw new System.ArgumentNullException(__paramName, "SyInDbSpace must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores both children without validation; the int parameter only separates this signature
        /// from the validated two-argument constructor. The serializer uses it when reading.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyInDbSpace(SqlKeyword @in, SqlName dbSpaceName, int __filler) : base(0)
        {
            this.In = @in;
            this.DbSpaceName = dbSpaceName;
        }

        /// <summary>
        /// Creates a new instance of the type <see cref="SyInDbSpace"/> representing sqlcode.
        /// </summary>
        /// <param name="in">In Keyword Node</param>
        /// <param name="dbSpaceName">sql name node</param>
        /// <param name="locationInfo">Location information for the node</param>
        [ExcludeFromCodeCoverage]
        internal SyInDbSpace(SqlKeyword @in, SqlName dbSpaceName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@in, dbSpaceName) ? @in : null, dbSpaceName)
        {
        }

        /// <summary>
        /// Stores the children with a location and passes false as the base error flag, marking a
        /// normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyInDbSpace(ref LocationInfo locationInfo, SqlKeyword @in, SqlName dbSpaceName)
            : base(ref locationInfo, false)
        {
            this.In = @in;
            this.DbSpaceName = dbSpaceName;
        }

        /// <summary>
        /// Creates a new instance of the type <see cref="SyInDbSpace"/>, 
        /// representing an error node.
        /// </summary>
        /// <param name="locationInfo">Location information for the node</param>
        /// <param name="isError">Parameter used to diferentiate this constructor from other
        /// contructors with the same types of parameters.</param>
        [ExcludeFromCodeCoverage]
        protected SyInDbSpace(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text; both readonly children are never assigned and stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyInDbSpace(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, passing true as the error flag; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyInDbSpace(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single atom; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyInDbSpace(PlainAtom node)
            : base(node) { }

        #endregion

        #region Fields

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SyConstants.InDbSpace; }
        }

        /// <summary>
        /// Index 0 is the keyword and 1 the name, matching a SlotCount of 2. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.In);
                case 1: return slot.Fill(this.DbSpaceName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Factory meant for creation of unitary <see cref="SyInDbSpace"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SyInDbSpace, Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the cached one afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Public Methods

        #region Copy Methods
        /// <summary>
        /// A null dbSpaceName keeps the current name, and the keyword is taken from this node in
        /// every case. The copy and the token source then go to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyInDbSpace Copy(SqlName dbSpaceName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SyInDbSpace copy = SyEmit.Instance.CreateInDbSpace(In, dbSpaceName ?? DbSpaceName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Replace Methods
        /// <summary>
        /// Applies the replacer context to both children in slot order and emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateInDbSpace(ctx.Apply(this.In), ctx.Apply(this.DbSpaceName));
        }
        #endregion

        #endregion

        #region NodeFactory
        /// <summary>
        /// Provides error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyInDbSpace, Builder>
        {
            protected override SyInDbSpace CreateErrorNode(ref LocationInfo location)
            {
                return new SyInDbSpace(ref location);
            }

            protected override SyInDbSpace CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyInDbSpace(text);
            }

            public override Builder CreateBuilder(SyInDbSpace node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        /// <summary>
        /// Exported as a serializer delegate under the class's unique key. The write order of
        /// keyword then name must match the read order in CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyInDbSpace>
        {
            public override long Key { get { return SyInDbSpace.uniqueKey; } }
            protected override void WriteChildren(SyInDbSpace node, SerializerContext ctx)
            {
                        ctx.Write(node.In);
                        ctx.Write(node.DbSpaceName);
            }
            protected override SyInDbSpace CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the unvalidated constructor, so MemberValidation does not run
                // on values read back from the stream.
                return new SyInDbSpace((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        /// Builder that tracks only the name, in a Member slot that is filled either by value or
        /// through an attached child builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyInDbSpace>
        {
            Member<SqlName> dbSpaceName;

            public Builder(SyInDbSpace origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the slot by assigning Value directly, which skips the public setter's
                    // null check and its SetValue call.
                    this.dbSpaceName.Value = origin.DbSpaceName;
                }
            }


            public override int TypeId
            {
                get { return SyConstants.InDbSpace; }
            }
            public SqlName DbSpaceName
            {
                get { return this.dbSpaceName.Value; }
                // A null value throws here. A non-null one is stored through SetValue, which
                // receives this builder as well.
                set {
                    this.dbSpaceName.SetValue(value ?? throw new System.ArgumentNullException("value", "DbSpaceName value can't be null."), this); }
            }
            /// <summary>
            /// Gets a child builder for the name from the given factory, passing the member slot by
            /// reference so the result is bound to it.
            /// </summary>
            public TBuilder GetDbSpaceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.dbSpaceName);
            }

            /// <summary>
            /// Attaches an existing builder to the name slot, with this builder passed along to the
            /// slot.
            /// </summary>
            public void SetDbSpaceNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.dbSpaceName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy bound to this builder that reaches the dbSpaceName field by
            /// reference through the lambda.
            /// </summary>
            public MemberProxy<SqlName> GetDbSpaceNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, member => ref member.dbSpaceName);
            }
            /// <summary>
            /// GetValue resolves the slot's current name. With an origin, the copy keeps the
            /// origin's keyword, and if the name resolves to null, Copy's fallback keeps the
            /// origin's name. Without an origin, a new node is emitted with the collected comments,
            /// and an ArgumentNullException from that call is turned into a missing-member
            /// exception.
            /// </summary>
            protected override SyInDbSpace BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.dbSpaceName.GetValue(), CopyTrackerToken);
                try
                {
                    return SyEmit.Instance.InDbSpace(this.dbSpaceName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
        #endregion
    }
}
