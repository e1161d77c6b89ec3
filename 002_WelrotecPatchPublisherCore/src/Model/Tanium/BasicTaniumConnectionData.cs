using System;

namespace Welrotec.PatchPublisher.Core.Model.Tanium
{
    /// <summary>
    /// Tanium connection that authenticates with an API token.
    /// </summary>
    public class BasicTaniumConnectionData : TaniumDistributionSystem
    {
        public BasicTaniumConnectionData()
        {
            this.AuthorizationType = AuthorizationType.Basic;
        }

        public BasicTaniumConnectionData(string connectionName, Uri serverUrl, string token, string computerGroups, string computerGroupsName)
            : base(AuthorizationType.Basic, connectionName, serverUrl, computerGroups, computerGroupsName)
        {
            // Through the setter, so the token is stored encrypted immediately.
            this.Token = token;
        }

        /// <summary>
        /// The API token itself, as the session header carries it.
        /// </summary>
        public override string GetAuthorizationHeader(Uri url)
        {
            return this.Token;
        }
    }
}
