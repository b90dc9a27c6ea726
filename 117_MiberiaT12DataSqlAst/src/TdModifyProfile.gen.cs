/*
 * A mutable builder for the MODIFY PROFILE node. A builder either starts empty or is seeded from
 * an existing node. Callers set the name and options directly or through nested builders. On build
 * it either copies the origin with the new children or emits a fresh node. The builder never holds
 * the keywords: they are reused from the origin, or left to TdEmit.ModifyProfile, which receives
 * none.
 */
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast;

partial class TdModifyProfile
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdModifyProfile>
    {
        Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
        Zenletia.Common.AST.BaseBuilder.Member<TdAsProfileOptions> asProfileOptions;

        /// <summary>
        /// Seeds the members from origin. The options member is set only when the origin actually
        /// has the clause, so an absent clause stays unset rather than holding an empty value.
        /// </summary>
        public Builder(TdModifyProfile origin = null)
        : base(origin)
        {
            if (origin != null)
            {
                name.Value = origin.Name;
                if (origin.AsProfileOptions.HasValue)
                    asProfileOptions.Value = origin.AsProfileOptions.Value;
            }
        }



        #region Bound Members

        public override int TypeId { get { return TdConstants.ModifyProfile; } }

        public SqlName Name
        {
            get { return name.Value; }
            set
            {
                // Name is mandatory, so null is rejected here. The AsProfileOptions setter, by
                // contrast, accepts null without a check.
                name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }
        }
        public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
        }
        public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            name.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
        {
            // The slot proxy refers to the name field by reference, so changes made through it
            // reach this builder's own member.
            return CreateMemberProxy(this, (builder) => ref builder.name);
        }

        public TdAsProfileOptions AsProfileOptions
        {
            get { return asProfileOptions.Value; }
            set
            {
                asProfileOptions.SetValue(value, this);
            }
        }
        public TBuilder GetAsProfileOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdAsProfileOptions
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdAsProfileOptions, TNode, TBuilder>(factory, ref asProfileOptions);
        }
        public TdAsProfileOptions.Builder GetAsProfileOptionsBuilder()
        {
            // Convenience overload that uses the options node's default factory.
            return GetAsProfileOptionsBuilder(TdAsProfileOptions.Factory);
        }
        public void SetAsProfileOptionsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : TdAsProfileOptions
        {
            asProfileOptions.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<TdAsProfileOptions> GetAsProfileOptionsSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.asProfileOptions);
        }

        #endregion


        protected override TdModifyProfile BuildImpl()
        {
            // With an origin, the keywords and any children left unchanged are kept through Copy.
            // A nested options builder, when present, takes priority over a directly set value.
            if (Origin != null)
                return Origin.Copy(
                    name: name.GetValue(),
                    asProfileOptions: Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<TdAsProfileOptions>) asProfileOptions.Builder)?.Build() ?? asProfileOptions.Value),
                    trackerTokenSource: CopyTrackerToken);
            // Without an origin the node is emitted from scratch. Any ArgumentNullException from
            // emission is converted by GetMissingMemberException before it is rethrown.
            try
            {
                return TdEmit.Instance.ModifyProfile(
                    name: name.GetValue(),
                    asProfileOptions: ((Zenletia.Common.AST.IBuilder<TdAsProfileOptions>) asProfileOptions.Builder)?.Build() ?? asProfileOptions.Value,
                    comments: Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
