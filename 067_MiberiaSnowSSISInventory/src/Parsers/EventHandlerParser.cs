/*
 * Collects the event handlers of one SSIS executable as flat EventHandler records. Parse finds the
 * dts:EventHandlers block and takes the executable's DTSID as the parent container. Each handler
 * is first passed to the inherited ParseExecutables, and then one record is added for each
 * executable directly inside it. Problems are recorded in ErrorMessages rather than thrown, and a
 * failure in one handler or executable skips only that item.
 */
using Miberia.Snow.SSISInventory.Models;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Miberia.Snow.SSISInventory.Parsers
{
    /// <summary>
    /// Parser for event handlers
    /// </summary>
    public class EventHandlerParser : BaseExecutableParser
    {
        /// <summary>
        /// Parses event handlers from an executable XML
        /// </summary>
        public List<Models.EventHandler> Parse(XElement executableElement, Package package)
        {
            // Unlike DataFlowComponentParser, a null argument yields an empty list and a recorded
            // message instead of an exception.
            if (executableElement == null)
            {
                string errorMessage = "Executable element cannot be null";
                ErrorMessages.Add(errorMessage);
                return new List<Models.EventHandler>();
            }

            if (package == null)
            {
                string errorMessage = "Package cannot be null";
                ErrorMessages.Add(errorMessage);
                return new List<Models.EventHandler>();
            }

            var eventHandlers = new List<Models.EventHandler>();

            try
            {
                // Find all event handlers in the executable
                var eventHandlersElement = executableElement.Element(dts + "EventHandlers");
                if (eventHandlersElement == null)
                {
                    // No event handlers found
                    return eventHandlers;
                }
                // The executable's DTSID identifies the container the handlers belong to and is
                // copied into every record created below.
                string parentContainer = GetAttributeValue(executableElement, "DTSID", dts);

                // Process each event handler
                foreach (var handler in eventHandlersElement.Elements(dts + "EventHandler"))
                {
                    try
                    {
                        ProcessEventHandler(handler, package, parentContainer, eventHandlers);
                    }
                    catch (Exception ex)
                    {
                        string eventName = GetAttributeValue(handler, "EventName", dts);
                        string errorMessage = $"Error processing event handler {eventName}: {ex.Message}";
                        ErrorMessages.Add(errorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Error parsing event handlers: {ex.Message}";
                ErrorMessages.Add(errorMessage);
            }

            return eventHandlers;
        }

        private void ProcessEventHandler(
            XElement handler,
            Package package,
            string parentContainer,
            List<Models.EventHandler> eventHandlers)
        {
            // The event name and DTSID come from the handler element and are shared by all records
            // it produces.
            string eventName = GetAttributeValue(handler, "EventName", dts);
            string eventDTSId = GetAttributeValue(handler, "DTSID", dts);

            // Parse the executables contained in the event handler
            ParseExecutables(handler, package, eventDTSId, eventName);
            // A handler with three child executables yields three records that share DTSID and
            // EventHandlerType. A handler without a dts:Executables element yields none, though
            // ParseExecutables has already been called for it.
            ExtractEventHandlerExecutables(handler, eventDTSId, parentContainer, eventName, eventHandlers);
        }

        private void ExtractEventHandlerExecutables(
            XElement handler,
            string eventDTSId,
            string parentContainer,
            string eventName,
            List<Models.EventHandler> eventHandlers)
        {
            var executablesElement = handler.Element(dts + "Executables");
            if (executablesElement == null)
            {
                return;
            }

            // Only direct dts:Executable children become records. Executables nested inside those
            // children are not listed by this loop.
            foreach (var executable in executablesElement.Elements(dts + "Executable"))
            {
                try
                {
                    var eventHandler = CreateEventHandler(
                        executable,
                        eventDTSId,
                        parentContainer,
                        eventName);

                    if (eventHandler != null)
                    {
                        eventHandlers.Add(eventHandler);
                    }
                }
                catch (Exception ex)
                {
                    string name = GetAttributeValue(executable, "ObjectName", dts);
                    string errorMessage = $"Error creating event handler for executable {name}: {ex.Message}";
                    ErrorMessages.Add(errorMessage);
                }
            }
        }

        /// <summary>
        /// Creates an EventHandler model from an executable element
        /// </summary>
        private Models.EventHandler CreateEventHandler(
            XElement executable,
            string eventDTSId,
            string parentContainer,
            string eventName)
        {
            if (executable == null)
            {
                return null;
            }

            // TaskName and ExecutableName both hold the executable's ObjectName, and CreationName
            // gives ExecutableType. DTSID is the handler's, not the executable's.
            string name = GetAttributeValue(executable, "ObjectName", dts);
            string executableType = GetAttributeValue(executable, "CreationName", dts);
            string description = GetAttributeValue(executable, "Description", dts);
            string taskName = GetAttributeValue(executable, "ObjectName", dts);
            return new Models.EventHandler
            {
                TaskName = taskName,
                DTSID = eventDTSId,
                ParentContainer = parentContainer,
                EventHandlerType = eventName,
                ExecutableName = name,
                ExecutableType = executableType,
                Description = description
            };
        }
    }
}
