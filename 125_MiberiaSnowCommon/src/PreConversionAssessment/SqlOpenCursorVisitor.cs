using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

using OpenStatement = Miberia.AnsiSql.AST.SqlOpenStatement;

namespace Miberia.Snow.Common.PreConversionAssessment;

/// <summary>
/// Visitor for <see cref="SqlOpenStatement"/>.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlOpenCursorVisitor : BaseOpenCursorVisitor<OpenStatement>;
