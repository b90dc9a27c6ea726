    /*
     * Caches a progress snapshot that comes from an isolated code processor. The snapshot is
     * filled in one of two ways. Update pushes a snapshot: it raises ProgressChanged and then
     * copies the fields under the lock. Otherwise, the first read of any property pulls one
     * through requestUpdate, waiting at most two seconds. After one successful fill, getters only
     * return the cached fields. A failed or timed-out pull clears the flag, so the next read
     * retries. Until then, getters return the defaults: empty strings, zero, the default status
     * and an empty list.
     */
    using Miberia.Common.Utils.Progress;

    namespace Snowflake.SnowConvert.Jobs.Controller;

    /// <summary>
    /// A progress descriptor that is passed to the host process.
    /// Value will be obtained on demand, as we change the library of isolated code processors
    /// at run time
    /// </summary>
    public class IsolatedProgressDescriptor : IProgressDescriptor
    {
        /// <summary>
        /// Limits only the pull in UpdateIfNecessary; a slower request makes WaitAsync fail, and
        /// the cached values stay as they were.
        /// </summary>
        private const int TimeoutForFirstUpdateInSeconds = 2;
        private readonly Func<Task<IProgressDescriptor>> requestUpdate;

        string title = string.Empty;
        public string Title
        {
            get
            {
                UpdateIfNecessary();
                return title;
            }
        }

        float percentage;
        public float Percentage
        {
            get
            {
                UpdateIfNecessary();
                return percentage;
            }
        }

        ProgressStatus status;
        public ProgressStatus Status
        {
            get
            {
                UpdateIfNecessary();
                return status;
            }
        }

        string currentAction = string.Empty;
        public string CurrentAction
        {
            get
            {
                UpdateIfNecessary();
                return currentAction;
            }
        }

        /// <summary>
        /// Starts as an empty list, so SubProgressDescriptors is not null before the first fill.
        /// </summary>
        IEnumerable<IProgressDescriptor> subProgressDescriptors = new List<IProgressDescriptor>();
        public IEnumerable<IProgressDescriptor> SubProgressDescriptors
        {
            get
            {
                UpdateIfNecessary();
                return subProgressDescriptors;
            }
        }

        public event ProgressChangedEventHandler? ProgressChanged;

        /// <summary>
        /// Read outside the lock, so reads after the first fill cost no locking.
        /// </summary>
        bool hasBeenUpdatedAtLeastOnce;
        private readonly object lockObject;

        /// <summary>
        /// Creates a new progress descriptor
        /// </summary>
        /// <param name="requestUpdate">A function that will get the updated values</param>
        public IsolatedProgressDescriptor(Func<Task<IProgressDescriptor>> requestUpdate)
        {
            this.requestUpdate = requestUpdate;
            lockObject = new object();
            hasBeenUpdatedAtLeastOnce = false;
        }


        /// <summary>
        /// Pull path shared by every getter. It blocks the calling thread on the async request via
        /// .Result. Any exception, including the timeout wrapped by .Result, is swallowed.
        /// </summary>
        private void UpdateIfNecessary()
        {
            if (hasBeenUpdatedAtLeastOnce) return;
            lock (lockObject)
            {
                try
                {
                    // Setting the flag before the request lets other readers skip the lock and get
                    // the current, possibly default, values while this pull waits; the catch
                    // clears it on failure.
                    hasBeenUpdatedAtLeastOnce = true;
                    var updatedProgressDescriptor = requestUpdate()
                                                            .WaitAsync(TimeSpan.FromSeconds(TimeoutForFirstUpdateInSeconds))
                                                            .Result;
                    SetValuesFromAnotherProgressDescriptor(updatedProgressDescriptor);
                }
                catch
                {
                    hasBeenUpdatedAtLeastOnce = false;
                }
            }
        }

        /// <summary>
        /// Push path. The event is raised before the copy, so handlers that read this object's
        /// properties still see the previous values, or trigger a pull if nothing has been filled
        /// yet.
        /// </summary>
        public void Update(IProgressDescriptor progressDescriptor)
        {
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progressDescriptor));
            lock (lockObject)
            {
                // Marks the descriptor as filled, so getters stop calling requestUpdate.
                hasBeenUpdatedAtLeastOnce = true;
                SetValuesFromAnotherProgressDescriptor(progressDescriptor);
            }
        }

        /// <summary>
        /// Both callers hold lockObject while this runs, so a push and a pull never interleave
        /// their copies; the sub-descriptor sequence keeps the same reference the source returned.
        /// </summary>
        private void SetValuesFromAnotherProgressDescriptor(IProgressDescriptor progressDescriptor)
        {
            title = progressDescriptor.Title;
            percentage = progressDescriptor.Percentage;
            status = progressDescriptor.Status;
            currentAction = progressDescriptor.CurrentAction;
            subProgressDescriptors = progressDescriptor.SubProgressDescriptors;
        }
    }
