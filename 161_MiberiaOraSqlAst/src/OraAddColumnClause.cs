/*
 * Immutable syntax-tree node for an add-column clause. It holds a required ADD keyword, optional
 * parentheses around a comma-separated column list, a required sequence of column properties and
 * an optional out-of-line partition storage part. Internal constructors check the required members
 * and then chain to protected constructors that only assign fields; the remaining constructors
 * build error nodes from a location or from raw text. GetSlot, the Serializer's write order and
 * its read order all walk the six members in the same fixed order. Builder collects edits, and
 * BuildImpl either copies an origin node through Copy or emits a new node through OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAddColumnClause : OraColumnClausesActionSequenceItem
    {
        
        public readonly Miberia.AnsiSql.AST.SqlKeyword Add;
        /// <summary>
        /// Optional opening parenthesis; Rpar is its optional closing partner.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> Columns;
        public readonly Option<Miberia.AnsiSql.AST.SqlPunctuator> Rpar;
        /// <summary>
        /// Required, and may be empty; MemberValidation rejects only a null reference.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<OraColumnProperty> Properties;
        public readonly Option<OraParenthesizeOutOfLinePartStorageSeq> OutOfLinePartStorage;

        
        public const string NodeName = "AddColumnClause";

        /// <summary>
        /// MemberValidation runs inside the argument list, before any field is set. It either
        /// throws or returns true, so `?add:null` always passes add through. The trailing 0 selects
        /// the non-validating overload that calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage] 
        internal OraAddColumnClause(Miberia.AnsiSql.AST.SqlKeyword add, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> columns, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Sequence<OraColumnProperty> properties, Option<OraParenthesizeOutOfLinePartStorageSeq> outOfLinePartStorage) : 
            this(MemberValidation(add,columns,properties)?add:null, 
            lpar, 
            columns, 
            rpar, 
            properties, 
            outOfLinePartStorage, 
            0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword add,Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> columns,Zenletia.Common.AST.Sequence<OraColumnProperty> properties)
        {
            // The nested conditional reports only the first null member, checked in the order Add,
            // Columns, Properties. If both Add and Properties are null, the exception names "Add".
            // The Option members Lpar, Rpar and OutOfLinePartStorage are not checked here.
            var memberName = add==null?"Add":columns==null?"Columns":properties==null?"Properties":null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, 
                    "OraAddColumnClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the members without validating them. The validating constructor chains here, and
        /// Serializer.CreateObject calls it directly through its trailing 0 argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAddColumnClause(Miberia.AnsiSql.AST.SqlKeyword add, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> columns, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Sequence<OraColumnProperty> properties, Option<OraParenthesizeOutOfLinePartStorageSeq> outOfLinePartStorage, int __filler) : base(0)
        {
            this.Add = add;
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
            this.Properties = properties;
            this.OutOfLinePartStorage = outOfLinePartStorage;
        }

        /// <summary>
        /// Same validation as the location-free overload, but it carries source location into the
        /// base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAddColumnClause(Miberia.AnsiSql.AST.SqlKeyword add, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> columns, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Sequence<OraColumnProperty> properties, Option<OraParenthesizeOutOfLinePartStorageSeq> outOfLinePartStorage, ref LocationInfo locationInfo) : 
            this(ref locationInfo,
            MemberValidation(add, columns,properties) ? add : null, 
            lpar, 
            columns, 
            rpar, 
            properties, 
            outOfLinePartStorage) {}

        /// <summary>
        /// Passes false as the base's error flag, so this builds a normal node with location;
        /// compare the error-node constructors below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAddColumnClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword add, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> columns, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Sequence<OraColumnProperty> properties, Option<OraParenthesizeOutOfLinePartStorageSeq> outOfLinePartStorage) : base(ref locationInfo, false)
        {
            this.Add = add;
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
            this.Properties = properties;
            this.OutOfLinePartStorage = outOfLinePartStorage;
        }

        /// <summary>
        /// Leaves every member unassigned and forwards the caller's error flag unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAddColumnClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAddColumnClause(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location alone: it passes true as the error flag and leaves all
        /// members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAddColumnClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAddColumnClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AddColumnClause; } }

        /// <summary>
        /// Index 0 fills the slot directly because Add is a plain node. Indexes 1–5 let each
        /// wrapper (Option or Sequence) fill the slot itself. Any index outside 0–5 throws, so this
        /// switch must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Add);
                case 1:
                    return this.Lpar.Fill(ref slot);
                case 2:
                    return this.Columns.Fill(ref slot);
                case 3:
                    return this.Rpar.Fill(ref slot);
                case 4:
                    return this.Properties.Fill(ref slot);
                case 5:
                    return this.OutOfLinePartStorage.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }


        [ExcludeFromCodeCoverage]
        public static Factory<OraAddColumnClause, Builder> Factory
        {
            // Created on first access and cached in the static field below.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAddColumnClause, Builder>
        {
            protected override OraAddColumnClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraAddColumnClause(ref location);
            }

            protected override OraAddColumnClause CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new OraAddColumnClause(text);
            }

            public override Builder CreateBuilder(OraAddColumnClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAddColumnClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject. Swapping two lines would
            /// make deserialization read members into the wrong positions.
            /// </summary>
            protected override void WriteChildren(OraAddColumnClause node, SerializerContext ctx)
            {
                ctx.Write(node.Add); 
                node.Lpar.Serialize(ctx); 
                node.Columns.Serialize(ctx); 
                node.Rpar.Serialize(ctx); 
                node.Properties.Serialize(ctx); 
                node.OutOfLinePartStorage.Serialize(ctx); 
            }

            protected override OraAddColumnClause CreateObject(SerializerContext ctx)
            {
                // Reads members in the order WriteChildren wrote them. The final 0 picks the
                // non-validating constructor, so null members are not rejected here.
                return new OraAddColumnClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
                    Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 
                    Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 
                    Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 
                    Zenletia.Common.AST.Sequence<OraColumnProperty>.Read(ctx), 
                    Option<OraParenthesizeOutOfLinePartStorageSeq>.Read(ctx), 
                    0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723778220473;

        /// <summary>
        /// A null argument keeps the current member. For lpar and rpar, true puts in a fresh
        /// parenthesis punctuator and false removes it. For example, Copy(lpar: false, rpar: false)
        /// yields the same clause without parentheses. Add is always carried over, and the result
        /// is registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAddColumnClause Copy(bool? lpar = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> columns = null, bool? rpar = null, Zenletia.Common.AST.Sequence<OraColumnProperty> properties = null, Option<OraParenthesizeOutOfLinePartStorageSeq>? outOfLinePartStorage = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = OraEmit.Instance.CreateAddColumnClause(this.Add, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty : this.Lpar, columns ?? this.Columns, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty : this.Rpar, properties ?? this.Properties, outOfLinePartStorage ?? this.OutOfLinePartStorage); TrackCopy(res, trackerTokenSource); return res; 
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every member, Add included, goes through ctx.Apply before a new node is emitted;
            // this node is left as it was.
            return OraEmit.Instance.CreateAddColumnClause(ctx.Apply(this.Add), ctx.Apply(this.Lpar), ctx.Apply(this.Columns), ctx.Apply(this.Rpar), ctx.Apply(this.Properties), ctx.Apply(this.OutOfLinePartStorage));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraAddColumnClause>
        {
            /// <summary>
            /// lpar and rpar are set only when the origin has that parenthesis, so they stay null
            /// otherwise. In BuildImpl a null flag makes Copy keep the origin's parenthesis state.
            /// The out-of-line storage value is copied only when the origin has one.
            /// </summary>
            public Builder(OraAddColumnClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue)
                        this.lpar = origin.Lpar.HasValue;

                    this.columns = origin.Columns;

                    if (origin.Rpar.HasValue)
                        this.rpar = origin.Rpar.HasValue;

                    this.properties = origin.Properties;

                    if (origin.OutOfLinePartStorage.HasValue)
                        this.outOfLinePartStorage.Value = origin.OutOfLinePartStorage.Value;

                }
            }

            public override int TypeId { get { return OraConstants.AddColumnClause; } }

            #region Properties

            /// <summary>
            /// Null means "leave as is" when building from an origin; true or false adds or removes
            /// the parenthesis.
            /// </summary>
            private bool? lpar;

            public bool? Lpar 
            {
                get{ return lpar; }
                set { lpar = value;
                    SetModified();
                }
            }

            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> ColumnsBuilder
            {
                // Seeded from the current columns on first access. Once it exists, BuildImpl
                // prefers its built result over the columns field.
                get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma>(this.columns)); }
            }

            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> columns;
            private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> columnsBuilder;

            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableElement,Miberia.AnsiSql.AST.SqlComma> Columns 
            {
                get{ return columns; }
                set { columns = value;
                    SetModified();
                    // Drops any sequence builder so that the value just assigned, rather than an
                    // older builder's contents, is what BuildImpl uses.
                    columnsBuilder = null;
                }
            }

            private bool? rpar;

            public bool? Rpar 
            {
                get{ return rpar; }
                set { rpar = value;
                    SetModified();
                }
            }

            public Zenletia.Common.AST.SequenceBuilder<OraColumnProperty> PropertiesBuilder
            {
                // Same lazy seeding as ColumnsBuilder; BuildImpl prefers it over the properties
                // field.
                get { return propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder<OraColumnProperty>(this.properties)); }
            }

            private Zenletia.Common.AST.Sequence<OraColumnProperty> properties;
            private Zenletia.Common.AST.SequenceBuilder<OraColumnProperty> propertiesBuilder;

            public Zenletia.Common.AST.Sequence<OraColumnProperty> Properties 
            {
                get{ return properties; }
                set { properties = value;
                    SetModified();
                    // Clears the builder so that the assigned sequence wins in BuildImpl.
                    propertiesBuilder = null;
                }
            }

            /// <summary>
            /// Holds either a finished value or a nested builder. BuildImpl builds the nested
            /// builder when one is present and otherwise falls back to the value.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<OraParenthesizeOutOfLinePartStorageSeq> outOfLinePartStorage;

            public OraParenthesizeOutOfLinePartStorageSeq OutOfLinePartStorage
            {
                get { return this.outOfLinePartStorage.Value; }
                set { this.outOfLinePartStorage.SetValue(value, this); }
            }

            #endregion

            /// <summary>
            /// Shared by all Builder instances; GetOutOfLinePartStorageSlot creates it lazily.
            /// </summary>
            private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<OraParenthesizeOutOfLinePartStorageSeq, Builder> outOfLinePartStorageAccessor;

            /// <summary>
            /// Returns a nested builder for the out-of-line storage part, made by the given factory
            /// and kept in the outOfLinePartStorage member.
            /// </summary>
            public TBuilder GetOutOfLinePartStorageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraParenthesizeOutOfLinePartStorageSeq
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraParenthesizeOutOfLinePartStorageSeq, TNode, TBuilder>(factory, ref this.outOfLinePartStorage);
            }

            public OraParenthesizeOutOfLinePartStorageSeq.Builder GetOutOfLinePartStorageBuilder()
            {
                return this.GetOutOfLinePartStorageBuilder(OraParenthesizeOutOfLinePartStorageSeq.Factory);
            }

            public void SetOutOfLinePartStorageBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : OraParenthesizeOutOfLinePartStorageSeq
            {
                // The builder is cast to the base node type so that it can be stored in the
                // member.
                this.outOfLinePartStorage.SetBuilder((Zenletia.Common.AST.IAstBuilder<OraParenthesizeOutOfLinePartStorageSeq>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<OraParenthesizeOutOfLinePartStorageSeq> GetOutOfLinePartStorageSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, OraParenthesizeOutOfLinePartStorageSeq>(this, outOfLinePartStorageAccessor ?? (outOfLinePartStorageAccessor = (Builder builder) => ref builder.outOfLinePartStorage));
            }

            /// <summary>
            /// With an origin, it copies that node, passing each member's built builder when one
            /// exists and otherwise the stored field. Without an origin, it emits a new node
            /// together with the collected Comments. A missing required member there surfaces as
            /// ArgumentNullException and is rethrown as this builder's missing-member exception.
            /// </summary>
            protected override OraAddColumnClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(lpar, columnsBuilder?.Build() ?? columns, rpar, propertiesBuilder?.Build() ?? properties, Option.New((outOfLinePartStorage.Builder?.Build()) ?? outOfLinePartStorage.Value), CopyTrackerToken);
                try{
                    return OraEmit.Instance.AddColumnClause(lpar, columnsBuilder?.Build() ?? columns, rpar, propertiesBuilder?.Build() ?? properties, (outOfLinePartStorage.Builder?.Build()) ?? outOfLinePartStorage.Value , Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
