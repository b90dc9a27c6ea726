/*
 * Keeps a settable list of Ewi entries and returns the IIssue for a given code string.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Issue
{
    public interface IEwiCatalog
    {
        public IList<Ewi> EwiList { get; set; }

        public IIssue GetIssue(string ewiCode);
    }
}
