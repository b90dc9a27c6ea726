/*
 * Builds an immutable TSqlAtomicBlockWith node from a mutable argument-list member, either from
 * scratch or starting from an existing node. The constructor seeds the member from the origin. The
 * property and builder accessors let callers store either a value or a nested builder. BuildImpl
 * builds the nested builder first and falls back to the stored value before creating the node.
 */
#nullable disable

namespace Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

public partial class TSqlAtomicBlockWith
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAtomicBlockWith>
    {
        public Builder(TSqlAtomicBlockWith origin = null)
            : base(origin)
        {
            if (this.Origin != null)
            {
                // Seeding from the origin means that a builder left unchanged rebuilds a copy with
                // the same argument list.
                argumentList.Value = origin.ArgumentList;
            }
        }

        public override int TypeId { get { return TSqlConstants.AtomicBlockWith; } }

        Member<TSqlSessionSettings> argumentList;
        public TSqlSessionSettings ArgumentList
        {
            get { return this.argumentList.Value; }
            set
            {
                // Null is refused with ArgumentNullException, so the member never holds an
                // explicit null value.
                argumentList.SetValue(value ?? throw new System.ArgumentNullException("value", "ArgumentList value can't be null."), this);
            }
        }
        public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlSessionSettings where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<TSqlSessionSettings, TNode, TBuilder>(factory, ref argumentList);
        }
        public TSqlSessionSettings.Builder GetArgumentListBuilder()
        {
            return GetArgumentListBuilder<TSqlSessionSettings, TSqlSessionSettings.Builder>(TSqlSessionSettings.Factory);
        }
        public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlSessionSettings
        {
            argumentList.SetBuilder(builder, this);
        }
        public MemberProxy<TSqlSessionSettings> GetArgumentListSlot()
        {
            return CreateMemberProxy<TSqlAtomicBlockWith.Builder, TSqlSessionSettings>(this, x => ref x.argumentList);
        }

        protected override TSqlAtomicBlockWith BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, the node is copied rather than emitted anew, so the origin's
                // With keyword is kept and only the argument list can differ.
                return Origin.Copy(argumentList.Builder?.Build() ?? argumentList.Value, CopyTrackerToken);
            }

            try
            {
                return TSqlEmit.Instance.AtomicBlockWith(argumentList.Builder?.Build() ?? argumentList.Value, Comments);
            }
            catch (System.ArgumentNullException ae)
            {
                // An ArgumentNullException from the emitter is rethrown as the base class's
                // missing-member exception.
                throw GetMissingMemberException(ae);
            }
        }
    }
}
