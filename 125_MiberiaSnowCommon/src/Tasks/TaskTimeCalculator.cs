/*
 * Times each workspace task and reports the durations as assessment fields. Through the imported
 * Events setter it hooks task start and end; a start stores the current time from the injected
 * provider, and an end measures seconds from the most recent start and records them under the
 * task's name. A single start time is kept, so each end is measured against whichever start came
 * last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.Common.Tasks
{
    [Export(typeof(IAssessmentCalculator))]
    [Export(typeof(ITaskTimeCalculator))]
    public class TaskTimeCalculator : AssessmentCalculator, ITaskTimeCalculator
    {
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly Dictionary<string, double> taskTimes;


        private DateTime? startTime;

        [ImportingConstructor]
        public TaskTimeCalculator(IDateTimeProvider dateTimeProvider)
        {
            taskTimes = new Dictionary<string, double>();
            this.dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Write-only: assigning a handler subscribes both callbacks to it, and nothing ever
        /// unsubscribes them.
        /// </summary>
        [Import]
        public ITaskExecutionHandler Events
        {
            set
            {
                value.TaskStart += OnTaskStart;
                value.TaskEnd += OnTaskEnd;
            }
        }

        protected override bool DisableFieldGeneration => true;

        public override void Clear()
        {
            taskTimes.Clear();
        }

        /// <summary>
        /// Unknown task names yield 0 rather than throwing.
        /// </summary>
        public double GetTime(string taskName)
        {
            if (!taskTimes.TryGetValue(taskName, out var taskTime))
            {
                return 0;
            }

            return taskTime;
        }

        /// <summary>
        /// One field per recorded task, keyed by the name plus "Time", so a task named "Load" that
        /// took 2.5 seconds yields "LoadTime" with "2.5", formatted by the current culture.
        /// </summary>
        protected override IEnumerable<IAssessmentField> EnumerateFields(IAssessmentSummary summary)
        {
            foreach (KeyValuePair<string, double> item in taskTimes)
            {
                yield return new AssessmentFieldAttribute(
                    key: item.Key + "Time",
                    value: item.Value.ToString()
                );
            }
        }

        private void OnTaskStart(object sender, EventArgs args)
        {
            startTime = dateTimeProvider.GetDateTime();
        }

        private void OnTaskEnd(object sender, EventArgs args)
        {
            // An end with no prior start, or with no sender to name the task, records nothing.
            if (startTime == null || sender == null)
            {
                return;
            }

            var endTime = dateTimeProvider.GetDateTime();
            // Only an attribute declared directly on the sender's type counts, since inherited
            // ones are not searched; without it the type name is used.
            var taskAttr = sender.GetType().GetCustomAttributes(typeof(SnowConvertTaskAttribute), false).FirstOrDefault() as SnowConvertTaskAttribute;
            var taskName = taskAttr != null ? taskAttr.FriendlyName : sender.GetType().Name;
            var ticks = endTime.Ticks - startTime.Value.Ticks;
            var timeSpan = TimeSpan.FromTicks(ticks);
            // For example, a start at 10:00:00 and an end at 10:00:02.5 give 25,000,000 ticks,
            // which is 2.5 seconds. TryAdd keeps the first time stored for a name, so later runs
            // of the same task neither replace nor add to it.
            taskTimes.TryAdd(taskName, timeSpan.TotalSeconds);
        }
    }
}
