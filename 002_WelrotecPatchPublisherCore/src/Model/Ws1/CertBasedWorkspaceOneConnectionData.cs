using System;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Ws1
{
    /// <summary>
    /// Workspace ONE connection that signs each request with a client certificate from the local
    /// machine's store, found by its thumbprint.
    /// </summary>
    public class CertBasedWorkspaceOneConnectionData : WorkspaceOneDistributionSystem
    {
        [JsonProperty("thumbprint")]
        public string Thumbprint { get; set; }

        /// <summary>
        /// The certificate of Thumbprint; set when the connection is validated, never stored.
        /// </summary>
        [JsonIgnore]
        public X509Certificate2 Certificate { get; set; }

        public CertBasedWorkspaceOneConnectionData()
        {
            this.AuthorizationType = AuthorizationType.Cert;
        }

        public CertBasedWorkspaceOneConnectionData(string connectionName, Uri serverUrl, string tenantId, string thumbprint,
            string organizationGroup, string smartGroups, string smartGroupIds, bool hideNotification)
            : base(AuthorizationType.Cert, connectionName, serverUrl, tenantId, organizationGroup, smartGroups, smartGroupIds, hideNotification)
        {
            this.Thumbprint = thumbprint;
        }

        /// <summary>
        /// "CMSURL`1 " followed by a detached CMS signature, base64, of the request path, made with
        /// Certificate.
        /// </summary>
        public override string GetAuthorizationHeader(Uri url)
        {
            if (this.Certificate == null)
                throw new InvalidOperationException("No certificate is loaded for thumbprint " + this.Thumbprint + ".");

            var content = new ContentInfo(Encoding.UTF8.GetBytes(url.AbsolutePath));
            var signedCms = new SignedCms(content, true);
            signedCms.ComputeSignature(new CmsSigner(this.Certificate));
            return "CMSURL`1 " + Convert.ToBase64String(signedCms.Encode());
        }
    }
}
