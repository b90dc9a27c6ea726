/*
 * Mirrors progress reported elsewhere as an IProgressDescriptor. Its fields are filled either by a
 * pushed Update or, on demand, by pulling once through the requestUpdate callback. Every property
 * getter first calls UpdateIfNecessary, which blocks for up to two seconds on the callback and
 * copies the result until some values have arrived; after that, getters return the cached fields.
 * Update raises ProgressChanged with the incoming descriptor, then copies its values under the
 * same lock the pull uses.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Miberia.Common.Utils.Progress;

namespace Snowflake.SnowConvertDesktop {
    public class IsolatedProgressDescriptor : IProgressDescriptor {
        private readonly Func<Task<IProgressDescriptor>> requestUpdate;
        private string title = String.Empty;
        private float percentage;
        private string currentAction = String.Empty;
        private ProgressStatus status = ProgressStatus.Initiating;
        private IEnumerable<IProgressDescriptor> subProgressDescriptors = new List<IProgressDescriptor>();
        private bool hasBeenUpdatedAtLeastOnce;
        private readonly object lockObject;
        private const int TimeoutForFirstUpdateInSeconds = 2;
        
        public IsolatedProgressDescriptor(Func<Task<IProgressDescriptor>> requestUpdate) {
            this.requestUpdate = requestUpdate;
            lockObject = new object();
            hasBeenUpdatedAtLeastOnce = false;
        }

        public string Title {
            get {
                UpdateIfNecessary();
                return title;
            }
        }

        public float Percentage {
            get {
                UpdateIfNecessary();
                return percentage;
            }
        }

        public ProgressStatus Status {
            get {
                UpdateIfNecessary();
                return status;
            }
        }

        public string CurrentAction {
            get {
                UpdateIfNecessary();
                return currentAction;
            }
        }

        public IEnumerable<IProgressDescriptor> SubProgressDescriptors {
            get {
                UpdateIfNecessary();
                return subProgressDescriptors;
            }
        }

        public event ProgressChangedEventHandler? ProgressChanged;
        
        private void UpdateIfNecessary() {
            // Checked outside the lock, so once the flag is set, getters skip locking entirely; a
            // push arriving during a pending pull just waits on the lock.
            if (hasBeenUpdatedAtLeastOnce) return;
            lock (lockObject) {
                try {
                    // Set before the call; if the wait times out or the callback throws, the catch
                    // clears it so the next getter read tries again.
                    hasBeenUpdatedAtLeastOnce = true;
                    // Blocks the caller. Result wraps a timeout or callback exception, which the
                    // catch swallows, leaving the fields at their earlier values.
                    var progressDescriptor = requestUpdate().WaitAsync(TimeSpan.FromSeconds(TimeoutForFirstUpdateInSeconds)).Result;
                    SetValuesFromAnotherProgressDescriptor(progressDescriptor);
                }
                catch {
                    hasBeenUpdatedAtLeastOnce = false;
                }
            }
        }

        public void Update(IProgressDescriptor progressDescriptor) {
            // Raised before the lock is taken, so handlers get the new descriptor while the cached
            // fields may still hold old values.
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progressDescriptor));
            lock (lockObject) {
                hasBeenUpdatedAtLeastOnce = true;
                SetValuesFromAnotherProgressDescriptor(progressDescriptor);
            }
        }
        
        private void SetValuesFromAnotherProgressDescriptor(IProgressDescriptor progressDescriptor) {
            title = progressDescriptor.Title;
            percentage = progressDescriptor.Percentage;
            status = progressDescriptor.Status;
            currentAction = progressDescriptor.CurrentAction;
            subProgressDescriptors = progressDescriptor.SubProgressDescriptors;
        }
    }
}
