namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Ensures that it is possible to carry out a pipeline for assessment - conversion workloads
    /// if parallel execution is configured.
    /// </summary>
    public interface IRegistryValidator
    {
        /// <summary>
        /// Validates an assessment - conversion execution
        /// ensuring it is possible to carry out a pipeline for assessment - conversion workloads
        /// if parallel execution is configured.
        /// </summary>
        /// <returns>
        /// <see cref="RegistryValidationResult"/> indicating the errors found, 
        /// if any were found.
        /// </returns>
        RegistryValidationResult Validate();
    }
}
