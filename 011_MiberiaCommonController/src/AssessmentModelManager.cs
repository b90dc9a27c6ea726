/*
 * Builds the session's assessment model folder under the configured session data path and, only
 * when that folder exists or could be created, creates a writer and reader bound to it.
 */
using Miberia.Common.AssessmentModel.Reader;
using Miberia.Common.AssessmentModel.Writer;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.Controller;
using System;
using System.IO;

namespace Miberia.Common.Controller
{
    public class AssessmentModelManager
    {
        /// <summary>
        /// False only when creating the folder was denied; the writer and reader are then never
        /// assigned and stay null, so callers should check this first.
        /// </summary>
        public bool IsOutputFolderAvailable { get; set; }
        public AssessmentModelManager(ExecutionDataEnvironment executionDataEnvironment, IController controller, ControllerSettings controllerSettings)
        {
            AssessmentModelOutputPath = SetAssessmentModelOutputPath(controllerSettings);
            IsOutputFolderAvailable = true;
            // Only access denial is caught here; any other IO error thrown by the directory calls
            // leaves the constructor.
            try
            {
                if (!Directory.Exists(AssessmentModelOutputPath))
                {
                    Directory.CreateDirectory(AssessmentModelOutputPath);
                }
            }
            catch (UnauthorizedAccessException)
            {
                IsOutputFolderAvailable = false;
            }
            if (IsOutputFolderAvailable)
            {
                AssessmentModelWriter = new AssessmentModelWriter(controller, executionDataEnvironment, AssessmentModelOutputPath);
                AssessmentModelReader = new AssessmentModelReader(AssessmentModelOutputPath);
            }

        }

        private static string SetAssessmentModelOutputPath(ControllerSettings controllerSettings)
        {
            // Joins the session data path with the AssessmentModel subfolder, so a session path of
            // Sessions gives Sessions/AssessmentModel on a system whose separator is a slash.
            return Path.Combine(controllerSettings.PathForSessionData, "AssessmentModel");
        }

        public string AssessmentModelOutputPath { get; }
        public IAssessmentModelWriter AssessmentModelWriter { get; }
        public IAssessmentModelReader AssessmentModelReader { get; }
    }
}
