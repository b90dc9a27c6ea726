/*
 * Hand-written half of the CREATE PROCEDURE syntax node. It exposes the procedure's name,
 * parameters and characteristics through the interfaces the node implements. It classifies the
 * procedure as in or out of scope by asking its body and each characteristic whether they carry
 * the out-of-scope flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Activator = System.Activator;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Linq;
using Miberia.AnsiSql.AST.Interfaces;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("CREATE PROCEDURE", true, false)]
    [Category("DDL", true, false)]
    public partial class SqlCreateProcedure : global::Miberia.AnsiSql.AST.SqlDataDefinitionLanguage, ISqlNodeWithSignatureDefinition, ISqlTopLevelObject, ISqlCodeUnit, ISqlReferencingElement, ISqlMineableObject
    {
        public readonly global::Miberia.AnsiSql.AST.SqlProcedureStart ProcedureStart;
        public readonly global::Miberia.AnsiSql.AST.SqlName SchemaQualifiedRoutineName;
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlParameterList> ParameterList;
        public readonly global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> RoutineCharacteristics;
        public readonly global::Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody;
        private static NodeFactory factory;
        public const string NodeName = "CreateProcedure";
        private const long uniqueKey = 639276723485603781;

        /// <summary>
        /// Yields null, not an empty sequence, when ParameterList.Value is null, so callers must
        /// check before enumerating.
        /// </summary>
        public IEnumerable<ITypedParameter> StatementParameters => ParameterList.Value?.ParametersDeclarionList;

        /// <summary>
        /// The label switches to the out-of-scope one as soon as IsOutOfScope finds a flagged body
        /// or characteristic.
        /// </summary>
        public string CodeUnitCategory =>
            IsOutOfScope() ? "OUT OF SCOPE" : "PROCEDURE";

        public ISqlName GetName() => SchemaQualifiedRoutineName;

        public ElementKind GetElementKind() => ElementKind.CreateProcedure;

        public virtual IEnumerable<ISqlDdlOption> GetConfigurationOptions() =>
            RoutineCharacteristics;

        public ValueTuple<CoverageKind, ICompound>? GetScope(ICompound childBelow) => (CoverageKind.DDL_PROCEDURE, this);

        /// <summary>
        /// Walks every descendant of the body, so a commit nested at any depth counts, not just a
        /// top-level statement.
        /// </summary>
        public bool ContainsCommit() => RoutineBody.Descendants().Any(node => node is ISqlCommit);

        private bool IsOutOfScope()
        {
            // Error nodes return false before RoutineBody or RoutineCharacteristics are read, so
            // they keep the PROCEDURE category.
            if (IsError) return false;
            if (RoutineBody is ISqlOutOfScopeFlagger outOfScopeFlagger && outOfScopeFlagger.IsOutOfScope)
            {
                return true;
            }
            // A single flagged characteristic is enough, and an empty sequence yields false.
            return RoutineCharacteristics.Any(spec => spec is ISqlOutOfScopeFlagger flagger && flagger.IsOutOfScope);
        }
    }
}
