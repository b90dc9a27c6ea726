/*
 * Models the relies-on part of a result-cache clause: a keyword, a left parenthesis, an optional
 * list of data source names and a right parenthesis. The internal constructors reject a null
 * keyword or either parenthesis, reporting the first missing one. The protected and error-node
 * constructors store or skip members unchecked. GetSlot exposes the four children in source order,
 * and the serializer writes and reads them in that order. Copy and Replace rebuild the node
 * through OraEmit. The nested Builder tracks only the data source list, so the keyword and
 * parentheses come from an origin node or are left to OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraPlResultReliesOn : OraCompound
    {
        public readonly OraKeyword Relies_on;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNameList> DatasourceList;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        public const string NodeName = "PlResultReliesOn";

        private static OraPlResultReliesOn.NodeFactory factory;

        private const long uniqueKey = 639276723780469968L;

        /// <summary>
        /// Validation runs in the initializer before the base constructor. It either throws or
        /// returns true, so relies_on is passed through unchanged.
        /// </summary>
        internal OraPlResultReliesOn(OraKeyword relies_on, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNameList> datasourceList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : this(MemberValidation(relies_on, lpar, rpar) ? relies_on : null, lpar, datasourceList, rpar, 0)
        {
        }

        /// <summary>
        /// Members are checked in order keyword, Lpar, Rpar, and only the first null is named.
        /// Example: with relies_on set and both parentheses null, the exception names "Lpar".
        /// DatasourceList is an Option and is not checked.
        /// </summary>
        private static bool MemberValidation(OraKeyword relies_on, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            string paramName = relies_on == null ? "Relies_on" :
                lpar == null ? "Lpar" :
                rpar == null ? "Rpar" :
                null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "OraPlResultReliesOn must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler argument only separates this signature from the validating overload. The
        /// serializer's CreateObject calls it directly, so no check runs there.
        /// </summary>
        protected OraPlResultReliesOn(OraKeyword relies_on, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNameList> datasourceList, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Relies_on = relies_on;
            Lpar = lpar;
            DatasourceList = datasourceList;
            Rpar = rpar;
        }

        internal OraPlResultReliesOn(OraKeyword relies_on, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNameList> datasourceList, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(relies_on, lpar, rpar) ? relies_on : null, lpar, datasourceList, rpar)
        {
        }

        /// <summary>
        /// This overload stores location and marks the node as not an error. The validating
        /// internal overload calls it.
        /// </summary>
        protected OraPlResultReliesOn(ref LocationInfo locationInfo, OraKeyword relies_on, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNameList> datasourceList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            Relies_on = relies_on;
            Lpar = lpar;
            DatasourceList = datasourceList;
            Rpar = rpar;
        }

        protected OraPlResultReliesOn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal OraPlResultReliesOn(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this overload for error nodes. It passes isError true and leaves all
        /// four members at their defaults.
        /// </summary>
        protected internal OraPlResultReliesOn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected OraPlResultReliesOn(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return OraConstants.PlResultReliesOn;
            }
        }

        /// <summary>
        /// Slot indexes follow source order: 0 keyword, 1 Lpar, 2 the optional list, 3 Rpar. This
        /// must agree with SlotCount 4, and any other index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Relies_on);
                case 1: return slot.Fill(Lpar);
                // The optional list fills the slot through its Option wrapper.
                case 2: return this.DatasourceList.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        public static Zenletia.Common.AST.Factory<OraPlResultReliesOn, OraPlResultReliesOn.Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new OraPlResultReliesOn.NodeFactory());
            }
        }

        /// <summary>
        /// A null datasourceList keeps the current list, and any supplied Option replaces it. The
        /// keyword and both parentheses are always taken from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraPlResultReliesOn Copy(Option<Miberia.AnsiSql.AST.SqlNameList>? datasourceList = null,
                                                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraPlResultReliesOn copy = OraEmit.Instance.CreatePlResultReliesOn(
                Relies_on,
                Lpar,
                datasourceList.HasValue ? datasourceList.Value : this.DatasourceList,
                Rpar);

            // Links the copy to this node, with an optional token source.
            this.TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to all four children in slot order before the node is
            // rebuilt.
            return OraEmit.Instance.CreatePlResultReliesOn(
                ctx.Apply(Relies_on),
                ctx.Apply(Lpar),
                ctx.Apply(this.DatasourceList),
                ctx.Apply(Rpar));
        }

        private class NodeFactory : Zenletia.Common.AST.Factory<OraPlResultReliesOn, OraPlResultReliesOn.Builder>
        {
            protected override OraPlResultReliesOn CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlResultReliesOn(ref location);
            }

            protected override OraPlResultReliesOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlResultReliesOn(text);
            }

            public override OraPlResultReliesOn.Builder CreateBuilder(OraPlResultReliesOn node)
            {
                return new OraPlResultReliesOn.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlResultReliesOn>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order matches GetSlot. CreateObject must read the children back in exactly
            /// this order, because ctx.Read is positional.
            /// </summary>
            protected override void WriteChildren(OraPlResultReliesOn node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Relies_on);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
                node.DatasourceList.Serialize(ctx);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
            }

            protected override OraPlResultReliesOn CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so the reads follow the write order.
                // The unvalidated __filler constructor is used.
                return new OraPlResultReliesOn((OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlNameList>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<OraPlResultReliesOn>
        {
            /// <summary>
            /// Only the optional list is held here. The required keyword and parentheses have no
            /// builder member.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlNameList> datasourceList;

            public Builder(OraPlResultReliesOn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The origin's list is copied only when present, so an absent list stays
                    // unset.
                    if (origin.DatasourceList.HasValue)
                    {
                        this.datasourceList.Value = origin.DatasourceList.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return OraConstants.PlResultReliesOn; }
            }

            public Miberia.AnsiSql.AST.SqlNameList DatasourceList
            {
                get
                {
                    return this.datasourceList.Value;
                }
                set
                {
                    // The builder itself is passed to the member setter along with the value.
                    this.datasourceList.SetValue(value, this);
                }
            }

            public TBuilder GetDatasourceListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlNameList
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference, so the returned child builder is bound to this
                // slot.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.datasourceList);
            }

            public Miberia.AnsiSql.AST.SqlNameList.Builder GetDatasourceListBuilder()
            {
                // Uses the list type's own factory to obtain its default builder.
                return this.GetDatasourceListBuilder(Miberia.AnsiSql.AST.SqlNameList.Factory);
            }

            public void SetDatasourceListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlNameList
            {
                this.datasourceList.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlNameList> GetDatasourceListSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraPlResultReliesOn.Builder, Miberia.AnsiSql.AST.SqlNameList>(this, b => ref b.datasourceList);
            }

            /// <summary>
            /// With an origin, the node is copied with its list replaced. Otherwise OraEmit creates
            /// a node from the list and the collected comments.
            /// </summary>
            protected override OraPlResultReliesOn BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlNameList>)this.datasourceList.Builder)?.Build() ?? this.datasourceList.Value),
                        this.CopyTrackerToken
                    );
                }

                try
                {
                    return OraEmit.Instance.PlResultReliesOn(
                        ((IBuilder<Miberia.AnsiSql.AST.SqlNameList>)this.datasourceList.Builder)?.Build() ?? this.datasourceList.Value,
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null-argument failure from OraEmit is rethrown as the base builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
