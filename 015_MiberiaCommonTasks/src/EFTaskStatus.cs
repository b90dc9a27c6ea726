namespace Miberia.Common.Tasks
{
    /// <summary>
    /// An enum with the possible statuses of tasks.
    /// </summary>
    public enum EFTaskStatus
    {
        /// <summary>
        /// The task hasn't started yet, which is initial value.
        /// </summary>
        NotStarted,

        /// <summary>
        /// The task is running.
        /// </summary>
        Running,

        /// <summary>
        /// The task completed successfully.
        /// </summary>
        Completed,

        /// <summary>
        /// The task raised an exception or was faulted.
        /// </summary>
        Faulted,

        /// <summary>
        /// The task was cancelled.
        /// </summary>
        Cancelled,
        /// <summary>
        /// The task wasn't executed due to a failure or the cancel of one of his related tasks.
        /// </summary>
        Aborted
    }
}
