using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Cal.Sql.Ast
{
    /// <summary>A template reader for CalSql</summary>
    [ExcludeFromCodeCoverage]
    public class CalTemplateReader : SqlTemplateReader
    {
        /// <summary>
        /// Sets up the template configuration.
        /// </summary>
        protected override Dictionary<String, Int32[]> Setup()
        {
            // A new empty dictionary is returned on every call, so this dialect adds no template
            // entries.
            return new Dictionary<String, Int32[]>();
        }
    }
}
