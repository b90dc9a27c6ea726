namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.CoreAST;
    using Zenletia.Common.CoreAST.Decorators;
    using Zenletia.Common;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using SelveDor.Common.AST;
    using SelveDor.Server.Common.AST;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public partial class TdsPosition 
    {
    }
}
