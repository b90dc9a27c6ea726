/*
 * Carries an owner email, an owner company and a project name. The constructor takes them in the
 * order email, company, project name, and all three remain settable afterwards.
 */
namespace Miberia.Common.Controller.Interfaces;

public class ProjectData
{
    public ProjectData(string ownerEmail, string ownerCompany, string projectName)
    {
        OwnerCompany = ownerCompany;
        OwnerEmail = ownerEmail;
        ProjectName = projectName;
    }

    public string OwnerEmail { get; set; }
    public string OwnerCompany { get; set; }
    public string ProjectName { get; set; }
}
