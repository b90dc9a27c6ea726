/*
 * Represents a LOB storage clause as an immutable syntax-tree node with six required children (a
 * keyword, a parenthesised name list, two more keywords) and three optional trailing parts. The
 * constructors check the required children for null and then assign all fields. GetSlot, the
 * Serializer and the constructors all use the same child order, 0 to 8. Builder holds mutable
 * copies of only the editable parts and produces a node through Copy or through OraEmit. Copy and
 * Replace both create their new nodes through OraEmit.Instance.CreateLobStorageClause.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// A node whose children are read-only fields, so every edit produces a new node through Copy,
    /// Replace or Builder rather than changing this one.
    /// </summary>
    public class OraLobStorageClause : OraCompound
    {
        public readonly OraKeyword Lob;
        public readonly SqlPunctuator Lpar;
        public readonly SqlNameList Items;
        public readonly SqlPunctuator Rpar;
        public readonly OraKeyword Store;
        public readonly SqlKeyword Aas;
        /// <summary>
        /// The three Option members may be empty, and MemberValidation does not check them.
        /// </summary>
        public readonly Option<OraSecureBasicFileKeyword> SecureBasic;
        public readonly Option<SqlName> Name;
        public readonly Option<OraLobStorageParameters> Parameters;
		public const string NodeName = "LobStorageClause";
        /// <summary>
        /// Set on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778612953L;
		
		#region Constructors
        #region All Members
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null check happens
        /// before any field is assigned. It either returns true or throws, so the ternary always
        /// passes lob on. The trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobStorageClause(OraKeyword lob, SqlPunctuator lpar, SqlNameList items, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureBasic, Option<SqlName> name, Option<OraLobStorageParameters> parameters) : this((MemberValidation(lob, lpar, items, rpar, store, aas) ? lob : null), lpar, items, rpar, store, aas, secureBasic, name, parameters, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword @lob, SqlPunctuator @lpar, SqlNameList @items, SqlPunctuator @rpar, OraKeyword @store, SqlKeyword @aas)
        {
            // Checks in declaration order and reports only the first null: with lob set but items
            // null, the parameter name in the exception is "Items".
            string __Missing = (@lob == null ? "Lob" : (@lpar == null ? "Lpar" : (@items == null ? "Items" : (@rpar == null ? "Rpar" : (@store == null ? "Store" : (@aas == null ? "Aas" : null))))));
			if (__Missing != null) { throw new ArgumentNullException(__Missing, "OraLobStorageClause must not contain null members."); }
            return true;
        }
        
        /// <summary>
        /// Does no validation itself, and __filler exists only to tell this overload apart.
        /// Serializer.CreateObject calls it directly, so deserialized members are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobStorageClause(OraKeyword lob, SqlPunctuator lpar, SqlNameList items, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureBasic, Option<SqlName> name, Option<OraLobStorageParameters> parameters, int __filler) : base (0)
        {
            this.Lob = lob;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
            this.Store = store;
            this.Aas = aas;
            this.SecureBasic = secureBasic;
            this.Name = name;
            this.Parameters = parameters;
        }
        #endregion //All Members
        
        #region Location Info
        /// <summary>
        /// Same validate-then-delegate pattern as the first constructor, but it forwards the
        /// location info to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobStorageClause(OraKeyword lob, SqlPunctuator lpar, SqlNameList items, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureBasic, Option<SqlName> name, Option<OraLobStorageParameters> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(lob, lpar, items, rpar, store, aas) ? lob : null), lpar, items, rpar, store, aas, secureBasic, name, parameters)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraLobStorageClause(ref LocationInfo locationInfo, OraKeyword lob, SqlPunctuator lpar, SqlNameList items, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureBasic, Option<SqlName> name, Option<OraLobStorageParameters> parameters) : base (ref locationInfo, false)
        {
            this.Lob = lob;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
            this.Store = store;
            this.Aas = aas;
            this.SecureBasic = secureBasic;
            this.Name = name;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Error-node path that assigns no children, so every member field keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobStorageClause(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }
        #endregion //Location Info
        
        /// <summary>
        /// Error node built from raw text atoms. NodeFactory.CreateErrorNode uses it when a clause
        /// cannot be parsed into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobStorageClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Passes true as the error flag to the base class, and NodeFactory.CreateErrorNode(ref
        /// LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobStorageClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		
		#endregion //Constructors
		
        [ExcludeFromCodeCoverage]
        protected OraLobStorageClause(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LobStorageClause; } }
        
        /// <summary>
        /// Required children fill the slot directly, while optional ones delegate to Option.Fill,
        /// which handles the empty case. Any index outside 0 to 8, including a negative one, throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Lob);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Items);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(Store);
                case 5: return slot.Fill(Aas);
                case 6: return SecureBasic.Fill(ref slot);
                case 7: return Name.Fill(ref slot);
                case 8: return Parameters.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must match the number of cases in GetSlot, or slot walks would miss children or hit the
        /// default throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 9; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraLobStorageClause, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLobStorageClause, Builder>
        {
            protected override OraLobStorageClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobStorageClause(ref location);
            }

            protected override OraLobStorageClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLobStorageClause(text);
            }
			
            public override Builder CreateBuilder(OraLobStorageClause node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraLobStorageClause>
        {
            /// <summary>
            /// Must stay stable, because it is what ties serialized data back to this serializer.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject exactly, because values
            /// are read back by position with no names.
            /// </summary>
            protected override void WriteChildren(OraLobStorageClause node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Lob);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlNameList>(node.Items);
                ctx.Write<SqlPunctuator>(node.Rpar);
                ctx.Write<OraKeyword>(node.Store);
                ctx.Write<SqlKeyword>(node.Aas);
                node.SecureBasic.Serialize(ctx);
                node.Name.Serialize(ctx);
                node.Parameters.Serialize(ctx);
            }
			
            /// <summary>
            /// Reads the six required children in order and casts each one, then the three Options,
            /// each through its own Read.
            /// </summary>
            protected override OraLobStorageClause CreateObject(SerializerContext ctx) {
                return new OraLobStorageClause((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlNameList)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraSecureBasicFileKeyword>.Read(ctx), Option<SqlName>.Read(ctx), Option<OraLobStorageParameters>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLobStorageClause>
        {
            /// <summary>
            /// Copies only the editable members from origin. Lob, Lpar, Rpar, Store and Aas have no
            /// builder fields, so they come from origin in Copy or from OraEmit when building a
            /// fresh node.
            /// </summary>
            public Builder(OraLobStorageClause origin = null) : base(origin) {
                if (origin != null) {
                    this.items.Value = origin.Items;
                    if (origin.SecureBasic.HasValue) {
                        this.secureBasic = origin.SecureBasic.Value;
                    }
                    if (origin.Name.HasValue) {
                        this.name.Value = origin.Name.Value;
                    }
                    if (origin.Parameters.HasValue) {
                        this.parameters.Value = origin.Parameters.Value;
                    }
                }}
            
            public override int TypeId { get { return OraConstants.LobStorageClause; } }
            
            private BaseBuilder.Member<SqlNameList> items;
            public SqlNameList Items
            {
                get { return this.items.Value; }
                // Items is the only required builder member, so a null value is rejected here. The
                // Name and Parameters setters accept null.
                set { this.items.SetValue(value ?? throw new System.ArgumentNullException("value", "Items value can't be null."), this); }
            }
            /// <summary>
            /// Returns a nested builder bound to the items member. While that builder exists,
            /// BuildImpl prefers its built result over the stored value.
            /// </summary>
            public TBuilder GetItemsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.items); }
            public SqlNameList.Builder GetItemsBuilder() { return GetItemsBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory); }
            public void SetItemsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList { this.items.SetBuilder(builder, this); }
            /// <summary>
            /// The ref lambda lets the proxy read and write the items member in place on this
            /// builder.
            /// </summary>
            public MemberProxy<SqlNameList> GetItemsSlot() { return CreateMemberProxy<Builder, SqlNameList>(this, m => ref m.items); }

            /// <summary>
            /// A plain field rather than a Member, so it has no nested builder, and its setter has
            /// to call SetModified itself.
            /// </summary>
            private OraSecureBasicFileKeyword secureBasic;
            public OraSecureBasicFileKeyword SecureBasic
            {
                get => this.secureBasic;
                set {
                    this.secureBasic = value; SetModified();
                }
            }
            

            private BaseBuilder.Member<SqlName> name;
            public SqlName Name
            {
                get { return this.name.Value; }
                set { this.name.SetValue(value, this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.name.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy<Builder, SqlName>(this, m => ref m.name); }

            private BaseBuilder.Member<OraLobStorageParameters> parameters;
            public OraLobStorageParameters Parameters
            {
                get { return this.parameters.Value; }
                set { this.parameters.SetValue(value, this); }
            }
            public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLobStorageParameters where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraLobStorageParameters, TNode, TBuilder>(factory, ref this.parameters); }
            public OraLobStorageParameters.Builder GetParametersBuilder() { return GetParametersBuilder<OraLobStorageParameters, OraLobStorageParameters.Builder>(OraLobStorageParameters.Factory); }
            public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLobStorageParameters { this.parameters.SetBuilder(builder, this); }
            public MemberProxy<OraLobStorageParameters> GetParametersSlot() { return CreateMemberProxy<Builder, OraLobStorageParameters>(this, m => ref m.parameters); }
            /// <summary>
            /// A nested builder's result wins over a directly set value for items, name and
            /// parameters. With an origin, the node is made through Copy, so the origin's keyword
            /// and punctuator tokens are kept and the copy is tracked through CopyTrackerToken.
            /// </summary>
            protected override OraLobStorageClause BuildImpl()
            {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.items.Builder?.Build() ?? this.items.Value, (Option<OraSecureBasicFileKeyword>)this.secureBasic, Option.New(this.name.Builder?.Build()?? this.name.Value), Option.New(this.parameters.Builder?.Build()?? this.parameters.Value), this.CopyTrackerToken); }
                // With no origin, OraEmit supplies the fixed tokens. A null required member
                // surfaces as an ArgumentNullException, which is rewrapped as the builder's
                // missing-member exception.
                try {
                    return OraEmit.Instance.LobStorageClause(this.items.Builder?.Build() ?? this.items.Value, this.secureBasic, this.name.Builder?.Build()?? this.name.Value, this.parameters.Builder?.Build()?? this.parameters.Value, this.Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #pragma warning disable 1591
        /// <summary>
        /// A null items keeps the current list. A null Option argument keeps the current optional
        /// part, while any supplied Option, with or without a value, replaces it as is. For
        /// example, Copy(items: x) changes only the name list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobStorageClause Copy(SqlNameList items = default(SqlNameList), Option<OraSecureBasicFileKeyword>? secureBasic = default(Option<OraSecureBasicFileKeyword>?), Option<SqlName>? name = default(Option<SqlName>?), Option<OraLobStorageParameters>? parameters = default(Option<OraLobStorageParameters>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var newNode = OraEmit.Instance.CreateLobStorageClause(this.Lob, this.Lpar, items ?? this.Items, this.Rpar, this.Store, this.Aas, secureBasic.HasValue ? secureBasic.Value : this.SecureBasic, name.HasValue ? name.Value : this.Name, parameters.HasValue ? parameters.Value : this.Parameters);
            // Records the link from this node to newNode through the given token source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Passes every child, including the fixed keywords and punctuators, through ctx.Apply, so
        /// a replacement can reach any position. The result is always a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLobStorageClause(ctx.Apply<OraKeyword>(this.Lob), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlNameList>(this.Items), ctx.Apply<SqlPunctuator>(this.Rpar), ctx.Apply<OraKeyword>(this.Store), ctx.Apply<SqlKeyword>(this.Aas), ctx.Apply<OraSecureBasicFileKeyword>(this.SecureBasic), ctx.Apply<SqlName>(this.Name), ctx.Apply<OraLobStorageParameters>(this.Parameters));
        }
    }
}
