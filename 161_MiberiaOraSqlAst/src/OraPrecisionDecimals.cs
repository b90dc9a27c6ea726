using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The base class for objects that represents a OraPrecisionDecimals language construct.
    /// </summary>
    public class OraPrecisionDecimals : OraCompound
    {
        /// <summary> Represents the name of the OraPrecisionDecimals node. </summary>
        public const string NodeName = "PrecisionDecimals";
        /// <summary>
        /// Created on first access of Factory and cached; the check-then-assign is not locked, so
        /// concurrent first reads may each create a NodeFactory, and the last one written is kept.
        /// </summary>
        private static NodeFactory factory;


        /// <summary> Represents the aplication wide unique identifier for this type. </summary>
        private const long uniqueKey = 639276723780893388L;


        #region Catalog Members

        /// <summary> Represents the Comma Ast node. </summary>
        public readonly SqlPunctuator /*!*/ Comma;
        /// <summary> Represents the Value Ast node. </summary>
        public readonly SqlDataTypeSizeArgument /*!*/ Value;
        #endregion

        #region Catalog Constructors
        /// <summary>
        /// Constructs a <see cref="OraPrecisionDecimals"/> instance with the received children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPrecisionDecimals(SqlPunctuator /*!*/ comma, SqlDataTypeSizeArgument /*!*/ value)
            : this(MemberValidation(comma, value) ? comma : null, value, 0)

        
        {
        }
        /// <summary>
        /// Verifies that the received children are not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator /*!*/ comma, SqlDataTypeSizeArgument /*!*/ value)
        {
            // Comma is checked before Value, so when both are null the exception names "Comma".
            var nullMember = comma == null ? "Comma" : value == null ? "Value" : null;
            // Throws before any base constructor runs, so a node with a null child is never
            // constructed through this path.
            if (nullMember != null) throw /*#*/ new System.ArgumentNullException(nullMember, "OraPrecisionDecimals must not contain null members.");
            // Always true when reached; this only lets the check run inside the constructor
            // initializer.
            return true;
        }
        /// <summary>
        /// Receives the received children, using them directly to form the corresponding node members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionDecimals(SqlPunctuator /*!*/ comma, SqlDataTypeSizeArgument /*!*/ value, int __filler)
            : base(0)

        {
            // The children are stored as given, with no null check; the serializer reaches this
            // constructor directly, so a null read from the stream ends up in the node.
            this.Comma = comma;
            this.Value = value;
        }


        /// <summary>
        ///  Constructs an unitialized instance of <see cref="OraPrecisionDecimals"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPrecisionDecimals(
            SqlPunctuator /*!*/ comma, 
            SqlDataTypeSizeArgument /*!*/ value,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(comma, value) ? comma : null, value)
        {
            
        }
        /// <summary>
        ///  Initializes an instance of <see cref="OraPrecisionDecimals"/> with the given node members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionDecimals(
            ref LocationInfo /*!*/ locationInfo, 
            SqlPunctuator /*!*/ comma, 
            SqlDataTypeSizeArgument /*!*/ value)
            : base(ref locationInfo, false)

        {
            // Reached after MemberValidation from the location-aware internal constructor, so both
            // members are non-null there.
            this.Comma = comma;
            this.Value = value;
        }
        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionDecimals"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionDecimals(ref LocationInfo /*!*/ locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionDecimals"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPrecisionDecimals(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Creates an Error node instance of <see cref="OraPrecisionDecimals"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPrecisionDecimals(ref LocationInfo /*!*/ locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Creates an OraPrecisionDecimals from a precedent node. This constructor is automatically called from the <see cref="OraPrecisionDecimals.Builder"/>
        /// when Build() is called on a builder created by To&lt;OraPrecisionDecimals&gt;().
        /// It is not intended to be used directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrecisionDecimals(PlainAtom node) : base(node) { }
        #endregion

        #region Compound Overrides
        /// <summary>
        /// Type id reported by the node; the Builder's TypeId returns the same constant, and the
        /// two must stay equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PrecisionDecimals; } }
        /// <summary>
        /// Slot order is Comma, then Value, which is the source order, and the serializer writes
        /// the children in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the comma punctuator in front of the decimals value.
            if (index == 0) return slot.Fill(this.Comma);
            if (index == 1) return slot.Fill(this.Value);
            // Only indices 0 and 1 are valid; any other index throws, in line with SlotCount of 2.
            throw new System.ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Must match the number of indices GetSlot accepts; if a member is added, both have to
        /// change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion



        #region Factory
        /// <summary>
        /// Gets the <see cref="Factory{TNode, TBuilder}"/> instance used to perform Error nodes creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPrecisionDecimals, OraPrecisionDecimals.Builder> Factory 
        {
            // Lazily created and cached in the static field on first use.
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
        public OraPrecisionDecimals Copy(
            SqlDataTypeSizeArgument value = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The Comma is always carried over from this node; only Value can be replaced, and a
            // null argument keeps the current Value.
            var copy = OraEmit.Instance.CreatePrecisionDecimals(
                this.Comma,
                value == null ? this.Value : value
            );
            // Records this node as the source of the copy in the base tracking, using the token
            // source when one is given.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace
        /// <summary>
        /// Builds a new node from the replacer's result for each child, in slot order, instead of
        /// changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // When either Apply result is null, the internal constructor's validation throws
            // ArgumentNullException.
            return OraEmit.Instance.CreatePrecisionDecimals(
                ctx.Apply(this.Comma),
                ctx.Apply(this.Value)
            );
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// Represents the factory that creates empty instances of the containing node and status nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPrecisionDecimals, OraPrecisionDecimals.Builder>
        {
            /// <summary>
            /// Error node carrying only a location, with no children set.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraPrecisionDecimals CreateErrorNode(ref LocationInfo location)
            {
                return new OraPrecisionDecimals(ref location);
            }
            /// <summary>
            /// Error node wrapping raw text that could not be parsed into this construct.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraPrecisionDecimals CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPrecisionDecimals(text);
            }
            /// <summary>
            /// Creates a builder seeded from an existing node, so Build() makes a modified copy of
            /// it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override OraPrecisionDecimals.Builder CreateBuilder(OraPrecisionDecimals node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Represents a serializer delegate used to serialize instances of OraPrecisionDecimals.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPrecisionDecimals>
        {
            /// <summary>
            /// Identifies this node type in a serialized stream, so it must stay unique and
            /// unchanged, or data written earlier cannot be read.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in the same order.
            /// </summary>
            protected override void WriteChildren(OraPrecisionDecimals node, SerializerContext ctx)
            {
                ctx.Write(node.Comma);
                ctx.Write(node.Value);
            }
            /// <summary>
            /// Read order must match WriteChildren: Comma first, then Value.
            /// </summary>
            protected override OraPrecisionDecimals CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so no null check is made on the values read.
                return new OraPrecisionDecimals(
                    (SqlPunctuator)ctx.Read(),
                    (SqlDataTypeSizeArgument)ctx.Read(),
                    0
                );
            }
        }
        /// <summary>
        /// Represents the builder of OraPrecisionDecimals instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPrecisionDecimals>
        {
            #region Constructors
            /// <summary>
            /// A null origin starts an empty builder, which builds a new node through OraEmit.
            /// </summary>
            public Builder(OraPrecisionDecimals origin = null) : base(origin)
            {
                // Only Value is exposed for editing; the Comma always comes from the origin when
                // Build copies it.
                if (origin != null)
                {
                    // Seeds the Value member so the unchanged value is kept unless it is set
                    // again.
                    value.Value = origin.Value;
                }
            }
            #endregion
            #region AstBuilder Overrides
            public override int TypeId { get { return OraConstants.PrecisionDecimals; } }
            #endregion
            /// <summary> Represents the Value builder member. </summary>
            Member<SqlDataTypeSizeArgument> value;
            /// <summary>
            /// A null value is rejected at once, instead of when Build is called.
            /// </summary>
            public SqlDataTypeSizeArgument Value { get { return this.value.Value; } set { this.value.SetValue(value ?? throw /*#*/new System.ArgumentNullException("value", "Value value can't be null."), this); } }
            #region Member getters
            /// <summary>
            /// Returns a nested builder for the Value member, created with the given factory.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSizeArgument where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref value); }
            #endregion
            #region Member setters
            /// <summary>
            /// Sets the Value member to be produced by the given builder.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSizeArgument { value.SetBuilder(builder, this); }
            #endregion
            #region Member slot getters
            /// <summary>
            /// Proxy that gives ref access to the builder's value member field.
            /// </summary>
            public MemberProxy<SqlDataTypeSizeArgument> GetValueSlot() { return CreateMemberProxy<Builder, SqlDataTypeSizeArgument>(this, (Builder builder) => ref builder.value); }
            #endregion
            /// <summary>
            /// With an origin, builds a copy that keeps the origin's Comma; without one, creates a
            /// new node from Value and the collected comments.
            /// </summary>
            protected override OraPrecisionDecimals BuildImpl()
            {
                if (Origin != null)
                {
                    // The copy is registered against this builder's tracker token.
                    return Origin.Copy(
                        value.GetValue(),
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    // A Value that was never set comes out as a null argument, and that
                    // ArgumentNullException is turned into a missing-member error.
                    try
                    {
                        return OraEmit.Instance.PrecisionDecimals(
                            value.GetValue(),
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
