/*
 * Models one Oracle sub-analytic-view clause as an immutable syntax-tree node: a USING keyword, a
 * required base name and three optional clauses. Internal constructors check the two required
 * members and then hand off to protected constructors that only assign fields. The five children
 * are exposed as indexed slots, rebuilt through OraEmit when copied or replaced, and edited
 * through the nested Builder. The nested Serializer writes the children in slot order and reads
 * them back in that same order, so the two methods must stay aligned.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{


    /// <summary>
    /// Using and BaseAvName hold plain references, while the three trailing clauses are wrapped in
    /// Option so that their absence is explicit.
    /// </summary>
    public class OraSubAvClause : OraCompound
    {
        [ExcludeFromCodeCoverage]
        internal OraSubAvClause(SqlKeyword @using, SqlName baseAvName, Option<OraHierarchiesClause> hierarchiesClause, Option<OraFilterClauses> filterClause, Option<OraAddCalcsClause> addsCalcsClause) :
            this(MemberValidation(@using, baseAvName) ? @using : null, baseAvName, hierarchiesClause, filterClause, addsCalcsClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlName baseAvName)
        {
            // Using is checked first, so when both members are null the exception names "Using"
            // only.
            var validation = (@using == null ? "Using" : (baseAvName == null ? "BaseAvName" : null));
            if (validation != null)
                throw new ArgumentNullException(validation, "OraSubAvClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler exists only to give this overload a different signature from the validating
        /// internal one; its value is ignored. The serializer's CreateObject also calls this
        /// overload, so read nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubAvClause(SqlKeyword @using, SqlName baseAvName, Option<OraHierarchiesClause> hierarchiesClause, Option<OraFilterClauses> filterClause, Option<OraAddCalcsClause> addsCalcsClause, int __filler) :
            base(0)
        {
            this.Using = @using;
            this.BaseAvName = baseAvName;
            this.HierarchiesClause = hierarchiesClause;
            this.FilterClause = filterClause;
            this.AddsCalcsClause = addsCalcsClause;
        }


        /// <summary>
        /// Location-aware counterpart of the first constructor, with the same up-front null check
        /// before delegating.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSubAvClause(SqlKeyword @using, SqlName baseAvName, Option<OraHierarchiesClause> hierarchiesClause, Option<OraFilterClauses> filterClause, Option<OraAddCalcsClause> addsCalcsClause, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@using, baseAvName) ? @using : null, baseAvName, hierarchiesClause, filterClause, addsCalcsClause)
        {
        }

        /// <summary>
        /// Passes false as the isError flag to the base, unlike the error-node constructor further
        /// down, which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubAvClause(ref LocationInfo locationInfo, SqlKeyword @using, SqlName baseAvName, Option<OraHierarchiesClause> hierarchiesClause, Option<OraFilterClauses> filterClause, Option<OraAddCalcsClause> addsCalcsClause) :
            base(ref locationInfo, false)
        {
            this.Using = @using;
            this.BaseAvName = baseAvName;
            this.HierarchiesClause = hierarchiesClause;
            this.FilterClause = filterClause;
            this.AddsCalcsClause = addsCalcsClause;
        }

        /// <summary>
        /// Assigns no members, so all five fields keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubAvClause(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// NodeFactory uses this constructor to make error nodes from raw text; the members stay
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSubAvClause(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        /// <summary>
        /// Location-based error node used by NodeFactory; the base receives isError = true and no
        /// members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSubAvClause(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSubAvClause(PlainAtom node) :
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.SubAvClause;

        /// <summary>
        /// Slot indexes 0 to 4 follow the same order as SlotCount and the serializer. Optional
        /// members fill through their Option's own Fill, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Using);
                case 1: return slot.Fill(BaseAvName);
                case 2: return HierarchiesClause.Fill(ref slot);
                case 3: return FilterClause.Fill(ref slot);
                case 4: return AddsCalcsClause.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Supplies error nodes and builders for this node type, reached through the static Factory
        /// property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSubAvClause, Builder>
        {
            protected override OraSubAvClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraSubAvClause(ref location);
            }

            protected override OraSubAvClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSubAvClause(text);
            }

            public override Builder CreateBuilder(OraSubAvClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Stays null until Factory is first read, then caches the instance that was created.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key, so it identifies this node type in serialized data and
        /// should not change.
        /// </summary>
        private const long uniqueKey = 639276723780870702L;

        [ExcludeFromCodeCoverage]
        public static Factory<OraSubAvClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        public const string NodeName = "SubAvClause";
        public readonly SqlKeyword Using;
        public readonly SqlName BaseAvName;
        public readonly Option<OraHierarchiesClause> HierarchiesClause;
        public readonly Option<OraFilterClauses> FilterClause;
        public readonly Option<OraAddCalcsClause> AddsCalcsClause;

        /// <summary>
        /// A null argument keeps the current member. Each Option argument is nullable so that null
        /// means "keep", while any non-null wrapper, even one holding no value, replaces the
        /// clause. Using cannot be changed here and is always carried over. The new node is
        /// registered with TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSubAvClause Copy(SqlName baseAvName = null, Option<OraHierarchiesClause>? hierarchiesClause = null, Option<OraFilterClauses>? filterClause = null, Option<OraAddCalcsClause>? addsCalcsClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = OraEmit.Instance.CreateSubAvClause(Using, baseAvName ?? this.BaseAvName, hierarchiesClause == null ? HierarchiesClause : hierarchiesClause.Value, filterClause == null ? FilterClause : filterClause.Value, addsCalcsClause == null ? AddsCalcsClause : addsCalcsClause.Value);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Unlike Copy, every member passes through ctx.Apply here, Using included, so a replacer
        /// can rewrite the keyword as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSubAvClause(ctx.Apply(Using), ctx.Apply(BaseAvName), ctx.Apply(HierarchiesClause), ctx.Apply(FilterClause), ctx.Apply(AddsCalcsClause));
        }
        /// <summary>
        /// The builder holds no Using member. With an origin, the keyword is kept through Copy;
        /// without one, OraEmit.SubAvClause receives no keyword at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSubAvClause>
        {
            public Builder(OraSubAvClause origin = null)
                : base(origin)
            {
                // Only optional clauses that have a value are preloaded, so absent ones stay unset
                // and build back as empty.
                if (origin != null)
                {
                    @baseAvName.Value = origin.BaseAvName;
                    if (origin.HierarchiesClause.HasValue)
                    {
                        @hierarchiesClause.Value = origin.HierarchiesClause.Value;
                    }
                    if (origin.FilterClause.HasValue)
                    {
                        @filterClause.Value = origin.FilterClause.Value;
                    }
                    if (origin.AddsCalcsClause.HasValue)
                    {
                        @addsCalcsClause.Value = origin.AddsCalcsClause.Value;
                    }
                }
            }
            public override int TypeId => OraConstants.SubAvClause;
            private BaseBuilder.Member<SqlName> baseAvName;
            public SqlName BaseAvName
            {
                get => baseAvName.Value;
                set
                {
                    // The required member rejects null at assignment, whereas the optional clause
                    // setters accept null.
                    baseAvName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BaseAvName value can't be null."), this);
                    
                }
            }
            /// <summary>
            /// Returns a child builder bound to this member. BuildImpl prefers that builder's
            /// Build() result over any stored value.
            /// </summary>
            public TBuilder GetBaseAvNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.baseAvName);
            }
            public void SetBaseAvNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                baseAvName.SetBuilder(builder, this);
                
            }
            public MemberProxy<SqlName> GetBaseAvNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own member rather than a copy.
                return CreateMemberProxy(this, static builder => ref builder.baseAvName);
            }
            private BaseBuilder.Member<OraHierarchiesClause> hierarchiesClause;
            public OraHierarchiesClause HierarchiesClause
            {
                get => hierarchiesClause.Value;
                set
                {
                    hierarchiesClause.SetValue(value, this);
                    
                }
            }
            /// <summary>
            /// Same child-builder pattern as for the base name, with the factory supplied by the
            /// caller.
            /// </summary>
            public TBuilder GetHierarchiesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraHierarchiesClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.hierarchiesClause);
            }
            /// <summary>
            /// Shortcut that uses the clause type's default Factory.
            /// </summary>
            public OraHierarchiesClause.Builder GetHierarchiesClauseBuilder()
            {
                return GetHierarchiesClauseBuilder<OraHierarchiesClause, OraHierarchiesClause.Builder>(OraHierarchiesClause.Factory);
            }
            public void SetHierarchiesClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraHierarchiesClause
            {
                hierarchiesClause.SetBuilder(builder, this);
                
            }
            /// <summary>
            /// Proxy over the field by reference, as for the base name slot.
            /// </summary>
            public MemberProxy<OraHierarchiesClause> GetHierarchiesClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.hierarchiesClause);
            }
            private BaseBuilder.Member<OraFilterClauses> filterClause;
            public OraFilterClauses FilterClause
            {
                get => filterClause.Value;
                set
                {
                    filterClause.SetValue(value, this);
                    
                }
            }
            public TBuilder GetFilterClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraFilterClauses where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.filterClause);
            }
            /// <summary>
            /// Shortcut that uses the default Factory of OraFilterClauses.
            /// </summary>
            public OraFilterClauses.Builder GetFilterClauseBuilder()
            {
                return GetFilterClauseBuilder<OraFilterClauses, OraFilterClauses.Builder>(OraFilterClauses.Factory);
            }
            public void SetFilterClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraFilterClauses
            {
                filterClause.SetBuilder(builder, this);
                
            }
            public MemberProxy<OraFilterClauses> GetFilterClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.filterClause);
            }
            private BaseBuilder.Member<OraAddCalcsClause> addsCalcsClause;
            public OraAddCalcsClause AddsCalcsClause
            {
                get => addsCalcsClause.Value;
                set
                {
                    addsCalcsClause.SetValue(value, this);
                    
                }
            }
            public TBuilder GetAddsCalcsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAddCalcsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.addsCalcsClause);
            }
            /// <summary>
            /// Shortcut that uses the default Factory of OraAddCalcsClause.
            /// </summary>
            public OraAddCalcsClause.Builder GetAddsCalcsClauseBuilder()
            {
                return GetAddsCalcsClauseBuilder<OraAddCalcsClause, OraAddCalcsClause.Builder>(OraAddCalcsClause.Factory);
            }
            public void SetAddsCalcsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAddCalcsClause
            {
                addsCalcsClause.SetBuilder(builder, this);
                
            }
            public MemberProxy<OraAddCalcsClause> GetAddsCalcsClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.addsCalcsClause);
            }
            /// <summary>
            /// For each optional member, a pending child builder wins over the stored value. With
            /// an origin, the result goes to Copy wrapped in Option.New, so every optional clause
            /// is replaced by the builder's state. Because the constructor preloaded the origin's
            /// clauses, untouched ones round-trip unchanged.
            /// </summary>
            protected override OraSubAvClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(baseAvName.GetValue(), Option.New<OraHierarchiesClause>(hierarchiesClause.Builder?.Build() ?? hierarchiesClause.Value), Option.New<OraFilterClauses>(filterClause.Builder?.Build() ?? filterClause.Value), Option.New<OraAddCalcsClause>(addsCalcsClause.Builder?.Build() ?? addsCalcsClause.Value), CopyTrackerToken);
                }
                // Without an origin, the node is emitted fresh with the builder's Comments
                // attached.
                try
                {
                    return OraEmit.Instance.SubAvClause(baseAvName.GetValue(), hierarchiesClause.Builder?.Build() ?? hierarchiesClause.Value, filterClause.Builder?.Build() ?? filterClause.Value, addsCalcsClause.Builder?.Build() ?? addsCalcsClause.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission, such as a base name that was never
                    // set, is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Exported as a serializer delegate and matched to this node type by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraSubAvClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, base name, then
            /// the three optional clauses.
            /// </summary>
            protected override void WriteChildren(OraSubAvClause node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.BaseAvName);
                node.HierarchiesClause.Serialize(ctx);
                node.FilterClause.Serialize(ctx);
                node.AddsCalcsClause.Serialize(ctx);
            }
            
            protected override OraSubAvClause CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the filler overload, so the node is rebuilt
                // without the constructor null check.
                return new OraSubAvClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), Option<OraHierarchiesClause>.Read(ctx), Option<OraFilterClauses>.Read(ctx), Option<OraAddCalcsClause>.Read(ctx), 0);
            }
        }
    }
}
