/*
 * Tracks footing commands through a BTEQ script and, at the end, decorates each one as either
 * written to an export or console-only. Callers feed statements in script order. Apply registers
 * an unconditional footing that replaces the active set, and ApplyConditional registers one that
 * joins it. The format and defaults calls update the format state, and MarkExportQuery at each
 * export query flags the active footings when formatting may be on. Complete must be called last
 * and decorates every footing recorded.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public sealed class BteqFootingTracker
    {
        private readonly List<FootingRecord> allRecords = new List<FootingRecord>();
        private readonly List<FootingRecord> activeRecords = new List<FootingRecord>();
        /// <summary>
        /// Starts Off, so export queries that come before any format command flag nothing.
        /// </summary>
        private FormatState formatState = FormatState.Off;

        /// <summary>
        /// Only DATA, INDICDATA and DIF exports are excluded; every other export kind counts as
        /// carrying report formatting.
        /// </summary>
        public static bool CarriesReportFormatting(TdsExport export)
            => export is not TdsExportData && export is not TdsExportIndicData && export is not TdsExportDif;

        public void Apply(TdsStatementSColon wrapper)
        {
            FootingRecord record = new FootingRecord(wrapper);
            allRecords.Add(record);
            // An unconditional footing supersedes earlier active ones, which remain in allRecords
            // with whatever flag they already got.
            activeRecords.Clear();
            activeRecords.Add(record);
        }

        public void ApplyConditional(TdsStatementSColon? wrapper)
        {
            if (wrapper == null)
            {
                return;
            }

            FootingRecord record = new FootingRecord(wrapper);
            allRecords.Add(record);
            // A conditional footing may or may not take effect, so it is added beside the active
            // ones rather than replacing them.
            activeRecords.Add(record);
        }

        public void ApplyFormat(TdsFormat format)
        {
            // Anything other than an explicit OFF, including a missing keyword, counts as On.
            formatState = format.OnOrOff.Value?.Kind == Keyword.Off
                ? FormatState.Off
                : FormatState.On;
        }

        public void ApplyDefaults()
        {
            activeRecords.Clear();
            formatState = FormatState.Off;
        }

        public void ApplyConditionalFormat()
        {
            // Unknown is not Off, so MarkExportQuery still flags active footings while the format
            // state is uncertain.
            formatState = FormatState.Unknown;
        }

        public void MarkExportQuery(bool carriesReportFormatting)
        {
            if (!carriesReportFormatting || formatState == FormatState.Off)
            {
                return;
            }

            foreach (FootingRecord record in activeRecords)
            {
                record.WrittenToExport = true;
            }
        }

        /// <summary>
        /// Each recorded footing receives exactly one of the two decorations, chosen by its
        /// WrittenToExport flag.
        /// </summary>
        public void Complete(IDecorable instance)
        {
            foreach (FootingRecord record in allRecords)
            {
                if (record.WrittenToExport)
                {
                    TdDecorations.MarkBteqFootingNotWrittenToExport(record.Wrapper, instance);
                }
                else
                {
                    TdDecorations.MarkBteqFootingConsoleOnly(record.Wrapper, instance);
                }
            }
        }

        private sealed class FootingRecord
        {
            public FootingRecord(TdsStatementSColon wrapper)
            {
                Wrapper = wrapper;
            }

            public TdsStatementSColon Wrapper { get; }
            public bool WrittenToExport { get; set; }
        }

        private enum FormatState
        {
            Off,
            On,
            Unknown
        }
    }
}
