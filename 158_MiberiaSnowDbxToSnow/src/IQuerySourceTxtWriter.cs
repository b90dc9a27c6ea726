// Added: IQuerySourceTxtWriter, which DbxAssessmentSetup names as the type of its "text" language (the plain-text
// query sources of a Databricks export), is not in the first commit (nor under another name); written from that
// caller, which uses nothing of it but the type.
namespace Miberia.Snow.DbxToSnow;

public interface IQuerySourceTxtWriter
{
}
