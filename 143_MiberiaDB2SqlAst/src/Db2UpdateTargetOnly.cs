/*
 * Represents a DB2 UPDATE target of the form ONLY ( name ), with an optional correlation name
 * inherited from SqlUpdateTarget. The four token and name children are fixed by the constructors:
 * the validating overloads reject nulls, while the filler overload used by the Serializer does
 * not. GetSlot exposes the four children plus the correlation option as five slots, and Copy and
 * Replace rebuild the node through Db2Emit. The Builder edits only the name and the correlation
 * name, copying from an origin node when one is set.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class Db2UpdateTargetOnly : SqlUpdateTarget, IDb2Ast
    {
        /// <summary>
        /// Children in source order; the error-node constructors leave all four null.
        /// </summary>
        public readonly SqlKeyword Only;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName Name;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// The conditional only exists to run MemberValidation inside the initializer; it throws
        /// rather than yielding null.
        /// </summary>
        internal Db2UpdateTargetOnly(SqlKeyword only, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Option<SqlAsCorrelationName> asCorrelationName)
            : this(MemberValidation(only, lpar, name, rpar) ? only : null, lpar, name, rpar, asCorrelationName, 0)
        {
        }

        /// <summary>
        /// Reports the first null in the order Only, Lpar, Name, Rpar; for example, with both lpar
        /// and rpar null the exception names Lpar only. asCorrelationName is not checked here.
        /// </summary>
        private static bool MemberValidation(SqlKeyword only, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar)
        {
            string argMem = null;

            if (only == null) argMem = "Only";
            else if (lpar == null) argMem = "Lpar";
            else if (name == null) argMem = "Name";
            else if (rpar == null) argMem = "Rpar";

            if (argMem != null)
            {
                throw new ArgumentNullException(argMem, "Db2UpdateTargetOnly must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload distinguished by the unused int; it passes the correlation option and
        /// 0 to the base constructor.
        /// </summary>
        protected Db2UpdateTargetOnly(SqlKeyword only, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Option<SqlAsCorrelationName> asCorrelationName, int __filler)
            : base(asCorrelationName, 0)
        {
#pragma warning disable
            // Only reads InitToken, which the static constructor sets; the block is empty.
            if (InitToken != null) { }
#pragma warning restore
            this.Only = only;
            this.Lpar = lpar;
            this.Name = name;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Location-aware validating entry point; it chains to the protected overload that takes
        /// the location first.
        /// </summary>
        internal Db2UpdateTargetOnly(SqlKeyword only, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Option<SqlAsCorrelationName> asCorrelationName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(only, lpar, name, rpar) ? only : null, lpar, name, rpar, asCorrelationName)
        {
        }

        protected Db2UpdateTargetOnly(ref LocationInfo locationInfo, SqlKeyword only, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Option<SqlAsCorrelationName> asCorrelationName)
            : base(ref locationInfo, asCorrelationName)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
            this.Only = only;
            this.Lpar = lpar;
            this.Name = name;
            this.Rpar = rpar;
        }

        protected Db2UpdateTargetOnly(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
        }

        protected internal Db2UpdateTargetOnly(Sequence<PlainAtom> text)
            : base(text)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory; isError is true and the four children stay
        /// null.
        /// </summary>
        protected internal Db2UpdateTargetOnly(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
        }

        protected Db2UpdateTargetOnly(PlainAtom node)
            : base(node)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
        }

        static Db2UpdateTargetOnly()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        public const string NodeName = "UpdateTargetOnly";
        private static readonly Nil InitToken;

        protected override int AstType
        {
            get { return Db2Constants.UpdateTargetOnly; }
        }

        /// <summary>
        /// Slots 0-3 are this node's own children in source order, and slot 4 is the inherited
        /// correlation option, filled through the option itself since it may hold no value;
        /// SlotCount returns 5 to match.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
#pragma warning disable RS1024 //Symbols should be compared for equality
                case 0: return slot.Fill(Only);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Name);
                case 3: return slot.Fill(Rpar);
                case 4: return AsCorrelationName.Fill(ref slot);
#pragma warning restore
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 5; } }

        private class NodeFactory : Factory<Db2UpdateTargetOnly, Builder>
        {
            protected override Db2UpdateTargetOnly CreateErrorNode(ref LocationInfo location)
            {
                return new Db2UpdateTargetOnly(ref location);
            }

            protected override Db2UpdateTargetOnly CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2UpdateTargetOnly(text);
            }

            public override Builder CreateBuilder(Db2UpdateTargetOnly node)
            {
                return new Db2UpdateTargetOnly.Builder(node);
            }
        }

        private static Db2UpdateTargetOnly.NodeFactory factory;

        /// <summary>
        /// Created on first Factory access and reused afterwards.
        /// </summary>
        public static Factory<Db2UpdateTargetOnly, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

#pragma warning disable
        private const long uniqueKey = 639276723740829296L;
#pragma warning restore
        /// <summary>
        /// Exported to composition as an ISerializerDelegate under the Key below; the four children
        /// are written and read in the same order, followed by the correlation option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2UpdateTargetOnly>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2UpdateTargetOnly node, SerializerContext ctx)
            {
                ctx.Write(node.Only);
                ctx.Write(node.Lpar);
                ctx.Write(node.Name);
                ctx.Write(node.Rpar);
                node.AsCorrelationName.Serialize(ctx);
            }

            protected override Db2UpdateTargetOnly CreateObject(SerializerContext ctx)
            {
                // Casts each read back to its member type in write order, then uses the filler
                // constructor, so nulls are not rejected.
                return new Db2UpdateTargetOnly((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Base-class copy hook; it forwards to Copy with no name, which keeps the current Name.
        /// </summary>
        protected override SqlUpdateTarget CopyUpdateTarget(Option<SqlAsCorrelationName>? asCorrelationName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(asCorrelationName: asCorrelationName, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null name keeps Name. The nullable Option separates no argument, which keeps
        /// AsCorrelationName, from a passed Option, which replaces it even if it holds no value.
        /// For example, Copy() reproduces both, while Copy(name: n) changes only the name. Only,
        /// Lpar and Rpar are always reused from this node, then TrackCopy links the copy through
        /// trackerTokenSource.
        /// </summary>
        public Db2UpdateTargetOnly Copy(SqlName name = null, Option<SqlAsCorrelationName>? asCorrelationName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateUpdateTargetOnly(only: Only, lpar: Lpar, name: name ?? Name, rpar: Rpar, asCorrelationName: (asCorrelationName.HasValue ? asCorrelationName.Value : AsCorrelationName));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to every child, including the correlation option, and rebuilds the
        /// node through the emitter.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateUpdateTargetOnly(only: ctx.Apply(Only), lpar: ctx.Apply(Lpar), name: ctx.Apply(Name), rpar: ctx.Apply(Rpar), asCorrelationName: ctx.Apply(AsCorrelationName));
        }

        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        /// <summary>
        /// Holds only name and asCorrelationName; the ONLY keyword and the parentheses are not
        /// builder members, so they come from the origin on the copy path and are not passed on the
        /// emitter path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2UpdateTargetOnly>
        {
            /// <summary>
            /// Seeds name from the origin, and the correlation name only when the origin's option
            /// has a value, so an absent one leaves the member unset.
            /// </summary>
            public Builder(Db2UpdateTargetOnly origin = null) : base(origin)
            { if (origin != null) { name.Value = origin.Name; if (origin.AsCorrelationName.HasValue) { asCorrelationName.Value = origin.AsCorrelationName.Value; } } }

            public override int TypeId
            {
                get { return Db2Constants.UpdateTargetOnly; }
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;

            public SqlName Name
            {
                get { return name.Value; }
                // Null throws at assignment, since Name is a required member.
                set { name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, m => ref m.name);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlAsCorrelationName> asCorrelationName;

            public SqlAsCorrelationName AsCorrelationName
            {
                get { return asCorrelationName.Value; }
                // Unlike Name, null is accepted here, matching the optional correlation name.
                set { asCorrelationName.SetValue(value, this); }
            }

            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref asCorrelationName);
            }

            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsCorrelationName
            {
                asCorrelationName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the asCorrelationName
                // field.
                return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, m => ref m.asCorrelationName);
            }

            /// <summary>
            /// With an origin, the node is copied, so Only, Lpar, Rpar and the tracking token carry
            /// over; an attached child builder takes precedence over the plain correlation value.
            /// This branch is outside the try, so an ArgumentNullException raised here is not
            /// converted.
            /// </summary>
            protected override Db2UpdateTargetOnly BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        name: name.GetValue(),
                        asCorrelationName: Option.New(asCorrelationName.Builder?.Build() ?? asCorrelationName.Value),
                        trackerTokenSource: base.CopyTrackerToken);
                }
                // Without an origin, the emitter builds the node from the name, the correlation
                // name and the builder's comments; an ArgumentNullException from this call is
                // converted to the missing-member exception.
                try
                {
                    return Db2Emit.Instance.UpdateTargetOnly(
                        name: name.GetValue(),
                        asCorrelationName: asCorrelationName.Builder?.Build() ?? asCorrelationName.Value,
                        comments: Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
