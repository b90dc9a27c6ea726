/*
 * Maps an assessment ElementEnum value to the EntityKind used by the migration model, with one
 * switch arm per element.
 */
using System;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Snow.Common;

public static class ElementEnumExt
{
    public static EntityKind ToEntityKind(this ElementEnum element)
    {
        // Some elements share a target: Package and PackageBody both map to Package, Database maps
        // to Procedure, and any element not listed falls back to Table instead of throwing.
        return element switch
        {
            ElementEnum.Table => EntityKind.Table,
            ElementEnum.View => EntityKind.View,
            ElementEnum.Procedure => EntityKind.Procedure,
            ElementEnum.Synonym => EntityKind.Synonym,
            ElementEnum.Database => EntityKind.Procedure,
            ElementEnum.Column => EntityKind.Column,
            ElementEnum.Action => EntityKind.Action,
            ElementEnum.Dataflow => EntityKind.Dataflow,
            ElementEnum.Script => EntityKind.Script,
            ElementEnum.Trigger => EntityKind.Trigger,
            ElementEnum.Function => EntityKind.Function,
            ElementEnum.Package => EntityKind.Package,
            ElementEnum.PackageBody => EntityKind.Package,
            ElementEnum.DB_Link => EntityKind.DB_Link,
            ElementEnum.Type => EntityKind.Type,
            ElementEnum.Sequence => EntityKind.Sequence,
            _ => EntityKind.Table
        };
    }
}
