using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// The scalar UDF call replacer's migration issue names (TSqlUdfNotReplaced), each the shared issue of the
    /// same meaning.
    /// </summary>
    internal static class ScalarUdfMigrationIssueName
    {
        /// <summary>A call that lies on a cycle of user-defined functions calling each other.</summary>
        public const IssueName TSql_Scalar_Udf_Cycle_Migration = IssueName.RecursiveUserDefinedFunctionCallNotSupported;

        /// <summary>A call bound to the caller's parameters that reaches a query reader the fold admitted.</summary>
        public const IssueName TSql_Scalar_Udf_Fold_Not_Translatable = IssueName.UdfCallInsideQueryNotSupported;
    }

    /// <summary>
    /// The UDF call replacer's public issue names (TSqlUdfNotReplaced), each the shared issue of the same meaning.
    /// </summary>
    internal static class PublicApiIssueName
    {
        /// <summary>A call of a function converted to a procedure made inside a query.</summary>
        public const IssueName TSql_NotReplacedFunction_Query = IssueName.CallingProceduresInsideQueries;
    }
}
