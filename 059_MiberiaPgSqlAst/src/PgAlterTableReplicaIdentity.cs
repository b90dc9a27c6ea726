/*
 * Represents the REPLICA IDENTITY action of an ALTER TABLE statement as an immutable syntax node.
 * The node holds a PgKeyword, a SqlKeyword and a choice between a PgUsingIndex and a
 * PgDefaultFullNothingKeyword. The internal constructors reject null members before storing them,
 * while the protected constructors and the serializer store whatever they are given. Tree walkers
 * read the members through three numbered slots, Replace rebuilds the node from transformed
 * members, and Copy swaps only the choice. The nested Builder keeps an editable choice and turns
 * it back into a node, either by copying its origin or by asking PgEmit for a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// All three members are readonly fields set once in a constructor, so a node never changes
    /// after it is built.
    /// </summary>
    public class PgAlterTableReplicaIdentity
        : SqlAlterTableAction
        , IPgAst
    {
        #region Members definition

        /* Token: Replica */
        public readonly PgKeyword Replica;

        /* Token: Identity */
        public readonly SqlKeyword Identity;

        /* Token: Value */
        public readonly
            Choice< PgUsingIndex 
                  , PgDefaultFullNothingKeyword 
                  > Value;

        /// <summary>
        /// Each constructor reads this field into a discard, which forces the class's static
        /// initializer, and with it the read of PgLanguageServices.InitToken, to run before any
        /// instance exists.
        /// </summary>
        private readonly static Nil InitToken = PgLanguageServices.InitToken;

        public const string NodeName = 
            @"AlterTableReplicaIdentity" 
        ;

        private static NodeFactory factory;

        /// <summary>
        /// Exposed as the key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723731470592L;

        #endregion
        #region Constructors

        /// <summary>
        /// MemberValidation sits inside the argument list because a chained constructor call allows
        /// no statements before it; it either throws or returns true, so replica is always passed
        /// on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableReplicaIdentity( PgKeyword replica
                           , SqlKeyword identity
                           , Choice< PgUsingIndex 
                                   , PgDefaultFullNothingKeyword 
                                   > value
        )
            : this(MemberValidation(replica, identity, value) ? replica : null
                , identity
                , value
                , 0
            )
        { }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PgKeyword replica, SqlKeyword identity, Choice< PgUsingIndex 
                                   , PgDefaultFullNothingKeyword 
                                   > value)
        {
            // Checks the members in declaration order and names only the first null one; the
            // choice is checked through its Value rather than as a whole.
            string paramName = replica is null
                ? "Replica"
                : identity is null
                ? "Identity"
                : value.Value is null
                ? "Value"
                : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName
                        , @"PgAlterTableReplicaIdentity must not contain null members.");
            }
            return true;
        }
      
        /// <summary>
        /// This constructor does no null check and is the one the serializer uses; the int
        /// parameter only gives it a signature distinct from the internal constructor with the same
        /// three member types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableReplicaIdentity(PgKeyword replica
                                , SqlKeyword identity
                                , Choice< PgUsingIndex 
                                        , PgDefaultFullNothingKeyword 
                                        > value
                                , int __filler
        )
        : base(0)
        {
            _ = InitToken;
            Replica = replica;
            Identity = identity;
            Value = value;
        }

        /// <summary>
        /// Applies the same null validation as the first constructor, for nodes that carry a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableReplicaIdentity( PgKeyword replica
                           , SqlKeyword identity
                           , Choice< PgUsingIndex 
                                    , PgDefaultFullNothingKeyword 
                                   > value
                           , ref LocationInfo locationInfo
        )
            : this(ref locationInfo
                , MemberValidation(replica, identity, value) ? replica : null
                , identity
                , value
            )
        { }

        /// <summary>
        /// This constructor is unchecked and builds a non-error node: the base receives false,
        /// while the error constructors below pass true or the caller's flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableReplicaIdentity(ref LocationInfo locationInfo
                             , PgKeyword replica
                             , SqlKeyword identity
                             , Choice< PgUsingIndex 
                                     , PgDefaultFullNothingKeyword 
                                     > value
                             )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Replica = replica;
            Identity = identity;
            Value = value;
        }

        // Error node constructors
        [ExcludeFromCodeCoverage]
        protected PgAlterTableReplicaIdentity(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from unparsed text; none of the three members is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        PgAlterTableReplicaIdentity(Sequence< PlainAtom > text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal
        PgAlterTableReplicaIdentity(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected
        PgAlterTableReplicaIdentity(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region Core methods overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableReplicaIdentity;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order is Replica, Identity, Value, and it must agree with SlotCount. For
            // slot 2 the choice fills the slot itself, so whichever alternative it holds is what
            // appears there. Any other index, for example 3, throws.
            int @return = index switch
            {
            0 => slot.Fill(Replica),
            
            1 => slot.Fill(Identity),
            
            2 => Value.Fill(ref slot),
            
            _ => throw new ArgumentException(@"Index out of bounds"),
            };

            return @return;
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory< PgAlterTableReplicaIdentity, PgAlterTableReplicaIdentity.Builder > Factory 
            => factory ?? (factory = new NodeFactory()); 

        /// <summary>
        /// Returns a new node from PgEmit that reuses Replica and Identity. A choice whose Kind is
        /// 0, which the default argument gives, keeps the current Value, so Copy() duplicates the
        /// node unchanged. TrackCopy then links the copy to this node, using the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterTableReplicaIdentity Copy
            ( Choice< PgUsingIndex 
                    , PgDefaultFullNothingKeyword 
                    > value = default
            , ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            var @return = PgEmit.Instance.CreateAlterTableReplicaIdentity(
                Replica
                , Identity
                , value.Kind == 0 ? Value : value);

            this.TrackCopy(@return, trackerTokenSource);

            return @return;
        }

        /// <summary>
        /// Rebuilds the node after ctx has applied its replacements to each member, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PgEmit.Instance.CreateAlterTableReplicaIdentity(
                ctx.Apply(Replica)
                , ctx.Apply(Identity)
                , ctx.Apply< PgUsingIndex 
                           , PgDefaultFullNothingKeyword 
                           >(Value));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        #endregion
        #region Factory

        /// <summary>
        /// Supplies error nodes and builders for the static Factory property, which creates this
        /// factory on first access and caches it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory< PgAlterTableReplicaIdentity, PgAlterTableReplicaIdentity.Builder >
        {
            protected override
            PgAlterTableReplicaIdentity CreateErrorNode(ref LocationInfo location)
                => new PgAlterTableReplicaIdentity(ref location);

            protected override
            PgAlterTableReplicaIdentity CreateErrorNode(Sequence< PlainAtom > text)
                => new PgAlterTableReplicaIdentity(text);

            public override 
            PgAlterTableReplicaIdentity.Builder CreateBuilder(PgAlterTableReplicaIdentity node) 
                => new PgAlterTableReplicaIdentity.Builder(node);
        }

        #endregion
        #region Serialization 

        /// <summary>
        /// The Export attribute lets a MEF composition container discover this class as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer< PgAlterTableReplicaIdentity >
        {

            public override long Key => uniqueKey;

            protected override
            void WriteChildren(PgAlterTableReplicaIdentity node, SerializerContext ctx)
            {
                // The write order Replica, Identity, Value must match the read order in
                // CreateObject.
                ctx.Write<PgKeyword>(node.Replica);
                ctx.Write<SqlKeyword>(node.Identity);
                node.Value.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the filler constructor, so deserialized members are not checked for
            /// null.
            /// </summary>
            protected override
            PgAlterTableReplicaIdentity CreateObject(SerializerContext ctx)
                => new PgAlterTableReplicaIdentity(
                     (PgKeyword)ctx.Read()
                     , (SqlKeyword)ctx.Read()
                     , Choice< PgUsingIndex 
                             , PgDefaultFullNothingKeyword 
                             >.Read(ctx)
                     , 0
                     );
        }

        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public
        class Builder
            : CompoundBuilder< PgAlterTableReplicaIdentity >
        {
            /// <summary>
            /// Working copy of the choice; once valueBuilder has been created, its built result
            /// takes precedence over this field at build time.
            /// </summary>
            Choice< PgUsingIndex 
                  , PgDefaultFullNothingKeyword 
                  > value;
            ChoiceBuilder< PgUsingIndex 
                         , PgDefaultFullNothingKeyword 
                         > valueBuilder;

            public Builder(PgAlterTableReplicaIdentity origin = default)
                : base(origin)
            {
                if(origin is not null)
                {
                    this.value = origin.Value;
                }
            }

            public override int TypeId => PgConstants.AlterTableReplicaIdentity;

            /// <summary>
            /// Created lazily from the current choice, so edits made through it are picked up by
            /// BuildImpl.
            /// </summary>
            public ChoiceBuilder< PgUsingIndex 
                                , PgDefaultFullNothingKeyword 
                                >
            ValueBuilder => valueBuilder 
                            ??= CreateChoiceBuilder(value);

            public Choice< PgUsingIndex 
                         , PgDefaultFullNothingKeyword 
                         >
            Value {
                get => value;
                // Null is rejected only when building from scratch, because with an origin a null
                // choice can be stored. Setting the value drops any valueBuilder, so stale builder
                // output can't overwrite the choice just assigned.
                set {
                    if(Origin is null && value.Value is null)
                    {
                        throw new ArgumentNullException(nameof(value)
                                , "Value value can't be null.");
                    }

                    this.value = value;
                    SetModified();
                    valueBuilder = null;
                }
            }

            protected override
            PgAlterTableReplicaIdentity BuildImpl() 
            {
                // With an origin, the choice is built if needed and stored back into value, then
                // handed to Copy. If its Kind is 0 the origin's Value is kept, and Replica and
                // Identity always come from the origin.
                if(Origin is not null) 
                {
                    var prevOrigin = Origin;
                    var kwValue = valueBuilder is not null
                        ? (value = valueBuilder.Build())
                        : value;

                    return prevOrigin.Copy(kwValue
                                    , CopyTrackerToken);
                }

                // Without an origin, only the choice and Comments are passed to PgEmit. An
                // ArgumentNullException raised there is rethrown as the exception that
                // GetMissingMemberException produces.
                try
                {
                    var md = PgEmit.Instance;
                    var kwValue = valueBuilder is not null
                        ? (value = valueBuilder.Build())
                        : value;


                    var @return = md.AlterTableReplicaIdentity(kwValue
                            , Comments);
                    return @return;
                }
            
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }

        #endregion
    }
}
