/*
 * Builds a TSqlAuthorizationName node whose role name can be set directly or through a nested
 * builder. The constructor seeds the role name from an origin node. BuildImpl either copies that
 * origin with the current role name or emits a new node carrying the builder's comments.
 */
#nullable disable

namespace Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

public partial class TSqlAuthorizationName
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAuthorizationName>
    {
        public Builder(TSqlAuthorizationName origin = null)
            : base(origin)
        {
            if (this.Origin != null)
            {
                // Seeding means that an unchanged builder with an origin produces a copy with the
                // same role name.
                roleName.Value = origin.RoleName;
            }
        }

        public override int TypeId { get { return TSqlConstants.AuthorizationName; } }

        Member<SqlName> roleName;
        public SqlName RoleName
        {
            get { return this.roleName.Value; }
            set
            {
                // Null is refused with ArgumentNullException, so the member never holds an
                // explicit null value.
                roleName.SetValue(value ?? throw new System.ArgumentNullException("value", "RoleName value can't be null."), this);
            }
        }
        public TBuilder GetRoleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<SqlName, TNode, TBuilder>(factory, ref roleName);
        }
        public void SetRoleNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            roleName.SetBuilder(builder, this);
        }
        public MemberProxy<SqlName> GetRoleNameSlot()
        {
            return CreateMemberProxy<TSqlAuthorizationName.Builder, SqlName>(this, x => ref x.roleName);
        }

        protected override TSqlAuthorizationName BuildImpl()
        {
            if (Origin != null)
            {
                // The origin's Authorization keyword is kept; only RoleName, taken through
                // GetValue, can differ in the copy.
                return Origin.Copy(roleName.GetValue(), CopyTrackerToken);
            }

            try
            {
                return TSqlEmit.Instance.AuthorizationName(roleName.GetValue(), Comments);
            }
            catch (System.ArgumentNullException ae)
            {
                // An ArgumentNullException from the emitter becomes the base class's
                // missing-member exception.
                throw GetMissingMemberException(ae);
            }
        }
    }
}
