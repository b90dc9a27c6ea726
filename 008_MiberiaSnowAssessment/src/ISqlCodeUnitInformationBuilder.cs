/*
 * Extends the read-only code unit view with mutable parts: an EWI list, a UDF set, a settable
 * conversion status and a details generator.
 */
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Zenletia.Common.AST;

namespace Miberia.Snow.Assessment;

public interface ISqlCodeUnitInformationBuilder : ISqlCodeUnitInformation
{
    IList<string> Ewis { get; }

    /// <summary>
    /// A HashSet, so it holds each UDF name once.
    /// </summary>
    HashSet<string> Udfs { get; }

    AdditionalDetails GenerateAdditionalDetails();

    void AddEwi(IssueName issue);

    void AddUdf(string udf);

    string IntrinsicConversionStatus { get; set; }
}
