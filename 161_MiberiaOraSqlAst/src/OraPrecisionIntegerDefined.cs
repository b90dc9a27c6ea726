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
    /// The base class for objects that represents a OraPrecisionIntegerDefined language construct.
    /// </summary>
    public class OraPrecisionIntegerDefined : SqlDataTypeSizeArgument
    {
        /// <summary> Represents the name of the OraPrecisionIntegerDefined node. </summary>
        public const string NodeName = "PrecisionIntegerDefined";
        /// <summary> Stores a reference to an empty node used only to represent its type. </summary>
        static readonly Nil /*!*/ InitToken;
        /// <summary>
        /// Lazily created by the Factory getter; the creation is not synchronized.
        /// </summary>
        private static NodeFactory factory;


        #region Ast Properties

        /// <summary>
        /// Gets the precision value for this node.
        /// </summary>
        public override string GetPrecisionValue()
        {
            // Always returns the empty string for a defined precision; the precision is held in
            // Value and is not turned into text here.
            return string.Empty;
        }

        #endregion


        /// <summary> Represents the aplication wide unique identifier for this type. </summary>
        private const long uniqueKey = 639276723780895200L;


        #region Catalog Members

        /// <summary> Represents the Value Ast node. </summary>
        public readonly SqlExpr /*!*/ Value;
        #endregion

        #region Catalog Constructors
        /// <summary>
        /// Constructs a <see cref="OraPrecisionIntegerDefined"/> instance with the received children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPrecisionIntegerDefined(SqlExpr /*!*/ value)
            : this(MemberValidation(value) ? value : null, 0)

        {
        }
        /// <summary>
        /// Verifies that the received children are not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr /*!*/ value)
        {
            // Reports the parameter name as "Value", the member name, rather than the
            // constructor's parameter name.
            if (value == null) throw /*#*/ new System.ArgumentNullException("Value", "OraPrecisionIntegerDefined must not contain null members.");
            // Always true when reached; this only lets the check run inside the constructor
            // initializer.
            return true;
        }
        /// <summary>
        /// Receives the received children, using them directly to form the corresponding node members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionIntegerDefined(SqlExpr /*!*/ value, int __filler)
            : base(0)

        {
            // Reading the static field makes the static constructor run, so
            // OraLanguageServices.InitToken is set up before the node is used.
            var _ = InitToken; // Ensure all localization strings used by the Ast are initialized.
            // No null check here; the serializer calls this constructor directly.
            this.Value = value;
        }


        /// <summary>
        ///  Constructs an unitialized instance of <see cref="OraPrecisionIntegerDefined"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPrecisionIntegerDefined(
            SqlExpr /*!*/ value,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(value) ? value : null)
        {
            
        }
        /// <summary>
        ///  Initializes an instance of <see cref="OraPrecisionIntegerDefined"/> with the given node members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionIntegerDefined(
            ref LocationInfo /*!*/ locationInfo, 
            SqlExpr /*!*/ value)
            : base(ref locationInfo, false)

        {
            // The same static-initialization access as in the other constructors, needed on every
            // construction path.
            var _ = InitToken; // Ensure all localization strings used by the Ast are initialized.
            this.Value = value;
        }
        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionIntegerDefined"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionIntegerDefined(ref LocationInfo /*!*/ locationInfo, bool isError) : base(ref locationInfo, isError) { var _ = InitToken; }

        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionIntegerDefined"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPrecisionIntegerDefined(Sequence<PlainAtom> text) : base(text) { var _ = InitToken; }
        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionIntegerDefined"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPrecisionIntegerDefined(ref LocationInfo /*!*/ locationInfo) : base(ref locationInfo, true) { var _ = InitToken; }

        /// <summary>
        /// Creates an OraPrecisionIntegerDefined from a precedent node. This constructor is automatically called from the <see cref="OraPrecisionIntegerDefined.Builder"/>
        /// when Build() is called on a builder created by To&lt;OraPrecisionIntegerDefined&gt;().
        /// It is not intended to be used directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionIntegerDefined(PlainAtom node) : base(node) { var _ = InitToken; }
        #endregion

        #region Compound Overrides
        /// <summary>
        /// Must equal the Builder's TypeId constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PrecisionIntegerDefined; } }
        /// <summary>
        /// Value is the only child, at index 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Value);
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
        public static Factory<OraPrecisionIntegerDefined, OraPrecisionIntegerDefined.Builder> Factory 
        {
            // The same unlocked lazy caching as the other node types.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy

        /// <summary>
        /// Copies the current instance.
        /// </summary>
        /// <param name="value">
        /// If passed, the resulting instance's value member will be set to the given value; Otherwise, the copy would receive the 
        /// copied value of this instance.
        /// </param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public OraPrecisionIntegerDefined Copy(
            SqlExpr value = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's Value, so Copy cannot be used to clear it.
            var copy = OraEmit.Instance.CreatePrecisionIntegerDefined(
                value == null ? this.Value : value
            );
            // Links the copy to this node for copy tracking.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace
        /// <summary>
        /// A null result from Apply makes validation throw ArgumentNullException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePrecisionIntegerDefined(
                ctx.Apply(this.Value)
            );
        }
        #endregion

        #region Language Services
        /// <summary>
        /// Ties this node to the Ora language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        /// <summary>
        /// Runs before the first instance is created or a static member is used, copying the shared
        /// InitToken into this type.
        /// </summary>
        static OraPrecisionIntegerDefined()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// Represents the factory that creates empty instances of the containing node and status nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPrecisionIntegerDefined, OraPrecisionIntegerDefined.Builder>
        {
            /// <summary>
            /// Error node with a location and no Value.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraPrecisionIntegerDefined CreateErrorNode(ref LocationInfo location)
            {
                return new OraPrecisionIntegerDefined(ref location);
            }
            /// <summary>
            /// Error node that wraps unparsed text.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraPrecisionIntegerDefined CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPrecisionIntegerDefined(text);
            }
            [ExcludeFromCodeCoverage]
            public override OraPrecisionIntegerDefined.Builder CreateBuilder(OraPrecisionIntegerDefined node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Represents a serializer delegate used to serialize instances of OraPrecisionIntegerDefined.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPrecisionIntegerDefined>
        {
            /// <summary>
            /// Stream key for this node type; changing it stops older serialized data from being
            /// read.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraPrecisionIntegerDefined node, SerializerContext ctx)
            {
                ctx.Write(node.Value);
            }
            /// <summary>
            /// The single child is read back in the same position it was written.
            /// </summary>
            protected override OraPrecisionIntegerDefined CreateObject(SerializerContext ctx)
            {
                return new OraPrecisionIntegerDefined(
                    (SqlExpr)ctx.Read(),
                    0
                );
            }
        }
        /// <summary>
        /// Represents the builder of OraPrecisionIntegerDefined instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPrecisionIntegerDefined>
        {
            #region Constructors
            /// <summary>
            /// Seeds Value from the origin so Build copies it unchanged unless it is set again.
            /// </summary>
            public Builder(OraPrecisionIntegerDefined origin = null) : base(origin)
            {
                if (origin != null)
                {
                    value.Value = origin.Value;
                }
            }
            #endregion
            #region AstBuilder Overrides
            public override int TypeId { get { return OraConstants.PrecisionIntegerDefined; } }
            #endregion
            /// <summary> Represents the Value builder member. </summary>
            Member<SqlExpr> value;
            /// <summary>
            /// A null assignment throws right away.
            /// </summary>
            public SqlExpr Value { get { return this.value.Value; } set { this.value.SetValue(value ?? throw /*#*/new System.ArgumentNullException("value", "Value value can't be null."), this); } }
            #region Member getters
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref value); }
            #endregion
            #region Member setters
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { value.SetBuilder(builder, this); }
            #endregion
            #region Member slot getters
            /// <summary>
            /// Proxy that gives ref access to the value member field.
            /// </summary>
            public MemberProxy<SqlExpr> GetValueSlot() { return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.value); }
            #endregion
            /// <summary>
            /// Unlike the other two builders, this one passes no comments to OraEmit when it builds
            /// a new node.
            /// </summary>
            protected override OraPrecisionIntegerDefined BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        value.GetValue(),
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    // An unset Value comes out as an ArgumentNullException and is reported as a
                    // missing member.
                    try
                    {
                        return OraEmit.Instance.PrecisionIntegerDefined(
                            value.GetValue()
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
