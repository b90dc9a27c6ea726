/*
 * Supplies the Builder for OraAlterAnyTriggerGrant, which either copies an existing node or
 * obtains a new one from OraEmit.Instance.
 */
using System;
using System.ComponentModel.Composition; 
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST; 
using Zenletia.Common.Serialization; 
using Zenletia.Common.Tools; 
using Zenletia.Common.Visitor; 
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraAlterAnyTriggerGrant
    {
        #region Factory methods
        #region AlterAnyTriggerGrant
        #endregion

        #endregion Factory methods


        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterAnyTriggerGrant>
        {
            /// <summary>
            /// Without an origin, BuildImpl makes a new node; with one, it copies that node.
            /// </summary>
            public Builder(OraAlterAnyTriggerGrant origin = null) : base(origin) { }
            public override int TypeId => OraConstants.AlterAnyTriggerGrant;

            /// <summary>
            /// An Origin produces a copy tracked with CopyTrackerToken; otherwise OraEmit builds
            /// from Comments, and an ArgumentNullException from it is turned into the
            /// missing-member exception.
            /// </summary>
            protected override OraAlterAnyTriggerGrant BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AlterAnyTriggerGrant(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
