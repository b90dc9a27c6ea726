/*
 * Represents a syntax-tree node with three children, an RSKeyword Rls, a SqlKeyword Policy and a
 * SqlNameList NameList, that can stand wherever an ISqlDataControlRole is expected. The validating
 * internal constructors, the RSEmit calls in Copy, Replace and the Builder, and the unchecked
 * Serializer path all end in one of the two constructors that assign the fields. GetSlot exposes
 * the children by position, in the order the serializer writes and reads them. Unlike the two
 * keywords, the name list can be edited in the Builder, which holds either a finished SqlNameList
 * or a nested builder for one and resolves it when the node is built.
 */
#pragma warning disable 1591

namespace Miberia.RS.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Attribute = System.Attribute;
    using Miberia.AnsiSql.AST;
    using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
    using SqlNameList = Miberia.AnsiSql.AST.SqlNameList;
    using SqlAtom = Miberia.AnsiSql.AST.SqlAtom;
    using I__RSCompoundBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.RS.Sql.Ast.RSCompound>;
    using I__SqlCompoundBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlCompound>;
    using I__RSRLSPolicyClauseBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.RS.Sql.Ast.RSRLSPolicyClause>;

    public class RSRLSPolicyClause : RSCompound, ISqlDataControlRole
    {
        /// <summary>
        /// The children are readonly; an edited clause is always a new node.
        /// </summary>
        public readonly RSKeyword Rls;
        public readonly SqlKeyword Policy;
        public readonly SqlNameList NameList;

        /// <summary> AST node type name. </summary>
        public new const String NodeName = "RLSPolicyClause";

        /// <summary>
        /// C# allows no statement before ': this(...)', so validation runs in the argument list;
        /// MemberValidation throws or returns true, so rls is always forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSRLSPolicyClause(RSKeyword rls, SqlKeyword policy, SqlNameList nameList) : this(MemberValidation(rls, policy, nameList) ? rls : null, policy, nameList, 0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword rls, SqlKeyword policy, SqlNameList nameList)
        {
            // Checks the children in declaration order and reports only the first null one; with
            // policy and nameList both null, the exception names Policy.
            var nullMember = rls == null ? "Rls" : policy == null ? "Policy" : nameList == null ? "NameList" : null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "RSRLSPolicyClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only tells this unchecked overload apart from the validating one; the Serializer
        /// calls it so that deserialized children bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRLSPolicyClause(RSKeyword rls, SqlKeyword policy, SqlNameList nameList, int __filler) : base(0)
        {
            this.Rls = rls;
            this.Policy = policy;
            this.NameList = nameList;
        }

        [ExcludeFromCodeCoverage]
        internal RSRLSPolicyClause(RSKeyword rls, SqlKeyword policy, SqlNameList nameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rls, policy, nameList) ? rls : null, policy, nameList) {}
        
        /// <summary>
        /// The false passed to the base marks a regular node, while the error-node constructors
        /// below pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRLSPolicyClause(ref LocationInfo locationInfo, RSKeyword rls, SqlKeyword policy, SqlNameList nameList) : base(ref locationInfo, false)
        {
            this.Rls = rls;
            this.Policy = policy;
            this.NameList = nameList;
        }

        [ExcludeFromCodeCoverage]
        protected RSRLSPolicyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// The error-node constructors never assign the three children, so they stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSRLSPolicyClause(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal RSRLSPolicyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected RSRLSPolicyClause(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.RLSPolicyClause; } }

        /// <summary>
        /// Slot order is Rls, Policy, NameList, the same as WriteChildren. Any other index throws,
        /// and SlotCount must equal the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Rls);
                case 1:
                    return slot.Fill(this.Policy);
                case 2:
                    return slot.Fill(this.NameList);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<RSRLSPolicyClause, Builder> Factory { get { return RSRLSPolicyClause.factory ?? (RSRLSPolicyClause.factory = new NodeFactory()); } }

        /// <summary>
        /// A null nameList keeps the current list, so Copy() repeats the node and Copy(other)
        /// replaces only the list. The two keywords are always reused as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSRLSPolicyClause Copy(SqlNameList nameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateRLSPolicyClause(this.Rls, this.Policy, nameList ?? this.NameList);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through the replacer context, and a new clause is built from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        { 
            return RSEmit.Instance.CreateRLSPolicyClause(ctx.Apply(this.Rls), ctx.Apply(this.Policy), ctx.Apply(this.NameList));
        }

        /// <summary>
        /// Returned by the Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723832848079L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSRLSPolicyClause, Builder>
        {
            protected override RSRLSPolicyClause CreateErrorNode(ref LocationInfo location) { return new RSRLSPolicyClause(ref location); }
            protected override RSRLSPolicyClause CreateErrorNode(Sequence<PlainAtom> text) { return new RSRLSPolicyClause(text); }
            public override Builder CreateBuilder(RSRLSPolicyClause node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSRLSPolicyClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSRLSPolicyClause node, SerializerContext ctx)
            {
                ctx.Write(node.Rls);
                ctx.Write(node.Policy);
                ctx.Write(node.NameList);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the three reads follow the write order
            /// Rls, Policy, NameList; changing one side without the other would break the casts.
            /// </summary>
            protected override RSRLSPolicyClause CreateObject(SerializerContext ctx)
            {
                return new RSRLSPolicyClause((RSKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlNameList)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSRLSPolicyClause>
        {
            /// <summary>
            /// Holds either a plain SqlNameList value or a nested builder for one; BuildImpl uses
            /// the builder whenever one is attached, and otherwise the value.
            /// </summary>
            private BaseBuilder.Member<SqlNameList> nameList;

            /// <summary>
            /// Because the list is seeded from the origin, building a builder that was never edited
            /// reproduces the origin's name list.
            /// </summary>
            public Builder(RSRLSPolicyClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.nameList.Value = origin.NameList;
                }
            }
            
            public override Int32 TypeId { get { return RSConstants.RLSPolicyClause; } }

            public SqlNameList NameList
            {
                get { return this.nameList.Value; }
                // Null is rejected, so this property cannot clear the list.
                set { this.nameList.SetValue(value ?? throw new ArgumentNullException("value", "NameList value can't be null."), this); }
            }
            /// <summary>
            /// GetBuilder gets the nameList member by reference, so the nested builder it returns
            /// works on this builder's own member, which BuildImpl then builds.
            /// </summary>
            public TBuilder GetNameListBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
                where TNode : SqlNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.nameList);
            }

            /// <summary>
            /// Convenience overload that uses SqlNameList.Factory and returns the plain SqlNameList
            /// builder type.
            /// </summary>
            public SqlNameList.Builder GetNameListBuilder()
            {
                return this.GetNameListBuilder(SqlNameList.Factory);
            }

            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
            {
                this.nameList.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's nameList member itself, not a copy of it.
            /// </summary>
            public MemberProxy<SqlNameList> GetNameListSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlNameList>(this, obj => ref obj.nameList);
            }

            /// <summary>
            /// The name list is resolved first, by building the nested builder if one is attached.
            /// With an origin, it goes to Copy, where a null list falls back to the origin's.
            /// Without an origin, RSEmit gets the list and the comments, and any
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override RSRLSPolicyClause BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(
                        this.nameList.Builder == null ? 
                            this.nameList.Value : 
                            this.nameList.Builder.Build(), base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return RSEmit.Instance.RLSPolicyClause(
                            this.nameList.Builder == null ? 
                                this.nameList.Value : 
                                this.nameList.Builder.Build(), base.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
