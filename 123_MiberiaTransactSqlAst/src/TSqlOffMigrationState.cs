using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Node for the switched-off migration state. Its children, in order, are Off, Lpar,
    /// MigrationState and Rpar; only Off and MigrationState can be changed through Copy or Builder.
    /// </summary>
    public class TSqlOffMigrationState : TSqlCompound
    {
        /// <summary>
        /// Represent a node of type ..\..\..\Artinsoft.Common.AST\Atom.cs.
        /// </summary>
        public readonly TSqlOffWithoutDataRecoveryKeywords Off;

        /// <summary>
        /// Represent a node of type ..\..\..\Artinsoft.Common.AST\Atom.cs.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Represent a node of type ..\..\..\Artinsoft.Common.AST\ICompound.cs.
        /// </summary>
        public readonly TSqlKeywordEqualsExpr MigrationState;

        /// <summary>
        /// Represent a node of type ..\..\..\Artinsoft.Common.AST\Atom.cs.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>Constructor for nodes without syntax errors.</summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOffMigrationState(TSqlOffWithoutDataRecoveryKeywords off, SqlPunctuator lpar, TSqlKeywordEqualsExpr migrationState, SqlPunctuator rpar)
            : this(MemberValidation(off, lpar, migrationState, rpar) ? off : null, lpar, migrationState, rpar, 0)
        {}

        /// <summary>
        /// Checks the members in declaration order and throws for the first null one. It returns
        /// true so it can run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlOffWithoutDataRecoveryKeywords off, SqlPunctuator lpar, TSqlKeywordEqualsExpr migrationState, SqlPunctuator rpar)
        {
            // Stays null when all four members are present; any other value is the parameter name
            // passed to ArgumentNullException.
            string first = null;
            if (off == null) first = "Off";
            else if (lpar == null) first = "Lpar";
            else if (migrationState == null) first = "MigrationState";
            else if (rpar == null) first = "Rpar";
            if (first != null)
                throw new System.ArgumentNullException(first, "TSqlOffMigrationState must not contain null members.");
            return true;
        }

        /// <summary>Common constructor for all nodes with members</summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOffMigrationState(TSqlOffWithoutDataRecoveryKeywords off, SqlPunctuator lpar, TSqlKeywordEqualsExpr migrationState, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Off = off;
            this.Lpar = lpar;
            this.MigrationState = migrationState;
            this.Rpar = rpar;
        }

        /// <summary>Constructor for nodes without syntax errors.</summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOffMigrationState(TSqlOffWithoutDataRecoveryKeywords off, SqlPunctuator lpar, TSqlKeywordEqualsExpr migrationState, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(off, lpar, migrationState, rpar) ? off : null, lpar, migrationState, rpar)
        {}

        /// <summary>Constructor for nodes with at least one syntax error.</summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOffMigrationState(ref LocationInfo locationInfo, TSqlOffWithoutDataRecoveryKeywords off, SqlPunctuator lpar, TSqlKeywordEqualsExpr migrationState, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Off = off;
            this.Lpar = lpar;
            this.MigrationState = migrationState;
            this.Rpar = rpar;
        }

        /// <summary>Constructor for error/continuation nodes.</summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOffMigrationState(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        /// <summary>Constructor for nodes from toString an terminal node. This constructor is for internal use only</summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOffMigrationState(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>Constructor for error/continuation nodes. This constructor is for internal use only</summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOffMigrationState(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        /// <summary>
        /// Wraps a single plain atom as this node and sets no members, so all four stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOffMigrationState(PlainAtom node)
            : base(node)
        {}

        /// <summary>The type of this node.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.OffMigrationState; } }

        /// <summary>Fills the Slot with the index-th child. Must return the last parameter</summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The case order must match SlotCount, WriteChildren and Replace, and follows source
            // order: Off, then the parentheses around MigrationState.
            switch (index)
            {
                case 0: return slot.Fill(this.Off);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.MigrationState);
                case 3: return slot.Fill(this.Rpar);
                // Valid indexes are 0 to SlotCount - 1, which is 0 to 3 here.
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>Count of logical childs.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>A instance of TSqlOffMigrationState.NodeFactory to create TSqlOffMigrationState nodes</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlOffMigrationState, Builder> Factory
        {
            get
            {
                // The factory is created lazily on first read. Two threads reading at the same
                // time may each build one; NodeFactory holds no state.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlOffMigrationState, Builder>
        {
            protected override TSqlOffMigrationState CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlOffMigrationState(ref location);
            }

            protected override TSqlOffMigrationState CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlOffMigrationState(text);
            }

            public override Builder CreateBuilder(TSqlOffMigrationState node)
            {
                return new Builder(node);
            }
        }
            /// <summary>
        /// Node creation function with all members.
        /// </summary>
        /// <param name="off">Represent a node of type ..\..\..\Artinsoft.Common.AST\Atom.cs.</param>
        /// <param name="migrationState">Represent a node of type ..\..\..\Artinsoft.Common.AST\ICompound.cs.</param>
        /// <param name="trackerTokenSource">an object to track the origin of the nodes copied by this operation.</param>
            /// <returns>new TSqlOffMigrationState node.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlOffMigrationState Copy(TSqlOffWithoutDataRecoveryKeywords off = null, TSqlKeywordEqualsExpr migrationState = null, ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Both parentheses are always reused from this node. A null Off or MigrationState
            // argument keeps the current value, so Copy cannot clear either one.
            TSqlOffMigrationState result = TSqlEmit.Instance.CreateOffMigrationState(off == null ? this.Off : off, this.Lpar, migrationState ?? this.MigrationState, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes all four children through the replacer in slot order and rebuilds the node
        /// through the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateOffMigrationState(
            ctx.Apply(this.Off),
            ctx.Apply(this.Lpar),
            ctx.Apply(this.MigrationState),
            ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// The name of this node type.
        /// Used as part of SqlConvert Resources (in a en-us.res file, located in this Nugets <see cref="TSqlConstants"/> class).
        /// </summary>
        public const string NodeName = "OffMigrationState";
        private static NodeFactory factory;
        /// <summary>
        /// This key tags serialized data as this node type, so changing it breaks reading data
        /// written with the old value.
        /// </summary>
        private const long uniqueKey = 639276723842212066L;

        /// <summary>
        /// Found through MEF by its ISerializerDelegate export.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlOffMigrationState>
        {
            /// <summary>A unique value used as Key for serialize current node type.</summary>
            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }

            /// <summary>Write all children nodes of node using ctx</summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlOffMigrationState node, SerializerContext ctx)
            {
                // The write order must stay the same as the read order in CreateObject.
                ctx.Write(node.Off);
                ctx.Write(node.Lpar);
                ctx.Write(node.MigrationState);
                ctx.Write(node.Rpar);
            }

            /// <summary>Creates a new object of node using ctx and returns it</summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlOffMigrationState CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips MemberValidation, so null children in stored data
                // are kept as they are.
                return new TSqlOffMigrationState((TSqlOffWithoutDataRecoveryKeywords)ctx.Read(), (SqlPunctuator)ctx.Read(), (TSqlKeywordEqualsExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

                        /// <summary>An Zenletia.Common.AST.Builder to create TSqlOffMigrationState nodes.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder  : CompoundBuilder<TSqlOffMigrationState>
        {
            /// <summary>
            /// Off is held as a plain field, not a Member, so it has no nested builder and its
            /// setter marks the builder modified itself.
            /// </summary>
            TSqlOffWithoutDataRecoveryKeywords off;
            BaseBuilder.Member<TSqlKeywordEqualsExpr> migrationState;

            /// <summary>
            /// With an origin, the builder starts from that node's Off and MigrationState.
            /// </summary>
            public Builder(TSqlOffMigrationState origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.off = origin.Off;
                    this.migrationState.Value = origin.MigrationState;
                }
            }

            /// <summary>Gets the type id.</summary>
            public override int TypeId { get { return TSqlConstants.OffMigrationState; } }

            /// <summary>Represent a node of type Zenletia.Common.AST/Member.cs.</summary>
            public TSqlOffWithoutDataRecoveryKeywords Off
            {
                get
                {
                    return this.off;
                }
                set
                {
                    // Null is allowed only when there is an origin, because Origin.Copy then keeps
                    // the origin's Off. Without an origin, a null Off would reach the emitter.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Off value can't be null.");
                    this.off = value;
                    this.SetModified();
                }
            }

            /// <summary>Represent a node of type Zenletia.Common.AST/Compound.cs.</summary>
            public TSqlKeywordEqualsExpr MigrationState
            {
                get
                {
                    return this.migrationState.Value;
                }
                set
                {
                    this.migrationState.SetValue(value ?? throw new ArgumentNullException("value", "MigrationState value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for the member MigrationState.
            /// </summary>
            /// <returns>A Builder for the member MigrationState</returns>
            public TBuilder GetMigrationStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlKeywordEqualsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates or reuses a nested builder stored in this builder's migrationState slot.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlKeywordEqualsExpr, TNode, TBuilder>(factory, ref migrationState);
            }

            /// <summary>
            /// Sets a builder to create the member MigrationState.
            /// </summary>
            /// <param name="builder">A builder to compute the member MigrationState</param>
            public void SetMigrationStateBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlKeywordEqualsExpr
            {
                this.migrationState.SetBuilder((IAstBuilder<TSqlKeywordEqualsExpr>)builder, this);
            }

            /// <summary>
            /// Creates a reference to the slot with member migrationState
            /// </summary>
            /// <returns>A <see cref="MemberProxy{TSqlKeywordEqualsExpr}"/></returns>
            public MemberProxy<TSqlKeywordEqualsExpr> GetMigrationStateSlot()
            {
                // The ref-returning lambda lets the proxy read and write the member stored in this
                // builder instead of a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, TSqlKeywordEqualsExpr>(this, (Builder builder) => ref builder.migrationState);
            }

            /// <summary>
            /// A builder that has an origin copies that node. A builder without one emits a fresh
            /// node that includes Comments.
            /// </summary>
            protected override TSqlOffMigrationState BuildImpl()
            {
                if (this.Origin != null)
                {
                    // If off is null here, Copy keeps the origin's Off, which matches the setter
                    // allowing null only when an origin exists.
                    return this.Origin.Copy(
                   this.off,
                   this.migrationState.GetValue(),
                    this.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.OffMigrationState(
                       this.off,
                       this.migrationState.GetValue(),
                       this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns a null-argument failure from the emitter, such as an Off that was
                    // never set, into the base builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
