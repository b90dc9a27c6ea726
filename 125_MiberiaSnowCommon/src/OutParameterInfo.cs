namespace Miberia.Snow.Common
{
    /// <summary>
    /// Stores information about out parameters for procedures and functions
    /// </summary>
    public class OutParameterInfo
    {
        /// <summary>
        /// True only for a positive count; zero, and any negative value the setter accepts, both
        /// read as having no out parameters.
        /// </summary>
        public bool HasOutParameters => OutParameterCount > 0;

        /// <summary>
        /// Number of out parameters (variables modified within the executable block)
        /// </summary>
        public int OutParameterCount { get; set; }

        /// <summary>
        /// Set independently of the out parameter count, so a procedure can have both a return
        /// statement and out parameters.
        /// </summary>
        public bool ProcedureHasReturnStatement { get; set; }

        /// <summary>
        /// Full name of the procedure or function (schema.name)
        /// </summary>
        public string ProcedureOrFunctionFullName { get; set; } = string.Empty;
    }
}
