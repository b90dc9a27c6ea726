/*
 * Writes custom properties as rows of custom_properties.pam in the parent writer's output folder,
 * but only once the parent writer has been disposed.
 */
using Miberia.Common.AssessmentModel.Converters;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using System.Collections.Generic;
using System.IO;

namespace Miberia.Common.AssessmentModel.Writer;

public class PostDisposeCodeModelWriter : IPostDisposeCodeModelWriter
{
    public PostDisposeCodeModelWriter(CodeModelWriter parentCodeModelWriter)
    {
        ParentCodeModelWriter = parentCodeModelWriter;
    }

    private CodeModelWriter ParentCodeModelWriter { get; }

    public void AddCustomProperties(IEnumerable<KeyValuePair<string, string>> customProperties)
    {
        // Before the parent is disposed, the call returns without writing anything, and the
        // properties are not kept for later.
        if (ParentCodeModelWriter.DisposedValue)
        {
            string outputPath = Path.Combine(ParentCodeModelWriter.OutputPath, "custom_properties.pam");
            CsvObjectWriter<CustomProperty> customPropertyWriter = new CsvObjectWriter<CustomProperty>(outputPath, new CustomPropertyCsvConverter());
            foreach (KeyValuePair<string, string> pair in customProperties)
            {
                customPropertyWriter.AppendRow(new CustomProperty(pair.Key, pair.Value));
            }
            // Each call opens its own CSV writer and disposes it after the last row.
            customPropertyWriter.Dispose();
        }
    }
}
