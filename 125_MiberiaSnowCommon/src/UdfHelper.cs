using System;
using System.Collections.Generic;
using System.Diagnostics;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common;

/// <summary>
/// Represents a UDF helper that needs to be rendered in an output file for SnowConvert.
/// </summary>
[DebuggerDisplay("UDF Helper: {UdfName}, DBMS: {DatabaseMgmtSystem}, File: {FileName}")]
public class UdfHelper : FileHelper
{
    /// <summary>
    /// Compared case-insensitively, so dependency names differing only in case are stored once.
    /// </summary>
    public HashSet<string> UdfDependencies { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Initializes a new instance of the <see cref="UdfHelper"/> class.
    /// </summary>
    /// <param name="udfName">Name of the UDF.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="databaseMgmtSystem">The database management system.</param>
    public UdfHelper(string udfName, string fileName, SourceLanguage databaseMgmtSystem = SourceLanguage.Teradata, bool shouldCreateUdf = true, bool qualifyInvocationsInOutput = true, bool generateEwi = true)
    {
        ShouldCreateUdf = shouldCreateUdf;
        GenerateEwi = generateEwi;
        // The qualify flag defaults to true, so callers that leave it out get helper invocations
        // rewritten by QualifyRenderedInvocations.
        UdfName = udfName;
        FileName = fileName;
        DatabaseMgmtSystem = databaseMgmtSystem;
        QualifyInvocationsInOutput = qualifyInvocationsInOutput;
    }

    /// <summary>
    /// Gets or sets the name of the UDF.
    /// </summary>
    public string UdfName { get; set; }

    /// <summary>
    /// Whether the helper is to be created (the dialect lists give it; false for helpers listed but not created).
    /// </summary>
    public bool ShouldCreateUdf { get; }

    /// <summary>
    /// Whether using the helper is reported with an EWI (the dialect lists give it; false for SP_MSREPLRAISERROR).
    /// </summary>
    public bool GenerateEwi { get; }

    /// <summary>
    /// Whether invocations of this helper within helper outputs should be rendered qualified
    /// by the AIM_DB database and PUBLIC schema build names.
    /// </summary>
    public bool QualifyInvocationsInOutput { get; }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Anything that is not a UdfHelper, including null, is never equal.
        if (!(obj is UdfHelper udfHelpersRef))
        {
            return false;
        }

        // Identity is the name, ignoring case, plus the source language; FileName and dependencies
        // do not count, so two helpers with the same name and language in different files compare
        // equal.
        return string.Equals(UdfName, udfHelpersRef.UdfName, StringComparison.OrdinalIgnoreCase) &&
            DatabaseMgmtSystem == udfHelpersRef.DatabaseMgmtSystem;
    }
}
