using System;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The base class for objects that represents a OraPrecisionIntegerUndefined language construct.
    /// </summary>
    public class OraPrecisionIntegerUndefined : SqlDataTypeSizeArgument
    {
        /// <summary> Represents the name of the OraPrecisionIntegerUndefined node. </summary>
        public const string NodeName = "PrecisionIntegerUndefined";
        /// <summary> Stores a reference to an empty node used only to represent its type. </summary>
        static readonly Nil /*!*/ InitToken;
        /// <summary>
        /// Created lazily on first access of Factory, without synchronization.
        /// </summary>
        private static NodeFactory factory;


        #region Ast Properties

        /// <summary>
        /// Gets the precision value for this node.
        /// </summary>
        public override string GetPrecisionValue()
        {
            // The precision text is the operator token's own text; this throws
            // NullReferenceException on error nodes, where Multiply is never set.
            return Multiply.Text;
        }

        #endregion


        /// <summary> Represents the aplication wide unique identifier for this type. </summary>
        private const long uniqueKey = 639276723780896900L;


        #region Catalog Members

        /// <summary> Represents the Multiply Ast node. </summary>
        public readonly SqlOperator /*!*/ Multiply;
        #endregion

        #region Catalog Constructors
        /// <summary>
        /// Constructs a <see cref="OraPrecisionIntegerUndefined"/> instance with the received children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPrecisionIntegerUndefined(SqlOperator /*!*/ multiply)
            : this(MemberValidation(multiply) ? multiply : null, 0)

        {
        }
        /// <summary>
        /// Verifies that the received children are not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlOperator /*!*/ multiply)
        {
            // The only child is the operator token; a null one is rejected.
            if (multiply == null) throw /*#*/ new System.ArgumentNullException("Multiply", "OraPrecisionIntegerUndefined must not contain null members.");
            // Always true when reached; this only lets the check run inside the constructor
            // initializer.
            return true;
        }
        /// <summary>
        /// Receives the received children, using them directly to form the corresponding node members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionIntegerUndefined(SqlOperator /*!*/ multiply, int __filler)
            : base(0)

        {
            // Makes the static constructor run so InitToken is available.
            var _ = InitToken; // Ensure all localization strings used by the Ast are initialized.
            // Stored as given; the serializer path does no null check.
            this.Multiply = multiply;
        }


        /// <summary>
        ///  Constructs an unitialized instance of <see cref="OraPrecisionIntegerUndefined"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPrecisionIntegerUndefined(
            SqlOperator /*!*/ multiply,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(multiply) ? multiply : null)
        {
            
        }
        /// <summary>
        ///  Initializes an instance of <see cref="OraPrecisionIntegerUndefined"/> with the given node members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionIntegerUndefined(
            ref LocationInfo /*!*/ locationInfo, 
            SqlOperator /*!*/ multiply)
            : base(ref locationInfo, false)

        {
            // The same static-initialization access, needed on every construction path.
            var _ = InitToken; // Ensure all localization strings used by the Ast are initialized.
            this.Multiply = multiply;
        }
        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionIntegerUndefined"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionIntegerUndefined(ref LocationInfo /*!*/ locationInfo, bool isError) : base(ref locationInfo, isError) { var _ = InitToken; }

        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionIntegerUndefined"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPrecisionIntegerUndefined(Sequence<PlainAtom> text) : base(text) { var _ = InitToken; }
        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionIntegerUndefined"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPrecisionIntegerUndefined(ref LocationInfo /*!*/ locationInfo) : base(ref locationInfo, true) { var _ = InitToken; }

        /// <summary>
        /// Creates an OraPrecisionIntegerUndefined from a precedent node. This constructor is automatically called from the <see cref="OraPrecisionIntegerUndefined.Builder"/>
        /// when Build() is called on a builder created by To&lt;OraPrecisionIntegerUndefined&gt;().
        /// It is not intended to be used directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionIntegerUndefined(PlainAtom node) : base(node) { var _ = InitToken; }
        #endregion

        #region Compound Overrides
        /// <summary>
        /// Must match the Builder's TypeId constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PrecisionIntegerUndefined; } }
        /// <summary>
        /// The operator is the only slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Multiply);
            throw new System.ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Must match the single index GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion



        #region Factory
        /// <summary>
        /// Gets the <see cref="Factory{TNode, TBuilder}"/> instance used to perform Error nodes creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPrecisionIntegerUndefined, OraPrecisionIntegerUndefined.Builder> Factory 
        {
            // Lazily cached NodeFactory.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy

        /// <summary>
        /// Copies the current instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public OraPrecisionIntegerUndefined Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The node has no editable members, so the copy always reuses this node's operator.
            var copy = OraEmit.Instance.CreatePrecisionIntegerUndefined(
                this.Multiply
            );
            // Records this node as the source of the copy for tracking.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace
        /// <summary>
        /// A null result from Apply makes validation throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePrecisionIntegerUndefined(
                ctx.Apply(this.Multiply)
            );
        }
        #endregion

        #region Language Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        /// <summary>
        /// Runs before first use of the type, copying the shared InitToken into this type.
        /// </summary>
        static OraPrecisionIntegerUndefined()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// Represents the factory that creates empty instances of the containing node and status nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPrecisionIntegerUndefined, OraPrecisionIntegerUndefined.Builder>
        {
            /// <summary>
            /// Error node with a location and no operator.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraPrecisionIntegerUndefined CreateErrorNode(ref LocationInfo location)
            {
                return new OraPrecisionIntegerUndefined(ref location);
            }
            /// <summary>
            /// Error node that wraps unparsed text.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraPrecisionIntegerUndefined CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPrecisionIntegerUndefined(text);
            }
            [ExcludeFromCodeCoverage]
            public override OraPrecisionIntegerUndefined.Builder CreateBuilder(OraPrecisionIntegerUndefined node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Represents a serializer delegate used to serialize instances of OraPrecisionIntegerUndefined.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPrecisionIntegerUndefined>
        {
            /// <summary>
            /// Stream key; it must remain unique and unchanged.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraPrecisionIntegerUndefined node, SerializerContext ctx)
            {
                ctx.Write(node.Multiply);
            }
            /// <summary>
            /// Reads the one child that WriteChildren wrote.
            /// </summary>
            protected override OraPrecisionIntegerUndefined CreateObject(SerializerContext ctx)
            {
                return new OraPrecisionIntegerUndefined(
                    (SqlOperator)ctx.Read(),
                    0
                );
            }
        }
        /// <summary>
        /// Represents the builder of OraPrecisionIntegerUndefined instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPrecisionIntegerUndefined>
        {
            #region Constructors
            /// <summary>
            /// There is no member to seed; a builder with an origin can only copy it.
            /// </summary>
            public Builder(OraPrecisionIntegerUndefined origin = null) : base(origin)
            {
            }
            #endregion
            #region AstBuilder Overrides
            public override int TypeId { get { return OraConstants.PrecisionIntegerUndefined; } }
            #endregion
            /// <summary>
            /// Builds a copy of the origin, or else a new node through OraEmit using only the
            /// collected comments.
            /// </summary>
            protected override OraPrecisionIntegerUndefined BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    // Any ArgumentNullException from OraEmit is turned into a missing-member
                    // error.
                    try
                    {
                        return OraEmit.Instance.PrecisionIntegerUndefined(
                            base.Comments
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        throw base.GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion

    }
}
