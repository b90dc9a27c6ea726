/*
 * Defines a syntax tree node for a DB2 view definition with an UNDER clause. It extends the shared
 * view-definition base with a required UNDER clause, optional options between parentheses and an
 * optional EXTEND keyword. Nodes come from the internal constructors, which reject a null MODE,
 * DB2SQL or UNDER clause, or from the nested Builder, whose BuildImpl either copies an origin node
 * or asks Db2Emit to create a new one. The seven children are exposed in one fixed order by
 * GetSlot, written and read in that order by the Serializer, and rebuilt by Copy and Replace, so
 * any change to the member list must keep all four in step.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Stores only the three members the base class lacks; MODE, DB2SQL and both parentheses live
    /// in Db2ViewDefinition and are passed up through the base constructors.
    /// </summary>
    public class Db2SubViewDefinition : Db2ViewDefinition
    {
        /// <summary>
        /// Required: the validating constructors and the Builder setter both reject null here.
        /// </summary>
        [AfterAttribute("DB2SQL")]
        public readonly Db2UnderClause UnderClause;

        /// <summary>
        /// Optional; an empty Option means the node has no options.
        /// </summary>
        [AfterAttribute("Lpar")]
        public readonly Option<Db2WithOptions> Db2WithOptions;
        
        [AfterAttribute("Rpar")]
        public readonly Option<Db2Keyword> EXTEND;

        /// <summary>
        /// Hides the base class's NodeName, so the value read depends on the static type it is read
        /// through.
        /// </summary>
        public new const string NodeName = "SubViewDefinition";

        /// <summary>
        /// Returned as the Serializer's Key, so changing it changes the Key reported for this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723740264327L;

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null required member
        /// throws before any base constructor runs; the conditional always yields mODE because
        /// MemberValidation only ever returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2SubViewDefinition(Db2Keyword mODE, Db2Keyword dB2SQL, Db2UnderClause underClause, Option<SqlPunctuator> lpar, Option<Db2WithOptions> db2WithOptions, Option<SqlPunctuator> rpar, Option<Db2Keyword> eXTEND)
            : this(MemberValidation(mODE, dB2SQL, underClause) ? mODE : default(Db2Keyword), dB2SQL, underClause, lpar, db2WithOptions, rpar, eXTEND, default(int))
        {
        }

        /// <summary>
        /// Checks members in the order MODE, DB2SQL, UnderClause and reports only the first null
        /// one; with both MODE and UnderClause null, the exception's parameter name is "MODE".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword mODE, Db2Keyword dB2SQL, Db2UnderClause underClause)
        {
            string nullMember = mODE == null ? "MODE" : dB2SQL == null ? "DB2SQL" : underClause == null ? "UnderClause" : default(string);
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "Db2SubViewDefinition must not contain null members.");
            }
            return true;
         }

        /// <summary>
        /// The trailing int only keeps this signature apart from the validating seven-argument
        /// constructor; this overload does no null checks and is the one the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SubViewDefinition(Db2Keyword mODE, Db2Keyword dB2SQL, Db2UnderClause underClause, Option<SqlPunctuator> lpar, Option<Db2WithOptions> db2WithOptions, Option<SqlPunctuator> rpar, Option<Db2Keyword> eXTEND, int __filler)
            : base(mODE, dB2SQL, lpar, rpar, default(int))
        {
            this.UnderClause = underClause;
            this.Db2WithOptions = db2WithOptions;
            this.EXTEND = eXTEND;
        }

        /// <summary>
        /// Same validation as the other internal constructor, then passes the source location on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2SubViewDefinition(Db2Keyword mODE, Db2Keyword dB2SQL, Db2UnderClause underClause, Option<SqlPunctuator> lpar, Option<Db2WithOptions> db2WithOptions, Option<SqlPunctuator> rpar, Option<Db2Keyword> eXTEND, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(mODE, dB2SQL, underClause) ? mODE : default(Db2Keyword), dB2SQL, underClause, lpar, db2WithOptions, rpar, eXTEND)
        {
        }

        /// <summary>
        /// Unvalidated form; the base constructor it calls marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SubViewDefinition(ref LocationInfo locationInfo, Db2Keyword mODE, Db2Keyword dB2SQL, Db2UnderClause underClause, Option<SqlPunctuator> lpar, Option<Db2WithOptions> db2WithOptions, Option<SqlPunctuator> rpar, Option<Db2Keyword> eXTEND)
            : base(ref locationInfo, mODE, dB2SQL, lpar, rpar)
        {
            this.UnderClause = underClause;
            this.Db2WithOptions = db2WithOptions;
            this.EXTEND = eXTEND;
        }

        [ExcludeFromCodeCoverage]
        protected Db2SubViewDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2SubViewDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node with this class's fields unassigned; the factory's
        /// CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2SubViewDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2SubViewDefinition(PlainAtom node) : base(node)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.SubViewDefinition;

        /// <summary>
        /// Slot order must match WriteChildren and CreateObject: 0 MODE, 1 DB2SQL, 2 UnderClause,
        /// then Lpar, options, Rpar and EXTEND; optional members fill the slot through their
        /// Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.MODE);
                case 1: return slot.Fill(this.DB2SQL);
                case 2: return slot.Fill(this.UnderClause);
                case 3: return this.Lpar.Fill(ref slot);
                case 4: return this.Db2WithOptions.Fill(ref slot);
                case 5: return this.Rpar.Fill(ref slot);
                case 6: return this.EXTEND.Fill(ref slot);
                // Any index outside 0 to 6 (SlotCount is 7) throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2SubViewDefinition, Builder> Factory
        {
            // The factory is created on first access and then cached in the static field below.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2SubViewDefinition, Builder>
        {
            protected override Db2SubViewDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new Db2SubViewDefinition(ref location);
            }

            protected override Db2SubViewDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2SubViewDefinition(text);
            }

            public override Builder CreateBuilder(Db2SubViewDefinition node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2SubViewDefinition>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Required children are written directly while the four optional ones serialize
            /// themselves, so the reader must call Option.Read at the same positions.
            /// </summary>
            protected override void WriteChildren(Db2SubViewDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.MODE);
                ctx.Write(node.DB2SQL);
                ctx.Write(node.UnderClause);
                node.Lpar.Serialize(ctx);
                node.Db2WithOptions.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.EXTEND.Serialize(ctx);
            }

            protected override Db2SubViewDefinition CreateObject(SerializerContext ctx)
            {
                // Reads back in write order and uses the filler constructor, so deserialized
                // members skip the null check.
                return new Db2SubViewDefinition(
                (Db2Keyword) ctx.Read(),
                (Db2Keyword) ctx.Read(),
                (Db2UnderClause) ctx.Read(),
                Option<SqlPunctuator>.Read(ctx),
                Option<Db2WithOptions>.Read(ctx),
                Option<SqlPunctuator>.Read(ctx),
                Option<Db2Keyword>.Read(ctx),
                default(int));
            }
        }
        #endregion

        /// <summary>
        /// Reached through the base class Copy: null for the UNDER clause, the options and EXTEND
        /// keeps them, so only the parentheses can change here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Db2ViewDefinition CopyViewDefinition(bool? lpar, bool? rpar, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, lpar, default(Option<Db2WithOptions>?), rpar, default(bool?), trackerTokenSource);
        }

        /// <summary>
        /// Each argument left null keeps the current value; for lpar, rpar and eXTEND, true inserts
        /// the standard token and false removes it. For example, Copy(rpar: false, eXTEND: true)
        /// keeps MODE, DB2SQL, the UNDER clause, Lpar and the options, drops Rpar and adds EXTEND.
        /// A non-null db2WithOptions replaces the current value, so passing an empty Option removes
        /// the options. MODE and DB2SQL are never replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2SubViewDefinition Copy(Db2UnderClause underClause = null, bool? lpar = default(bool?), Option<Db2WithOptions>? db2WithOptions = default(Option<Db2WithOptions>?), bool? rpar = default(bool?), bool? eXTEND = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateSubViewDefinition(
                this.MODE,
                this.DB2SQL,
                underClause ?? this.UnderClause,
                lpar != null ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty : this.Lpar,
                db2WithOptions != null ? db2WithOptions.Value : this.Db2WithOptions,
                rpar != null ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty : this.Rpar,
                eXTEND != null ? eXTEND.Value ? (Option<Db2Keyword>)(Db2Keyword)Keyword.EXTEND : (Option<Db2Keyword>)Option.Empty : this.EXTEND);
            // Registers the new node with the tracker token source only after it has been created.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each of the seven children in slot order and creates a new
            // node from the results.
            return Db2Emit.Instance.CreateSubViewDefinition(ctx.Apply(this.MODE), ctx.Apply(this.DB2SQL), ctx.Apply(this.UnderClause), ctx.Apply(this.Lpar), ctx.Apply(this.Db2WithOptions), ctx.Apply(this.Rpar), ctx.Apply(this.EXTEND));
        }

        /// <summary>
        /// Mutable counterpart of the node; a null lpar, rpar or eXTEND means not specified, which
        /// keeps the origin's value when there is an origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2SubViewDefinition>
        {
            private Member<Db2UnderClause> underClause;
            private bool? lpar;
            private Member<Db2WithOptions> db2WithOptions;
            private bool? rpar;
            private bool? eXTEND;

            /// <summary>
            /// A flag is set only when the origin has that token, so an absent token leaves the
            /// flag null rather than false; for an origin without the token, both null and false
            /// give an absent token at build time.
            /// </summary>
            public Builder(Db2SubViewDefinition origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.underClause.Value = origin.UnderClause;
                    if(origin.Lpar.HasValue)
                    {
                        this.lpar = origin.Lpar.HasValue;
                    }
                    if(origin.Db2WithOptions.HasValue)
                    {
                        this.db2WithOptions.Value = origin.Db2WithOptions.Value;
                    }
                    if(origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                    if(origin.EXTEND.HasValue)
                    {
                        this.eXTEND = origin.EXTEND.HasValue;
                    }
                }
            }

            public override int TypeId => Db2Constants.SubViewDefinition;

            public Db2UnderClause UnderClause
            {
                get { return this.underClause.Value; }
                // Rejects null, unlike the optional Db2WithOptions setter, which accepts it.
                set { this.underClause.SetValue(value ?? throw new ArgumentNullException("value", "UnderClause value can't be null."), this); }
            }

            public TBuilder GetUnderClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : Db2UnderClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.underClause);
            }

            public void SetUnderClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2UnderClause
            {
                this.underClause.SetBuilder(builder, this);
            }

            public MemberProxy<Db2UnderClause> GetUnderClauseSlot()
            {
                // The accessor is created on first use and cached in Accessor, shared by all
                // builders.
                return CreateMemberProxy(this, Accessor.accessorUnderClause ?? (Accessor.accessorUnderClause = new MemberAccessor<Db2UnderClause, Db2SubViewDefinition.Builder>(Accessor.memberAccessorUnderClause)));
            }

            public bool? Lpar
            {
                get { return this.lpar; }
                // Calls SetModified on every assignment, even when the value does not change.
                set { this.lpar = value; SetModified(); }
            }

            public Db2WithOptions Db2WithOptions
            {
                get { return this.db2WithOptions.Value; }
                set { this.db2WithOptions.SetValue(value, this); }
            }

            public TBuilder GetDb2WithOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : Db2WithOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.db2WithOptions);
            }

            public Db2WithOptions.Builder GetDb2WithOptionsBuilder()
            {
                return GetDb2WithOptionsBuilder<Db2WithOptions, Db2WithOptions.Builder>(Db2WithOptions.Factory);
            }

            public void SetDb2WithOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2WithOptions
            {
                this.db2WithOptions.SetBuilder(builder, this);
            }

            public MemberProxy<Db2WithOptions> GetDb2WithOptionsSlot()
            {
                return CreateMemberProxy(this, Accessor.accessorDb2WithOptions ?? (Accessor.accessorDb2WithOptions = new MemberAccessor<Db2WithOptions, Db2SubViewDefinition.Builder>(Accessor.memberAccessorDb2WithOptions)));
            }

            public bool? Rpar
            {
                get { return this.rpar; }
                set { this.rpar = value; SetModified(); }
            }

            public bool? EXTEND
            {
                get { return this.eXTEND; }
                set { this.eXTEND = value; SetModified(); }
            }

            /// <summary>
            /// With an origin, the result comes from Origin.Copy, so MODE and DB2SQL are taken from
            /// the origin. A pending child builder for the options is built first and takes
            /// precedence over a stored value. Without an origin, Db2Emit creates the node together
            /// with the builder's comments, and any ArgumentNullException is converted through
            /// GetMissingMemberException.
            /// </summary>
            protected override Db2SubViewDefinition BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(this.underClause.GetValue(), this.lpar, this.db2WithOptions.Builder?.Build() ?? this.db2WithOptions.Value, this.rpar, this.eXTEND, this.CopyTrackerToken);
                }
                try 
                {
                    return Db2Emit.Instance.SubViewDefinition(this.underClause.GetValue(), this.lpar, this.db2WithOptions.Builder?.Build() ?? this.db2WithOptions.Value, this.rpar, this.eXTEND, this.Comments);
                }
                catch(ArgumentNullException exc)
                { 
                    throw this.GetMissingMemberException(exc);
                }
            }
            /// <summary>
            /// Each method returns a reference to the given builder's own field, so one cached
            /// MemberAccessor can read and write that field on whichever builder it receives.
            /// </summary>
            internal static class Accessor
            {
                internal static MemberAccessor<Db2UnderClause, Db2SubViewDefinition.Builder> accessorUnderClause;
                internal static ref Member<Db2UnderClause> memberAccessorUnderClause(Db2SubViewDefinition.Builder builder)
                {
                    return ref builder.underClause;
                }
                internal static MemberAccessor<Db2WithOptions, Db2SubViewDefinition.Builder> accessorDb2WithOptions;
                internal static ref Member<Db2WithOptions> memberAccessorDb2WithOptions(Db2SubViewDefinition.Builder builder)
                {
                    return ref builder.db2WithOptions;
                }
            }
        }
    }
}
