namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public partial class TdsStar 
    {
    }
}
