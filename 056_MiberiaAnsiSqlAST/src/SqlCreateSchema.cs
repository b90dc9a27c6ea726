/*
 * Exposes a CREATE SCHEMA node as a code unit of category SCHEMA. It reports the node's name,
 * element kind and DDL options from the fields that the generated partial part stores.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <AST-NODE>
    /// Node is factory of SqlCreateSchema slot
    /// </AST-NODE>
    [Category("DDL")]
    [GrammarElement("CREATE SCHEMA")]
    public partial class SqlCreateSchema : SqlDataDefinitionLanguage, ISqlCodeUnit
    {
        public const string NodeName = "CreateSchema";

        public string CodeUnitCategory => "SCHEMA";

        /// <summary>
        /// Retrieves the name of this element
        /// </summary>
        public ISqlName GetName()
        {
            // An explicit schema name is used first. Failing that, an authorization-only clause
            // supplies its identifier, and any other clause without a schema name gives null.
            if (Name.SchemaName.HasValue)
            {
                return Name.SchemaName.Value;
            }
            else if (Name is SqlSchemaNameAuthorizationClause authNode)
            {
                return authNode.AuthorizationIdentifier;
            }

            return null;
        }

        public ElementKind GetElementKind()
        {
            return ElementKind.CreateSchema;
        }

        public System.Collections.Generic.IEnumerable<ISqlDdlOption> GetConfigurationOptions()
        {
            // Hands back the stored Options field itself.
            return Options;
        }
    }
}
