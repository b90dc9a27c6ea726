// A PowerCenter XML export (a source, a target, a mapping with an Expression and a Filter transformation,
// a session and a workflow) read by the PowerCenter loader (130) into the PowerCenter model (150), and a
// malformed export that the loader reports as a parse failure instead of throwing.
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.InfPc.Parser;
using Zenletia.Common.Store;

namespace EtlGrammar.Tests;

public class PowerCenterExportTests
{
    /// <summary>
    /// Load asserts that the loader returns true even for the malformed export, so a bad file
    /// yields a model carrying ParseFailureReason instead of a false return; the model is the Unit
    /// of the loaded InfPcSource.
    /// </summary>
    private static InfPcPowrmart Load(string name)
    {
        Assert.True(new InfPcParser().Load(Path.Combine(AppContext.BaseDirectory, "Data", name), default(LoadContext), out var result));
        return ((InfPcSource)result.Item).Unit;
    }

    [Fact]
    public void ExportReadsIntoTheModel()
    {
        var export = Load("Load.xml");

        Assert.False(export.ParseFailureReason.HasValue);
        var folder = Assert.Single(Assert.Single(export.Repositories).Folders);
        Assert.Equal("CUSTOMERS", Assert.Single(folder.Sources).Name.AsString());
        Assert.Equal("DIM_CUSTOMER", Assert.Single(folder.Targets).Name.AsString());
        var mapping = Assert.Single(folder.Mappings);
        // The transformation types are expected in export order, Expression then Filter.
        Assert.Equal(["Expression", "Filter"], mapping.Transformations.Select(t => t.Type.AsString()));
        Assert.Equal(3, mapping.Connectors.Count());
        Assert.Equal("s_m_load_customers", Assert.Single(folder.Sessions).Name.AsString());
        Assert.Equal("wf_load_customers", Assert.Single(folder.Workflows).Name.AsString());
    }

    [Fact]
    public void EmptyXmlInfoElementIsReadPast()
    {
        var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        // Replace inserts the empty XMLINFO element before every TARGETFIELD start tag in the
        // export.
        File.WriteAllText(path, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Load.xml"))
            .Replace("<TARGETFIELD ", "<XMLINFO TYPE=\"XSD\" TEXT=\"\"/>\n    <TARGETFIELD "));
        try
        {
            // Running the load on a task with a 30-second wait makes a loader that never returns
            // fail this test instead of hanging the run.
            var load = Task.Run(() => Load(path));
            Assert.True(load.Wait(TimeSpan.FromSeconds(30)), "the loader did not finish");

            var folder = Assert.Single(Assert.Single(load.Result.Repositories).Folders);
            // The target keeps exactly one field, so the inserted element is neither read as a
            // field nor stops reading, and the mapping after it is still loaded.
            Assert.Single(Assert.Single(folder.Targets).TargetFields);
            Assert.Single(folder.Mappings);
        }
        finally
        {
            // The temporary copy is deleted even when an assertion above fails.
            File.Delete(path);
        }
    }

    [Fact]
    public void MalformedExportIsReportedNotThrown()
    {
        var export = Load("Broken.xml");

        Assert.True(export.ParseFailureReason.HasValue);
        // A failed parse leaves the model with no repositories rather than a partial one.
        Assert.Empty(export.Repositories);
    }
}
