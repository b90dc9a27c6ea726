/*
 * Models one T-SQL REVOKE target as an immutable syntax node: an optional securable-class keyword,
 * an optional scope-resolution operator and a required securable name. The node exposes its three
 * members to generic tree code through numbered slots. It offers Copy and Replace to derive
 * changed nodes, and a serializer that writes and reads the members in one fixed order. The nested
 * Builder holds mutable member values and turns them into a node, either by copying an origin node
 * or by emitting a new one through TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    #region TSqlRevokeClassType Node
    public class TSqlRevokeClassType : TSqlCompound, ISqlObjectNamePrivileges
    {
        /// <summary>
        /// Empty when no class keyword was written; Securable is the only member the constructors
        /// require to be non-null.
        /// </summary>
        public readonly Option<TSqlSecurableClassKeyword> Class;
        public readonly Option<TSqlOperator> ScopeResolution;
        public readonly SqlName Securable;

        public const string NodeName = "RevokeClassType";
        #region NODE AND BUILDER IMPLEMENTATION
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the serializer Key so serialized data can be matched back to this node type.
        /// </summary>
        private const long uniqueKey = 639276723842404228L;

        #region Node constructor and fields
        /// <summary>
        /// Constructor to initialize all its members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRevokeClassType(Option<TSqlSecurableClassKeyword> @class, Option<TSqlOperator> scopeResolution, SqlName securable) : this(MemberValidation(securable) ? @class : default, scopeResolution, securable, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlRevokeClassType(Option<TSqlSecurableClassKeyword> @class, Option<TSqlOperator> scopeResolution, SqlName securable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(securable) ? @class : default, scopeResolution, securable) { }

        /// <summary>
        /// The unused int parameter sets this overload apart from the internal one with the same
        /// member list; the serializer calls it directly, so no null check runs for deserialized
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRevokeClassType(Option<TSqlSecurableClassKeyword> @class, Option<TSqlOperator> scopeResolution, SqlName securable, int __filler)
            : base(0)
        {
            Class = @class;
            ScopeResolution = scopeResolution;
            Securable = securable;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
        ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName securable)
        {
            // Holds the parameter name to report, or null when nothing is missing; only Securable
            // is checked because the two Option members are always present as values.
            string nullValue = securable == null ? "Securable" : null;
            if (nullValue != null)
            {
                throw new ArgumentNullException(nullValue, "TSqlRevokeClassType must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Constructor to initialize all members.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
        ExcludeFromCodeCoverage]
        protected TSqlRevokeClassType(
            ref LocationInfo locationInfo,
            Option<TSqlSecurableClassKeyword> @class,
            Option<TSqlOperator> scopeResolution,
            SqlName securable
        ) : base(ref locationInfo, false)
        {
            Class = @class;
            ScopeResolution = scopeResolution;
            Securable = securable;
        }

        /// <summary>
        /// Constructor to initialize all members.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
        ExcludeFromCodeCoverage]
        protected TSqlRevokeClassType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>Constructor to inialize the node from a text sequence.</summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRevokeClassType(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>Constructor to inialize the node from a location info.</summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRevokeClassType(ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
        }

        /// <summary>Constructor to inialize the node from a plain atom.</summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRevokeClassType(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.RevokeClassType;

        /// <summary>
        /// Slot order 0 Class, 1 ScopeResolution, 2 Securable must agree with SlotCount and with
        /// the serializer's member order; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Class.Fill(ref slot);
                case 1: return ScopeResolution.Fill(ref slot);
                case 2: return slot.Fill(Securable);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Public constructor
        /// <summary>
        /// Constructor to inialize the node with all data received.
        /// </summary>
        /// <remarks>FACTORY AUTO GENERATED</remarks>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlRevokeClassType, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each null argument keeps the current member. The operator is chosen by flag: true gives
        /// Operator.ScopeResolution, false gives Option.Empty, null keeps ScopeResolution as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRevokeClassType Copy(
            Option<TSqlSecurableClassKeyword>? @class = null,
            bool? scopeResolution = null,
            SqlName securable = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // For example, Copy(scopeResolution: false) on a node with the operator returns a node
            // with the same Class and Securable and no operator; Copy() with no arguments rebuilds
            // an equal node.
            var newNode = TSqlEmit.Instance.CreateRevokeClassType(@class.HasValue ? @class.Value : Class,scopeResolution.HasValue ? scopeResolution.Value ? (Option<TSqlOperator>)Operator.ScopeResolution : Option.Empty : ScopeResolution, securable ?? Securable);
            // Records the new node as derived from this one, using the optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes each member through the replacer context and builds a new node from the results
        /// in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateRevokeClassType(
                ctx.Apply(Class),
                ctx.Apply(ScopeResolution),
                ctx.Apply(Securable)
            );
        }
        #endregion
        #endregion

        #region Private classes
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlRevokeClassType, TSqlRevokeClassType.Builder>
        {
            /// <summary>
            /// Error nodes hold only a location or raw text and leave all three members unset.
            /// </summary>
            protected override TSqlRevokeClassType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRevokeClassType(ref location);
            }

            protected override TSqlRevokeClassType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRevokeClassType(text);
            }

            public override TSqlRevokeClassType.Builder CreateBuilder(TSqlRevokeClassType node)
            {
                return new TSqlRevokeClassType.Builder(node);
            }
        }

        #region Serialization
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlRevokeClassType>
        {
            public override long Key => TSqlRevokeClassType.uniqueKey;

            /// <summary>
            /// The write order Class, ScopeResolution, Securable must match the read order in
            /// CreateObject, or the members are read back into the wrong places.
            /// </summary>
            protected override void WriteChildren(TSqlRevokeClassType node, SerializerContext ctx)
            {
                node.Class.Serialize(ctx);
                node.ScopeResolution.Serialize(ctx);
                ctx.Write(node.Securable);
            }

            protected override TSqlRevokeClassType CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so each Read call consumes the value
                // written in the same position by WriteChildren.
                return new TSqlRevokeClassType(Option<TSqlSecurableClassKeyword>.Read(ctx), Option<TSqlOperator>.Read(ctx), (SqlName)ctx.Read(), 0);
            }
        }

        #endregion

        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TSqlRevokeClassType>
        {
            private TSqlSecurableClassKeyword @class;
            /// <summary>
            /// Null means no decision yet, which Copy reads as keeping the origin's operator.
            /// </summary>
            private bool? scopeResolution;
            private Member<SqlName> securable;

            public Builder(TSqlRevokeClassType origin = null)
                : base(origin)
            {
                // With no origin every field stays at its default, and Securable must be set
                // before building.
                if (origin != null)
                {
                    if (origin.Class.HasValue)
                    {
                        @class = origin.Class.Value;
                    }
                    if (origin.ScopeResolution.HasValue)
                    {
                        // Set to true only when the origin has the operator; otherwise it stays
                        // null rather than false.
                        scopeResolution = origin.ScopeResolution.HasValue;
                    }
                    // Stores the origin's securable directly on the member, bypassing the setter,
                    // so SetModified is not called here.
                    securable.Value = origin.Securable;
                }
            }

            public override int TypeId => TSqlConstants.RevokeClassType;

            
            public TSqlSecurableClassKeyword Class
            {
                get { return @class; }
                // SetModified is called on every assignment, including one that repeats the
                // current value.
                set { @class = value; SetModified(); }
            }

            public bool? ScopeResolution
            {
                get { return scopeResolution; }
                set { scopeResolution = value; SetModified(); }
            }

            public SqlName Securable
            {
                get { return securable.Value; }
                // Null is rejected at assignment; the builder is passed so the member can report
                // the change to it.
                set { securable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Securable value can't be null."), this); }
            }

            /// <summary>
            /// Lets the securable be built by a nested builder, which GetValue resolves at build
            /// time.
            /// </summary>
            public TBuilder GetSecurableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.securable);

            public void SetSecurableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.securable.SetBuilder(builder, this);

            /// <summary>
            /// Gives ref access to the securable field so outside code can read or replace it
            /// through the proxy.
            /// </summary>
            public MemberProxy<SqlName> GetSecurableSlot() => CreateMemberProxy(this, t => ref t.securable);

            protected override TSqlRevokeClassType BuildImpl()
            {
                // Going through Copy keeps the link to the origin and passes CopyTrackerToken, so
                // the change is tracked against the node it came from.
                if (Origin != null)
                {
                    return Origin.Copy(
                        @class,
                        scopeResolution,
                        securable.GetValue(),
                        CopyTrackerToken
                    );
                }
                else
                {
                    // Without an origin the node is emitted fresh and keeps the collected
                    // Comments; an ArgumentNullException from a never-set Securable becomes the
                    // base class's missing-member exception.
                    try
                    {
                        return TSqlEmit.Instance.RevokeClassType(
                            securable.GetValue(),
                            @class,
                            scopeResolution,
                            Comments
                        );
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
    #endregion

}
