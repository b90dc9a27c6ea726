/*
 * Wraps a single LOB storage clause as one kind of table partition description option, so the
 * clause can stand wherever such an option is expected. The node has one child, which the checked
 * constructors require to be non-null. That child is exposed as slot 0 and serialized alone. Copy
 * forwards its arguments to the inner clause's Copy and wraps the result. The nested Builder holds
 * the child either as a finished node or as a nested builder, and prefers the builder when it
 * builds.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTablePartitionDescriptionLobStorage : OraTablePartitionDescriptionOption
    {
        /// <summary>
        /// The only child; the checked constructors reject null, but the unchecked and error-node
        /// constructors can leave it null.
        /// </summary>
        public readonly OraLobStorageClause LobStorageClause;

        public const string NodeName = "TablePartitionDescriptionLobStorage";

        #region Constructor(s)
        /// <summary>
        /// MemberValidation runs in the constructor-chaining argument, so a null clause throws
        /// ArgumentNullException naming "LobStorageClause" before anything is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescriptionLobStorage(OraLobStorageClause lobStorageClause) : this(MemberValidation(lobStorageClause) ? lobStorageClause : null, 0)
            {
            }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraLobStorageClause lobStorageClause)
        {
            string error = null;
            if (lobStorageClause == null)
                error = "LobStorageClause";
            if (error != null)
                throw new System.ArgumentNullException(error, "OraTablePartitionDescriptionLobStorage must not contain null members.");
            return true;
            }

        /// <summary>
        /// Skips validation; Serializer.CreateObject passes 0 here when rebuilding a node from
        /// serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionLobStorage(OraLobStorageClause lobStorageClause, int __filler) // Extra param to avoid signature clash. Built node constructor has always a __filler param at the end, just like the checked node for detect null members.
            : base (0)
            {
            this.LobStorageClause = lobStorageClause;
            }

        /// <summary>
        /// Located checked variant: it validates, then stores the clause through the overload that
        /// passes the location to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescriptionLobStorage(OraLobStorageClause lobStorageClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lobStorageClause) ? lobStorageClause : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionLobStorage (ref LocationInfo locationInfo, OraLobStorageClause lobStorageClause)
            : base (ref locationInfo, false)
        {
            this.LobStorageClause = lobStorageClause;
        }

        /// <summary>
        /// The error-node constructors leave LobStorageClause null; NodeFactory uses the location
        /// form, which passes isError true, and the text form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionLobStorage (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionDescriptionLobStorage(Sequence<PlainAtom> text):
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionDescriptionLobStorage(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionLobStorage(PlainAtom node):
            base(node)
        {
        }
        #endregion

        #region AST Members
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.TablePartitionDescriptionLobStorage; } }
        #endregion

        #region Visit, Copy and Replace Methods
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
        	// Only index 0 exists, matching SlotCount 1; any other index throws ArgumentException.
        	return index == 0 ? slot.Fill (this.LobStorageClause)
                 : throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        [ExcludeFromCodeCoverage]
        public static new Factory<OraTablePartitionDescriptionLobStorage, OraTablePartitionDescriptionLobStorage.Builder> Factory
        {
            get {
                // The factory is built on first access and cached in the static field.
                if (factory == null)
                    factory = new NodeFactory(); return factory; }
        }

        private static NodeFactory factory;

        #region Node Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionDescriptionLobStorage, OraTablePartitionDescriptionLobStorage.Builder>
        {
            protected override OraTablePartitionDescriptionLobStorage CreateErrorNode (ref LocationInfo location)
            {
                return new OraTablePartitionDescriptionLobStorage (ref location);
            }

            protected override OraTablePartitionDescriptionLobStorage CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new OraTablePartitionDescriptionLobStorage (text);
            }

            public override Builder CreateBuilder(OraTablePartitionDescriptionLobStorage node)
            {
                return new Builder (node);
            }
        }
        #endregion

        /// <summary>
        /// Every parameter except trackerTokenSource is forwarded to LobStorageClause.Copy. Callers
        /// edit the inner clause's items, secureBasic, name and parameters in one call and get a
        /// new wrapper around the copied clause. The same token source records both the inner copy
        /// and this wrapper.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionDescriptionLobStorage Copy (
            Miberia.AnsiSql.AST.SqlNameList items = null,
            System.Nullable<Zenletia.Common.AST.Option<OraSecureBasicFileKeyword>> secureBasic = default(System.Nullable<Zenletia.Common.AST.Option<OraSecureBasicFileKeyword>>),
            System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>> name = default(System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>>),
            System.Nullable<Zenletia.Common.AST.Option<OraLobStorageParameters>> parameters = default(System.Nullable<Zenletia.Common.AST.Option<OraLobStorageParameters>>),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraTablePartitionDescriptionLobStorage builtNode = OraEmit.Instance.CreateTablePartitionDescriptionLobStorage (this.LobStorageClause.Copy(items, secureBasic, name, parameters, trackerTokenSource));
            TrackCopy (builtNode, trackerTokenSource);
            return builtNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // The child passes through the replacer context and is rewrapped with the same emitter
            // that Copy uses.
            return OraEmit.Instance.CreateTablePartitionDescriptionLobStorage(
                ctx.Apply (this.LobStorageClause));
        }

        
        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTablePartitionDescriptionLobStorage>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Only the one child is written; CreateObject reads it back, casts it to
            /// OraLobStorageClause and passes 0 to reach the unchecked constructor.
            /// </summary>
            protected override void WriteChildren (OraTablePartitionDescriptionLobStorage node, SerializerContext ctx)
            {
                ctx.Write (node.LobStorageClause);
            }

            protected override OraTablePartitionDescriptionLobStorage CreateObject (SerializerContext ctx)
            {
                return new OraTablePartitionDescriptionLobStorage (
                    (OraLobStorageClause)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Returned as this serializer's Key, which distinguishes this node type among the exported
        /// serializer delegates.
        /// </summary>
        private const long uniqueKey = unchecked (639276723778876089L);
        #endregion
        #region Nodes Builder
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraTablePartitionDescriptionLobStorage>
        {
            /// <summary>
            /// Seeding from an origin stores its clause as the member's plain value; no nested
            /// builder exists until one is requested or set.
            /// </summary>
            public Builder(OraTablePartitionDescriptionLobStorage origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.lobStorageClause.Value = origin.LobStorageClause;
                }
            }

            public override int TypeId { get { return OraConstants.TablePartitionDescriptionLobStorage; } }

            public OraLobStorageClause LobStorageClause
            {
                get
                {
                    return this.lobStorageClause.Value;
                }
                set
                {
                    // Null is rejected here with ArgumentNullException before SetValue is reached;
                    // this builder instance is passed along with the value.
                    this.lobStorageClause.SetValue(value ?? throw new System.ArgumentNullException("value", "LobStorageClause value can't be null."), this);
                }
            }
            /// <summary>
            /// Passes the member field by ref to the base GetBuilder, so the call works on the
            /// stored member rather than a copy; the parameterless overload below supplies
            /// OraLobStorageClause.Factory.
            /// </summary>
            public TBuilder GetLobStorageClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLobStorageClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraLobStorageClause, TNode, TBuilder>(factory, ref this.lobStorageClause);
            }
            public Miberia.Ora.Sql.Ast.OraLobStorageClause.Builder GetLobStorageClauseBuilder()
            {
                return GetLobStorageClauseBuilder<OraLobStorageClause, OraLobStorageClause.Builder>(OraLobStorageClause.Factory);
            }
            /// <summary>
            /// The builder is cast to the base clause type before it is stored in the member;
            /// BuildImpl then builds from it in preference to any plain value.
            /// </summary>
            public void SetLobStorageClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraLobStorageClause
            {
                this.lobStorageClause.SetBuilder((Zenletia.Common.AST.IAstBuilder<OraLobStorageClause>) builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<OraLobStorageClause> GetLobStorageClauseSlot()
            {
                // The static lambda returns a ref to the lobStorageClause field, so the proxy
                // reads and writes the member in place on this builder.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraTablePartitionDescriptionLobStorage.Builder, OraLobStorageClause>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<OraLobStorageClause, OraTablePartitionDescriptionLobStorage.Builder>(static (OraTablePartitionDescriptionLobStorage.Builder builder) => ref builder.lobStorageClause));
            }

            protected override OraTablePartitionDescriptionLobStorage BuildImpl()
            {
                try
                {
                    // A nested builder is built and used when present; otherwise the stored value
                    // is passed, which stays null on a fresh builder with nothing set. Origin is
                    // not consulted, and the node is always emitted anew from the member.
                    return OraEmit.Instance.TablePartitionDescriptionLobStorage(this.lobStorageClause.Builder?.Build() ?? this.lobStorageClause.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null clause reported by the emitter is converted by
                    // GetMissingMemberException before it propagates.
                    throw this.GetMissingMemberException(ex);
                }
            }

            private Zenletia.Common.AST.BaseBuilder.Member<OraLobStorageClause> lobStorageClause;
        }
        #endregion
    }
}
