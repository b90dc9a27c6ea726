/*
 * Defines the statement node of the VT tree. It wraps one ISqlStatement and its closing
 * SqlPunctuator, and it acts as a lineage relation that reports itself as a SQL statement and
 * hands out the wrapped statement. Construction, slots, copying, replacement and serialization
 * follow the same generated scheme as the other nodes, and the validating constructors check both
 * children for null. The nested Builder's Stat member can hold either a finished statement or a
 * nested builder. BuildImpl resolves that member before copying the origin or asking VtEmit for a
 * new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    ///  A VT statement. It contains an <see cref="ISqlStatement"/>. 
    /// </summary>
    public class VtStat : SqlStat, IScriptLineageRelation
    {
        #region GENERATED

        /// <summary>
        /// The same constant for every instance, so lineage consumers always see this node as a SQL
        /// statement relation.
        /// </summary>
        public RelationKind RelationKind
        {
            get { return RelationKind.SqlStatement; }
        }

        /// <summary>
        /// Returns the Stat field itself, which is null on error nodes.
        /// </summary>
        public ISqlStatement GetStatement()
        {
            return this.Stat;
        }

        public const string NodeName = "Stat";
        /// <summary>
        /// Read in every constructor to force static initialization, the same way as in the other
        /// VT nodes.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Slot 0 child; Semicolon below is slot 1. The validating constructors require both, and
        /// the error constructors leave both null.
        /// </summary>
        public readonly ISqlStatement Stat;
        public readonly SqlPunctuator Semicolon;
        [ExcludeFromCodeCoverage]
        internal VtStat(ISqlStatement stat, SqlPunctuator semicolon)
            : this(MemberValidation(stat, semicolon) ? stat : null, semicolon, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlStatement stat, SqlPunctuator semicolon)
        {
            // Stat is checked before Semicolon. A null Stat is reported under NodeName, whose
            // value "Stat" matches the field name.
            string nullMemberName = stat is null ? NodeName : semicolon is null ? "Semicolon" : null;
            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, "VtStat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload selected by the unused int; the serializer calls it, so deserialized
        /// nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtStat(ISqlStatement stat, SqlPunctuator semicolon, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Stat = stat;
            this.Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        internal VtStat(ISqlStatement stat, SqlPunctuator semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stat, semicolon) ? stat : null, semicolon)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtStat(ref LocationInfo locationInfo, ISqlStatement stat, SqlPunctuator semicolon)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Stat = stat;
            this.Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        protected VtStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtStat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtStat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 AstType
        {
            get { return VtConstants.Stat; }
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
        {
            // Index 0 is Stat, index 1 is Semicolon, and anything else throws; SlotCount returns 2
            // to match.
            if (index == 0)
                return slot.Fill(this.Stat);
            if (index == 1)
                return slot.Fill(this.Semicolon);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<VtStat, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<VtStat, Builder>
        {
            protected override VtStat CreateErrorNode(ref LocationInfo location)
            {
                return new VtStat(ref location);
            }

            protected override VtStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtStat(text);
            }

            public override Builder CreateBuilder(VtStat node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public VtStat Copy(ISqlStatement stat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the statement can be replaced here; the semicolon always comes from this node.
            // For example, Copy(other) gives other in slot 0 and this node's Semicolon in slot 1,
            // while Copy() reuses both children.
            VtStat copy = VtEmit.Instance.CreateStat(stat is null ? this.Stat : stat, this.Semicolon);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, both children pass through the context here, so a replaced semicolon is
            // kept.
            return VtEmit.Instance.CreateStat(ctx.Apply<ISqlStatement>(this.Stat), ctx.Apply<SqlPunctuator>(this.Semicolon));
        }
        #endregion

        #region Languages

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<VtStat>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(VtStat node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes Stat then Semicolon. CreateObject relies on left-to-right argument
                // evaluation to read them back in the same order.
                ctx.Write(node.Stat);
                ctx.Write(node.Semicolon);
            }
            protected override VtStat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the two values read to the child types and uses the unchecked constructor.
                return new VtStat((ISqlStatement)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        private
         const long uniqueKey = 639276723730807578L;
        #endregion

        #region Builder
        /// <summary>
        ///  Builder class for VtStat.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<VtStat>
        {
            public Builder(VtStat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member with the origin's statement. The builder does not track the
                    // semicolon, so BuildImpl takes it from the origin through Copy.
                    this.stat.Value = origin.Stat;
                }
            }



            public override System.Int32 TypeId
            {
                get { return VtConstants.Stat; }
            }

            public ISqlStatement Stat
            {
                get { return this.stat.Value; }
                // Setting null throws. Any other value is stored through SetValue, with this
                // builder passed along.
                set { this.stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this); }
            }


            /// <summary>
            /// Gets the builder of the member <see cref="Stat"/> if it's defined or creates it using the provided node factory.
            /// </summary>
            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the builder for the stat member, creating it with the given factory if
                // needed. The member is passed by ref, so the helper can update the field in
                // place.
                return GetBuilder(factory, ref this.stat);
            }

            /// <summary>
            /// Sets the value of the member <see cref="Stat"/> when the value is a builder.
            /// </summary>
            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlStatement
            {
                // Lets the Stat member hold a child builder instead of a finished statement.
                this.stat.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the sot of the member <see cref="Stat"/> for convenience purposes.
            /// </summary>
            public MemberProxy<ISqlStatement> GetStatSlot()
            {
                // Wraps ref access to the stat field in a MemberProxy, so callers can read or
                // assign the slot generically.
                return CreateMemberProxy(this, m => ref m.stat);
            }

            protected override VtStat BuildImpl()
            {
                // With an origin, the resolved statement goes to Copy. Copy keeps the origin's
                // semicolon, and if the statement is null it keeps the origin's statement too.
                if (Origin != null)
                {
                    return Origin.Copy(this.stat.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, VtEmit.Stat receives the statement and Comments. An
                    // ArgumentNullException from there is rethrown as the framework's
                    // missing-member exception.
                    return VtEmit.Instance.Stat(this.stat.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            /// <summary>
            /// Holds either the statement or a nested builder for it. GetStatBuilder and
            /// GetStatSlot both reach it by ref.
            /// </summary>
            private BaseBuilder.Member<ISqlStatement> stat;
        }
        #endregion
        #endregion GENERATED

    }
}
