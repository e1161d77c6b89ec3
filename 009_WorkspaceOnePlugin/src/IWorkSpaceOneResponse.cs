/*
 * Describes one call's outcome: status code, success flag and Error, payload as JSON text or an
 * XDocument, plus package, organization and application IDs.
 */
using System.Net;
using System.Xml.Linq;

namespace WorkspaceOnePlugin
{
    public interface IWorkSpaceOneResponse
    {
        string WorkSpaceOnePackageId { get; set; }

        string JsonData { get; set; }

        XDocument XmlData { get; set; }

        HttpStatusCode StatusCode { get; set; }

        bool IsSuccess { get; set; }

        Error Error { get; set; }

        string OrganizationUuid { get; set; }

        string ApplicationUuid { get; set; }
    }
}
