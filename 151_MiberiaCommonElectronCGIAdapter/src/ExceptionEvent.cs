/*
 * Pairs a message with its exception as a MarshalByRefObject, passed across application domains by
 * reference.
 */
using System;

namespace Miberia.Common.ElectronCGIAdapter
{
    public class ExceptionEvent : MarshalByRefObject
    {
        public string Message { get; set; }
        public Exception Exception { get; set; }
    }
}
