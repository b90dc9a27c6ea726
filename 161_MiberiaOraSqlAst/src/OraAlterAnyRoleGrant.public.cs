/*
 * Supplies the Builder for OraAlterAnyRoleGrant, which either copies an existing node or asks
 * OraEmit.Instance for a fresh one.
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
    public partial class OraAlterAnyRoleGrant
    {
        #region Factory methods
        #region AlterAnyRoleGrant
        #endregion

        #endregion Factory methods


        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterAnyRoleGrant>
        {
            /// <summary>
            /// With null there is no Origin, so BuildImpl builds a new node; with a node, BuildImpl
            /// copies it.
            /// </summary>
            public Builder(OraAlterAnyRoleGrant origin = null) : base(origin) { }
            public override int TypeId => OraConstants.AlterAnyRoleGrant;

            /// <summary>
            /// An Origin yields a tracked copy with CopyTrackerToken; otherwise OraEmit builds from
            /// the gathered Comments, and an ArgumentNullException becomes the missing-member
            /// exception.
            /// </summary>
            protected override OraAlterAnyRoleGrant BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AlterAnyRoleGrant(Comments);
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
