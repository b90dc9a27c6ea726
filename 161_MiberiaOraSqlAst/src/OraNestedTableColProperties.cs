/*
 * Represents one nested-table column property clause as an immutable syntax-tree node. It holds
 * the NESTED and TABLE keywords, an item name or keyword, optional substitutable and global/local
 * parts, the STORE AS keywords with a storage table name, and optional nested table properties and
 * a return-as clause. The public-facing constructors validate the required members and then chain
 * to protected constructors that only assign fields. GetSlot, the serializer's write order and its
 * read order all walk the same ten members in the same sequence. Copy, Replace and the nested
 * Builder all produce new nodes through OraEmit rather than changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// All members are readonly; the six non-Option members are the ones MemberValidation requires
    /// to be non-null when a node is built through the validating constructors.
    /// </summary>
    public class OraNestedTableColProperties : OraColumnProperty
    {
        public readonly SqlKeyword Nested;
        public readonly SqlKeyword Table;
        /// <summary>
        /// Holds either a name or a keyword; validation checks the Choice's Value rather than the
        /// Choice itself, since the Choice is passed by value.
        /// </summary>
        public readonly Choice<SqlName, OraKeyword> NestedItemOrKeyword;
        /// <summary>
        /// Option members may be empty; GetSlot and serialization hand them to Option's own Fill
        /// and Serialize instead of reading the value directly.
        /// </summary>
        public readonly Option<OraSubstitutableColumnClause> Substitutable;
        public readonly Option<OraGlobalOrLocalKeyword> GlobalOrLocal;
        public readonly OraKeyword Store;
        public readonly SqlKeyword Aas;
        public readonly SqlName StorageTable;
        public readonly Option<OraNestedTableProperties> Properties;
        public readonly Option<OraReturnAs> ReturnAs;
                #region generated

        public const string NodeName = "NestedTableColProperties";
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key so the serialization framework can match stored data to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723778649147L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null required member
        /// throws before any field is assigned. The conditional never yields null because
        /// MemberValidation either returns true or throws; the trailing 0 only selects the
        /// field-assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNestedTableColProperties(SqlKeyword nested, SqlKeyword table, Choice<SqlName, OraKeyword> nestedItemOrKeyword, Option<OraSubstitutableColumnClause> substitutable, Option<OraGlobalOrLocalKeyword> globalOrLocal, OraKeyword store, SqlKeyword aas, SqlName storageTable, Option<OraNestedTableProperties> properties, Option<OraReturnAs> returnAs )
            : this((MemberValidation(nested, table, nestedItemOrKeyword, store, aas, storageTable) ? nested : null), table, nestedItemOrKeyword, substitutable, globalOrLocal, store, aas, storageTable,properties, returnAs, 0)
        {
        }

        /// <summary>
        /// The checks run in declaration order and only the first null is reported. For example,
        /// with both table and store null the exception names Table. The Option members are not
        /// checked because an empty Option is a valid state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword nested, SqlKeyword table, Choice<SqlName, OraKeyword> nestedItemOrKeyword, OraKeyword store, SqlKeyword aas, SqlName storageTable)
        {
            string nullMember =
                                   nested == null ? nameof(Nested) :
                                   table == null ? nameof(Table) :
                                   nestedItemOrKeyword.Value == null ? nameof(NestedItemOrKeyword) :
                                   store == null ? nameof(Store) :
                                   aas == null ? nameof(Aas) :
                                   storageTable == null ? nameof(StorageTable) :

                                   null;
            if( nullMember != null )
                throw new System.ArgumentNullException(nullMember, $"{nameof(OraNestedTableColProperties)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused Int32 parameter exists only to give this overload a different signature from
        /// the internal validating one. It assigns without validation, which is why the
        /// serializer's CreateObject can use it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNestedTableColProperties(SqlKeyword nested, SqlKeyword table, Choice<SqlName, OraKeyword> nestedItemOrKeyword, Option<OraSubstitutableColumnClause> substitutable, Option<OraGlobalOrLocalKeyword> globalOrLocal, OraKeyword store, SqlKeyword aas, SqlName storageTable, Option<OraNestedTableProperties> properties, Option<OraReturnAs> returnAs, Int32 __filler)
            : base(0)
        {
            this.Nested = nested;
            this.Table = table;
            this.NestedItemOrKeyword = nestedItemOrKeyword;
            this.Substitutable = substitutable;
            this.GlobalOrLocal = globalOrLocal;
            this.Store = store;
            this.Aas = aas;
            this.StorageTable = storageTable;
            this.Properties = properties;
            this.ReturnAs = returnAs;
        }
        /// <summary>
        /// Same validation-first pattern as the other internal constructor, but it also carries
        /// source location into the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNestedTableColProperties(SqlKeyword nested, SqlKeyword table, Choice<SqlName, OraKeyword> nestedItemOrKeyword, Option<OraSubstitutableColumnClause> substitutable, Option<OraGlobalOrLocalKeyword> globalOrLocal, OraKeyword store, SqlKeyword aas, SqlName storageTable, Option<OraNestedTableProperties> properties, Option<OraReturnAs> returnAs, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(nested, table, nestedItemOrKeyword, store, aas, storageTable) ? nested : null), table, nestedItemOrKeyword, substitutable, globalOrLocal, store, aas, storageTable, properties, returnAs)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, marking this as a normally parsed node with
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNestedTableColProperties(ref LocationInfo locationInfo, SqlKeyword nested, SqlKeyword table, Choice<SqlName, OraKeyword> nestedItemOrKeyword, Option<OraSubstitutableColumnClause> substitutable, Option<OraGlobalOrLocalKeyword> globalOrLocal, OraKeyword store, SqlKeyword aas, SqlName storageTable, Option<OraNestedTableProperties> properties, Option<OraReturnAs> returnAs)
            : base(ref locationInfo, false)
        {
            this.Nested = nested;
            this.Table = table;
            this.NestedItemOrKeyword = nestedItemOrKeyword;
            this.Substitutable = substitutable;
            this.GlobalOrLocal = globalOrLocal;
            this.Store = store;
            this.Aas = aas;
            this.StorageTable = storageTable;
            this.Properties = properties;
            this.ReturnAs = returnAs;
        }
        /// <summary>
        /// Leaves every member at its default and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNestedTableColProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw atoms only; NodeFactory uses it for error nodes created from
        /// text, and all members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraNestedTableColProperties(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and sets no members; NodeFactory uses this for
        /// location-based error nodes, so fields stay null or empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraNestedTableColProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNestedTableColProperties(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.NestedTableColProperties; } }

        /// <summary>
        /// Slot indices follow member declaration order. For example, index 2 delegates to
        /// Choice.Fill and index 8 to Option.Fill. Any index outside 0 to 9, such as 10, throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Nested);
                case 1: return slot.Fill(this.Table);
                case 2: return this.NestedItemOrKeyword.Fill(ref slot);
                case 3: return this.Substitutable.Fill(ref slot);
                case 4: return this.GlobalOrLocal.Fill(ref slot);
                case 5: return slot.Fill(this.Store);
                case 6: return slot.Fill(this.Aas);
                case 7: return slot.Fill(this.StorageTable);
                case 8: return this.Properties.Fill(ref slot);
                case 9: return this.ReturnAs.Fill(ref slot);

                default:
                        throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must stay equal to the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 10; } }

        /// <summary>
        /// Hides the base Factory so callers get a factory typed for this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OraNestedTableColProperties, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Only the six variable members can be changed; Nested, Table, Store and Aas are always
        /// carried over from this node. For the Option parameters, null means keep the current
        /// value, while any supplied Option replaces it, so passing an empty Option clears that
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraNestedTableColProperties Copy(Choice<SqlName, OraKeyword> nestedItemOrKeyword = default(Choice<SqlName, OraKeyword>), Option<OraSubstitutableColumnClause>? substitutable = null, Option<OraGlobalOrLocalKeyword>? globalOrLocal = null, SqlName storageTable = null, Option<OraNestedTableProperties>? properties = null, Option<OraReturnAs>? returnAs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Choice whose Kind equals the default Choice's Kind counts as not supplied and
            // keeps the current one. storageTable falls back through the null-coalescing operator.
            var clone = OraEmit.Instance.CreateNestedTableColProperties(this.Nested,this.Table, (nestedItemOrKeyword.Kind == default(Choice<SqlName, OraKeyword>).Kind ? this.NestedItemOrKeyword : nestedItemOrKeyword),(substitutable != null ? substitutable.Value : this.Substitutable),(globalOrLocal != null ? globalOrLocal.Value : this.GlobalOrLocal),this.Store,this.Aas,(storageTable ?? this.StorageTable),(properties != null ? properties.Value : this.Properties),(returnAs != null ? returnAs.Value : this.ReturnAs));
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Unlike Copy, this passes every one of the ten members, keywords included, through the
        /// replacer context before rebuilding.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateNestedTableColProperties(ctx.Apply(this.Nested), ctx.Apply(this.Table), ctx.Apply(this.NestedItemOrKeyword),ctx.Apply(this.Substitutable),ctx.Apply(this.GlobalOrLocal),ctx.Apply(this.Store),ctx.Apply(this.Aas),ctx.Apply(this.StorageTable),ctx.Apply(this.Properties),ctx.Apply(this.ReturnAs));
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory base; callers reach it only
        /// through the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraNestedTableColProperties, Builder>
        {
            protected override OraNestedTableColProperties CreateErrorNode(ref LocationInfo location)
            {
                return new OraNestedTableColProperties(ref location);
            }

            protected override OraNestedTableColProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNestedTableColProperties(text);
            }

            public override Builder CreateBuilder(OraNestedTableColProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate so the serialization framework can
        /// discover it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraNestedTableColProperties>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, or fields
            /// would be read into the wrong positions.
            /// </summary>
            protected override void WriteChildren(OraNestedTableColProperties node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Nested);
                ctx.Write(node.Table);
                node.NestedItemOrKeyword.Serialize(ctx);
                node.Substitutable.Serialize(ctx);
                node.GlobalOrLocal.Serialize(ctx);
                ctx.Write(node.Store);
                ctx.Write(node.Aas);
                ctx.Write(node.StorageTable);
                node.Properties.Serialize(ctx);
                node.ReturnAs.Serialize(ctx);
            }

            /// <summary>
            /// Uses the __filler constructor, so deserialized nodes are not put through
            /// MemberValidation.
            /// </summary>
            protected override OraNestedTableColProperties CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraNestedTableColProperties((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<SqlName, OraKeyword>.Read(ctx), Option<OraSubstitutableColumnClause>.Read(ctx), Option<OraGlobalOrLocalKeyword>.Read(ctx), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<OraNestedTableProperties>.Read(ctx), Option<OraReturnAs>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The Builder stores only the variable members; the four keywords are not tracked, and
        /// Copy or the emitter supply them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraNestedTableColProperties>
        {
            private Choice<SqlName, OraKeyword> nestedItemOrKeyword;
            /// <summary>
            /// Created lazily from the current choice and cleared whenever NestedItemOrKeyword is
            /// set.
            /// </summary>
            private ChoiceBuilder<SqlName, OraKeyword> nestedItemOrKeywordBuilder = null;
            /// <summary>
            /// Member wrappers hold either a finished value or a child builder for that slot.
            /// </summary>
            private BaseBuilder.Member< OraSubstitutableColumnClause> substitutable = default(BaseBuilder.Member< OraSubstitutableColumnClause>);
            /// <summary>
            /// Kept as a plain reference rather than a Member wrapper, so it has no child-builder
            /// support.
            /// </summary>
            private OraGlobalOrLocalKeyword globalOrLocal;
            private BaseBuilder.Member< SqlName> storageTable = default(BaseBuilder.Member< SqlName>);
            private BaseBuilder.Member< OraNestedTableProperties> properties = default(BaseBuilder.Member< OraNestedTableProperties>);
            private BaseBuilder.Member< OraReturnAs> returnAs = default(BaseBuilder.Member< OraReturnAs>);

            /// <summary>
            /// Copies optional members only when the origin has them, so absent ones keep their
            /// defaults. StorageTable is required on a node and is copied unconditionally.
            /// </summary>
            public Builder(OraNestedTableColProperties origin = null)
                : base(origin)
            {
                if( origin != null )
                {
                    this.nestedItemOrKeyword = origin.NestedItemOrKeyword;
                    if( origin.Substitutable.HasValue )
                    {
                        this.substitutable.Value = origin.Substitutable.Value;
                    }
                    if( origin.GlobalOrLocal.HasValue )
                    {
                        this.globalOrLocal = origin.GlobalOrLocal.Value;
                    }
                    this.storageTable.Value = origin.StorageTable;
                    if( origin.Properties.HasValue )
                    {
                        this.properties.Value = origin.Properties.Value;
                    }
                    if( origin.ReturnAs.HasValue )
                    {
                        this.returnAs.Value = origin.ReturnAs.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.NestedTableColProperties; } }

            /// <summary>
            /// The choice builder starts from whatever choice is current when it is first
            /// requested.
            /// </summary>
            public ChoiceBuilder<SqlName, OraKeyword> NestedItemOrKeywordBuilder
            { get { return this.nestedItemOrKeywordBuilder ?? (this.nestedItemOrKeywordBuilder = this.CreateChoiceBuilder(this.nestedItemOrKeyword)); } }

            public Choice<SqlName, OraKeyword> NestedItemOrKeyword
            {
                get { return this.nestedItemOrKeyword; }
                set
                {
                    // The null check is skipped when editing an existing node; without an origin,
                    // a choice whose Value is null is rejected.
                    if( this.Origin == null && value.Value == null )
                        throw new ArgumentNullException(nameof(value), nameof(NestedItemOrKeyword) + " value can't be null.");

                    this.nestedItemOrKeyword = value;
                    this.SetModified();
                    // Dropping the cached choice builder keeps BuildImpl from building it and
                    // overwriting the value just set.
                    this.nestedItemOrKeywordBuilder = null;
                }
            }

            public OraSubstitutableColumnClause Substitutable
            {
                get { return this.substitutable.Value; }
                set { this.substitutable.SetValue(value, this); }
            }

            /// <summary>
            /// Returns the builder already in the slot, or creates one from the factory and stores
            /// it in the Member wrapper.
            /// </summary>
            public TBuilder GetSubstitutableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSubstitutableColumnClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder<OraSubstitutableColumnClause, TNode, TBuilder>(factory, ref this.substitutable); }

            public OraSubstitutableColumnClause.Builder GetSubstitutableBuilder()
            { return this.GetSubstitutableBuilder(OraSubstitutableColumnClause.Factory); }
            public void SetSubstitutableBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraSubstitutableColumnClause
            { this.substitutable.SetBuilder(builder, this); }
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the builder's own field
            /// instead of a copy of the struct.
            /// </summary>
            public MemberProxy<OraSubstitutableColumnClause> GetSubstitutableSlot()
            { return BaseBuilder.CreateMemberProxy<Builder, OraSubstitutableColumnClause>(this, (builder) => ref builder.substitutable); }

            public OraGlobalOrLocalKeyword GlobalOrLocal
            {
                get { return this.globalOrLocal; }
                set
                {
                    this.globalOrLocal = value;
                    this.SetModified();
                }
            }

            public SqlName StorageTable
            {
                get { return this.storageTable.Value; }
                // Null is rejected here whether or not there is an origin, unlike the choice
                // setter.
                set { this.storageTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(StorageTable) + " value can't be null."), this); }
            }

            public TBuilder GetStorageTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.storageTable); }

            public void SetStorageTableBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            { this.storageTable.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetStorageTableSlot()
            { return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (builder) => ref builder.storageTable); }

            public OraNestedTableProperties Properties
            {
                get { return this.properties.Value; }
                set { this.properties.SetValue(value, this); }
            }

            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraNestedTableProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder<OraNestedTableProperties, TNode, TBuilder>(factory, ref this.properties); }

            public OraNestedTableProperties.Builder GetPropertiesBuilder()
            { return this.GetPropertiesBuilder(OraNestedTableProperties.Factory); }
            public void SetPropertiesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraNestedTableProperties
            { this.properties.SetBuilder(builder, this); }
            public MemberProxy<OraNestedTableProperties> GetPropertiesSlot()
            { return BaseBuilder.CreateMemberProxy<Builder, OraNestedTableProperties>(this, (builder) => ref builder.properties); }

            public OraReturnAs ReturnAs
            {
                get { return this.returnAs.Value; }
                set { this.returnAs.SetValue(value, this); }
            }

            public TBuilder GetReturnAsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReturnAs where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder<OraReturnAs, TNode, TBuilder>(factory, ref this.returnAs); }

            public void SetReturnAsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraReturnAs
            { this.returnAs.SetBuilder(builder, this); }
            public MemberProxy<OraReturnAs> GetReturnAsSlot()
            { return BaseBuilder.CreateMemberProxy<Builder, OraReturnAs>(this, (builder) => ref builder.returnAs); }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy so unchanged keywords and tracking
            /// carry over. Without one, the node is emitted fresh. For every member, a child
            /// builder's output takes precedence over a stored value.
            /// </summary>
            protected override OraNestedTableColProperties BuildImpl()
            {
                if( this.Origin != null )
                {
                    var origin = this.Origin;
                    // The conditional assignment stores the built choice back into the field. Each
                    // optional result is wrapped in a supplied Option, so Copy always takes the
                    // builder's value instead of falling back to the origin's.
                    return origin.Copy((this.nestedItemOrKeywordBuilder != null ? this.nestedItemOrKeyword = nestedItemOrKeywordBuilder.Build() : this.nestedItemOrKeyword), Option.New((this.substitutable.Builder as IBuilder<OraSubstitutableColumnClause>)?.Build() ?? this.substitutable.Value), this.globalOrLocal, this.storageTable.GetValue(), Option.New((this.properties.Builder as IBuilder<OraNestedTableProperties>)?.Build() ?? this.properties.Value), Option.New((this.returnAs.Builder as IBuilder<OraReturnAs>)?.Build() ?? this.returnAs.Value), this.CopyTrackerToken);
                }
                try
                {
                    // The emitter's argument order differs from the constructor's, with
                    // storageTable coming before substitutable; it also receives the builder's
                    // Comments.
                    return OraEmit.Instance.NestedTableColProperties(nestedItemOrKeywordBuilder != null ? this.nestedItemOrKeyword = nestedItemOrKeywordBuilder.Build() : this.nestedItemOrKeyword,this.storageTable.GetValue(),(this.substitutable.Builder as IBuilder<OraSubstitutableColumnClause>)?.Build() ?? this.substitutable.Value, this.globalOrLocal,(this.properties.Builder as IBuilder<OraNestedTableProperties>)?.Build() ?? this.properties.Value,(this.returnAs.Builder as IBuilder<OraReturnAs>)?.Build() ?? this.returnAs.Value, this.Comments);
				}
				catch( ArgumentNullException ex )
                {
                    // Converts a null-argument failure from the emitter into the builder's
                    // missing-member exception so the caller sees which member was not set.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
                #endregion
    }
}
