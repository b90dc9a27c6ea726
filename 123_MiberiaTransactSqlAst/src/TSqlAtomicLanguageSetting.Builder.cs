/*
 * Builds a TSqlAtomicLanguageSetting, which has no settable members. With an origin it copies that
 * node; otherwise it emits a new one that carries only the builder's comments.
 */
#nullable disable

namespace Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

public partial class TSqlAtomicLanguageSetting
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAtomicLanguageSetting>
    {
        public Builder(TSqlAtomicLanguageSetting origin = null)
            : base(origin)
        {
        }

        public override int TypeId { get { return TSqlConstants.AtomicLanguageSetting; } }

        protected override TSqlAtomicLanguageSetting BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }

            try
            {
                return TSqlEmit.Instance.AtomicLanguageSetting(Comments);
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
