namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// One pluggable assessment-time process.
    /// </summary>
    public interface IRegistryStrategy
    {
        /// <summary>
        /// Lower numbers run first.
        /// </summary>
        int Order { get; }

        /// <summary>
        /// Returns true if this strategy should run.
        /// </summary>
        bool IsApplicable();

        /// <summary>
        /// Runs the strategy’s work.
        /// </summary>
        void Execute();
    }
}
