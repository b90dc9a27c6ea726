/*
 * Immutable syntax-tree node for the statement ALTER MATERIALIZED VIEW ALL IN TABLESPACE, which
 * adds the keywords All, In and Tablespace and an optional Owned member to the members it inherits
 * from PgAlterMaterializedView. Constructors check the required members and chain to the base
 * type. GetSlot and SlotCount expose all ten children in lexical order, and the nested Serializer
 * writes and reads them in that same order. Copy and Replace build new nodes through
 * PgEmit.Instance. The nested Builder holds editable values for the four non-keyword members and
 * turns them into a node either by copying its Origin or by calling PgEmit.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Data;
using System.Runtime;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

using System.Collections.Immutable;
using Compound = Zenletia.Common.AST.Compound;
namespace Miberia.Pg.Sql.Ast
{
    /// <summary>Represents the PgAlterViewTablespaceStatement node.</summary>
    /// <remarks>The parser/specification <b>MUST</b> ensure that the contraints below are guaranteed! Every child node after an Option or Sequence that is a <see cref="ICompound"/> must be an <see cref="Branch"/> and every <see cref="PlainAtom"/> must have an unique <see cref="IToken.AtomType"/> (except children nodes).
    /// <para xml:space="preserve"/> This node represents the specification: 
    /// <code>
    ///    =&gt;    alterViewTablespaceStatement
    ///                      ALTER MATERIALIZED VIEW ALL IN TABLESPACE
    ///                   alf=ifExists? name=tableIdentifier owned?
    ///                          alterStatementAction
    /// </code></remarks>
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300", Justification = "This is a match to avoid collision with T-SQL's ALTER.")]
    public class PgAlterViewTablespaceStatement : PgAlterMaterializedView
    {
        /// <summary>The node name of this class.</summary>
        public const string NodeName = "AlterViewTablespaceStatement";

        /// <summary>
        /// Returned by Serializer.Key to tie serialized entries to this node type, so it must not
        /// change or be shared with another serializer.
        /// </summary>
        private const long uniqueKey = 639276723731411721L;

        #region Constructors
        
        /// <summary>Initializes a new instance of PgAlterViewTablespaceStatement class.</summary>
        /// <exception cref="System.ArgumentNullException">If any of the members is a null reference.</exception>
        [ExcludeFromCodeCoverage]
        internal PgAlterViewTablespaceStatement(
            SqlKeyword alter,
            SqlKeyword materialized,
            SqlKeyword view,
            SqlKeyword all,
            SqlKeyword @in,
            SqlKeyword tablespace,
            Option<SqlIfNotExists> ifExists,
            SqlName name,
            Option<PgOwnedByName> owned,
            Sequence<ISqlAlterStatementAction> alterStatementAction) 
            : this(MemberValidation(alter, materialized, view, all, @in, tablespace, name, alterStatementAction) ? alter : null, materialized, view, all, @in, tablespace, ifExists, name, owned, alterStatementAction, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializers, where no statement can run before the chained
        /// call. It returns true so that the expression "MemberValidation(...) ? alter : null"
        /// passes alter through unchanged. It throws instead of returning false. ifExists and owned
        /// are not checked because they are optional members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword materialized, SqlKeyword view, SqlKeyword all, SqlKeyword @in, SqlKeyword tablespace, SqlName name, Sequence<ISqlAlterStatementAction> alterStatementAction)
        {
            // Only the first null in this fixed order is reported. For example, if alter and
            // materialized are set but view and name are both null, the exception names "View".
            var param = alter == null ? "Alter" : materialized == null ? "Materialized" : view == null ? "View" : all == null ? "All" : @in == null ? "In" : tablespace == null ? "Tablespace" : name == null ? "Name" : alterStatementAction == null ? "AlterStatementAction" : null;
            if (param != null) throw new System.ArgumentNullException(param, "PgAlterViewTablespaceStatement must not contain null members.");
            else return true;
        }

        /// <summary>Initializes a new instance of PgAlterViewTablespaceStatement class.</summary>
        /// <exception cref="System.ArgumentNullException">If any of the members is a null reference.</exception>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Unused parameter", MessageId = "_")]
        protected PgAlterViewTablespaceStatement(
            SqlKeyword alter,
            SqlKeyword materialized,
            SqlKeyword view,
            SqlKeyword all,
            SqlKeyword @in,
            SqlKeyword tablespace,
            Option<SqlIfNotExists> ifExists,
            SqlName name,
            Option<PgOwnedByName> owned,
            Sequence<ISqlAlterStatementAction> alterStatementAction, int __filler)
            : base(alter, materialized, view, ifExists, name, alterStatementAction, 0)
        {
            // This constructor does no null validation. Serializer.CreateObject uses it, and the
            // unused int parameter only gives it a signature distinct from the validating internal
            // constructor. The base receives only the inherited members, so the four members
            // specific to this type are set here.
            this.All = all;
            this.In = @in;
            this.Tablespace = tablespace;
            this.Owned = owned;
        }

        /// <summary>
        /// Validating variant that also carries source location. It checks the required members and
        /// then forwards, with the same order of arguments, to the protected constructor that takes
        /// the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterViewTablespaceStatement(
            SqlKeyword alter,
            SqlKeyword materialized,
            SqlKeyword view,
            SqlKeyword all,
            SqlKeyword @in,
            SqlKeyword tablespace,
            Option<SqlIfNotExists> ifExists,
            SqlName name,
            Option<PgOwnedByName> owned,
            Sequence<ISqlAlterStatementAction> alterStatementAction,
            ref LocationInfo locationInfo )
            : this ( ref locationInfo, 
                     MemberValidation(alter, materialized, view, all, @in, tablespace, name, alterStatementAction) ? alter : null, 
                     materialized,
                     view,
                     all,
                     @in,
                     tablespace,
                     ifExists,
                     name,
                     owned,
                     alterStatementAction )
        {
        }

        /// <summary>Initializes a new instance of PgAlterViewTablespaceStatement class.</summary>
        /// <exception cref="System.ArgumentNullException">If any of the members is a null reference.</exception>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Unused parameter", MessageId = "_")]
        protected PgAlterViewTablespaceStatement(
            ref LocationInfo locationInfo,
            SqlKeyword alter,
            SqlKeyword materialized,
            SqlKeyword view,
            SqlKeyword all,
            SqlKeyword @in,
            SqlKeyword tablespace,
            Option<SqlIfNotExists> ifExists,
            SqlName name,
            Option<PgOwnedByName> owned,
            Sequence<ISqlAlterStatementAction> alterStatementAction )
            : base( ref locationInfo, alter, materialized, view, ifExists, name, alterStatementAction )
        {
            // These assignments run after the base constructor has stored the shared members and
            // the location.
            this.All = all;
            this.In = @in;
            this.Tablespace = tablespace;
            this.Owned = owned;
        }

        /// <summary>
        /// Forwards the isError flag to the base, and sets none of the members specific to this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterViewTablespaceStatement ( ref LocationInfo locationInfo, bool isError )
            : base ( ref locationInfo, isError )
        {
        }

        /// <summary>
        /// Builds a node from raw text atoms.
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterViewTablespaceStatement ( Sequence<PlainAtom> text )
            : base ( text )
        {
        }

        /// <summary>
        /// Always passes true as the error flag to the base. NodeFactory.CreateErrorNode(ref
        /// LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterViewTablespaceStatement ( ref LocationInfo locationInfo )
            : base ( ref locationInfo, true )
        {
        }

        /// <summary>
        /// Builds the node from a single PlainAtom and leaves the members to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterViewTablespaceStatement(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Properties
        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AlterViewTablespaceStatement; } }

        /// <summary>
        /// Children are numbered in the order they appear in the grammar: 0–5 are the keywords, 6
        /// IfExists, 7 Name, 8 Owned, 9 AlterStatementAction. The option and sequence members fill
        /// the slot themselves. The index range must stay in step with SlotCount and with the order
        /// used by Serializer.WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Materialized);
                case 2: return slot.Fill(this.View);
                case 3: return slot.Fill(this.All);
                case 4: return slot.Fill(this.In);
                case 5: return slot.Fill(this.Tablespace);
                case 6: return this.IfExists.Fill(ref slot);
                case 7: return slot.Fill(this.Name);
                case 8: return this.Owned.Fill(ref slot);
                case 9: return this.AlterStatementAction.Fill(ref slot);
                // Any index outside 0–9 throws, so callers must stay below SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 10; } }

        /// <summary>The SqlKeyword that is lexically in position 4 in the language specification.</summary>
        [AfterAttribute("View")]
        public readonly SqlKeyword All;
        /// <summary>The SqlKeyword that is lexically in position 5 in the language specification.</summary>
        [AfterAttribute("All")]
        public readonly SqlKeyword In;
        /// <summary>The SqlKeyword that is lexically in position 6 in the language specification.</summary>
        [AfterAttribute("In")]
        public readonly SqlKeyword Tablespace;
        /// <summary>The Option that is lexically in position 9 in the language specification.</summary>
        [AfterAttribute("Name")]
        public readonly Option<PgOwnedByName> Owned;
        #endregion

        #region Factory
        /// <summary>
        /// Created on the first read of Factory, then reused.
        /// </summary>
        private static PgAlterViewTablespaceStatement.NodeFactory factory;

        /// <summary>Gets a factory of PgAlterViewTablespaceStatement.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterViewTablespaceStatement, PgAlterViewTablespaceStatement.Builder> Factory { get { return factory ?? (factory = new PgAlterViewTablespaceStatement.NodeFactory()); } }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a serialization host can discover it
        /// by composition instead of by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterViewTablespaceStatement>
        {
            public override long Key { get { return PgAlterViewTablespaceStatement.uniqueKey; } }
            /// <summary>
            /// Write order is the contract for reading back: CreateObject reads values in exactly
            /// this sequence, so reordering either method corrupts round-tripping.
            /// </summary>
            protected override void WriteChildren(PgAlterViewTablespaceStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Materialized);
                ctx.Write(node.View);
                ctx.Write(node.All);
                ctx.Write(node.In);
                ctx.Write(node.Tablespace);
                // The optional and sequence members write themselves, because they may be empty,
                // while single nodes go through ctx.Write.
                node.IfExists.Serialize(ctx);
                ctx.Write(node.Name);
                node.Owned.Serialize(ctx);
                node.AlterStatementAction.Serialize(ctx);
            }

            protected override PgAlterViewTablespaceStatement CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the ctx.Read calls consume values in
                // the order WriteChildren wrote them. The __filler constructor is chosen so that
                // deserialization skips the null check.
                return new PgAlterViewTablespaceStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), Option<PgOwnedByName>.Read(ctx), Sequence<ISqlAlterStatementAction>.Read(ctx), __filler: 0);
            }
        }

        /// <summary>
        /// Lets the generic Factory base create error nodes and builders of this type without
        /// knowing its constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterViewTablespaceStatement, PgAlterViewTablespaceStatement.Builder>
        {
            protected override PgAlterViewTablespaceStatement CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterViewTablespaceStatement(ref location);
            }

            protected override PgAlterViewTablespaceStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterViewTablespaceStatement(text);
            }

            public override PgAlterViewTablespaceStatement.Builder CreateBuilder(PgAlterViewTablespaceStatement node)
            {
                return new PgAlterViewTablespaceStatement.Builder(node);
            }
        }
        #endregion
        #region Copy Factory Methods
        /// <summary>
        /// Base-class copy requests are routed to this type's Copy so that the result keeps its
        /// concrete type. Because owned is passed as default, the current Owned value is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PgAlterMaterializedView CopyAlterMaterializedView(Option<SqlIfNotExists>? ifExists = default, SqlName name = default, Sequence<ISqlAlterStatementAction> alterStatementAction = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            return this.Copy(ifExists, name, default, alterStatementAction, trackerTokenSource);
        }

        /// <summary>
        /// Each parameter left at default keeps the current value. For example, Copy(name: n)
        /// yields a node whose name is n and whose other members all come from this node. A null
        /// name always means "keep", so a copy cannot clear Name. Passing an empty option
        /// explicitly does replace the member, because only an omitted argument has no HasValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewTablespaceStatement Copy ( Option<SqlIfNotExists>? ifExists = default, SqlName name = default, Option<PgOwnedByName>? owned = default, Sequence<ISqlAlterStatementAction> alterStatementAction = default, ICopyTrackerTokenSource trackerTokenSource = default )
        {
            // The six keywords are always reused from this node, since Copy offers no parameter
            // for them.
            PgAlterViewTablespaceStatement result = PgEmit.Instance.CreateAlterViewTablespaceStatement ( this.Alter, this.Materialized, this.View, this.All, this.In, this.Tablespace, ifExists.HasValue ? ifExists.Value : this.IfExists, name ?? this.Name, owned.HasValue ? owned.Value : this.Owned, alterStatementAction ?? this.AlterStatementAction );
            // Registers the new node with the given tracker token source after it has been built.
            TrackCopy ( result, trackerTokenSource );
            return result;
        }
        #endregion

        #region Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child, keywords included, in lexical order,
            // and builds a new node from the results.
            return PgEmit.Instance.CreateAlterViewTablespaceStatement ( ctx.Apply(this.Alter), ctx.Apply(this.Materialized), ctx.Apply(this.View), ctx.Apply(this.All), ctx.Apply(this.In), ctx.Apply(this.Tablespace), ctx.Apply(this.IfExists), ctx.Apply(this.Name), ctx.Apply(this.Owned), ctx.Apply(this.AlterStatementAction));
        }
        #endregion

        /// <summary>
        /// Only IfExists, Name, Owned and AlterStatementAction are editable. The keywords are never
        /// held here: they come from Origin when copying, or are left to PgEmit otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAlterViewTablespaceStatement>
        {
            private Member<SqlIfNotExists> ifExists;
            private Member<SqlName> name;
            private Member<PgOwnedByName> owned;
            private Sequence<ISqlAlterStatementAction> alterStatementAction;

            public Builder(PgAlterViewTablespaceStatement origin = default(PgAlterViewTablespaceStatement))
                : base(origin)
            {
                // Optional members are seeded only when present, so an absent option in the origin
                // stays unset in the builder rather than being set to an empty value.
                if (origin != null)
                {
                    if (origin.IfExists.HasValue) this.ifExists.Value = origin.IfExists.Value;
                    this.name.Value = origin.Name;
                    if (origin.Owned.HasValue) this.owned.Value = origin.Owned.Value;
                    this.alterStatementAction = origin.AlterStatementAction;
                }
            }

            public override int TypeId { get { return PgConstants.AlterViewTablespaceStatement; } }

            #region If Exists
            /// <summary>
            /// Unlike Name, this setter passes the value to SetValue without a null check.
            /// </summary>
            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a builder for this member made by the given factory, bound to the ifExists
            /// field by reference.
            /// </summary>
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder ( factory, ref this.ifExists );
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder ( builder, this );
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy reads and writes this
            /// builder's member directly without capturing state.
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists> ( this, static builder => ref builder.ifExists );
            }
            #endregion

            #region Name
            public SqlName Name
            {
                get { return this.name.Value; }
                // Name is required, so null is rejected at once rather than later in BuildImpl.
                set { this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder ( factory, ref this.name );
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder ( builder, this );
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName> ( this, static builder => ref builder.name );
            }
            #endregion

            #region Owned
            public PgOwnedByName Owned
            {
                get { return this.owned.Value; }
                set { this.owned.SetValue(value, this); }
            }

            public TBuilder GetOwnedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgOwnedByName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder ( factory, ref this.owned );
            }

            /// <summary>
            /// Shortcut for the generic overload using the default PgOwnedByName.Factory.
            /// </summary>
            public PgOwnedByName.Builder GetOwnedBuilder()
            {
                return this.GetOwnedBuilder<PgOwnedByName, PgOwnedByName.Builder>(PgOwnedByName.Factory);
            }

            public void SetOwnedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgOwnedByName
            {
                this.owned.SetBuilder ( builder, this );
            }

            public MemberProxy<PgOwnedByName> GetOwnedSlot()
            {
                return CreateMemberProxy<Builder, PgOwnedByName> ( this, static builder => ref builder.owned );
            }
            #endregion

            #region AlterStatementAction
            /// <summary>
            /// Created lazily from the current sequence on the first read of
            /// AlterStatementActionBuilder. Once it exists, BuildImpl prefers it over the stored
            /// sequence.
            /// </summary>
            private SequenceBuilder<ISqlAlterStatementAction> alterStatementActionBuilder;

            public SequenceBuilder<ISqlAlterStatementAction> AlterStatementActionBuilder
            {
                get { return this.alterStatementActionBuilder ?? (this.alterStatementActionBuilder = CreateSequenceBuilder(this.alterStatementAction)); }
            }

            public Sequence<ISqlAlterStatementAction> AlterStatementAction
            {
                get { return this.alterStatementAction; }
                set
                {
                    // Setting a whole sequence marks the builder modified and drops any sequence
                    // builder. Without that, BuildImpl would keep building from the older builder
                    // and ignore the new value.
                    this.alterStatementAction = value;
                    SetModified ( );
                    this.alterStatementActionBuilder = null;
                }
            }
            #endregion

            /// <summary>
            /// For each member, a nested builder, when one was set, takes precedence over the
            /// stored value.
            /// </summary>
            protected override PgAlterViewTablespaceStatement BuildImpl()
            {
                if ( this.Origin != null )
                {
                    // When the builder started from an existing node, the result is a copy of that
                    // node, so its keywords are kept and the copy is tracked with this builder's
                    // CopyTrackerToken.
                    return this.Origin.Copy ( ifExists: Option.New ( this.ifExists.Builder?.Build ( ) ?? this.ifExists.Value ), name: this.name.GetValue ( ), owned: Option.New ( this.owned.Builder?.Build ( ) ?? this.owned.Value ), alterStatementAction: this.alterStatementActionBuilder?.Build ( ) ?? this.alterStatementAction, this.CopyTrackerToken );
                }

                // Without an Origin, the node is made from scratch, and this builder's Comments
                // are passed along as well.
                try
                {
                    return PgEmit.Instance.AlterViewTablespaceStatement ( this.name.GetValue ( ), this.ifExists.Builder?.Build ( ) ?? this.ifExists.Value, this.owned.Builder?.Build ( ) ?? this.owned.Value, this.alterStatementActionBuilder?.Build ( ) ?? this.alterStatementAction, this.Comments );
                }
                catch ( System.ArgumentNullException ex )
                {
                    // An ArgumentNullException from construction, for example when Name was never
                    // set, is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException ( ex );
                }
            }
        }
    }
}
