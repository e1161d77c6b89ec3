/*
 * Converts stored distribution-system settings into Configuration Manager connection data and
 * deployment credentials. ToConfigManConnectionData deserializes the JSON held in
 * IDistributionSystemData.Data, and ToConfigManDeploymentCredentials builds on it, choosing server
 * or Windows credentials from the auth type before constructing a DeploymentCredentials.
 */
using  Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using  Welrotec.PatchPublisher.Logging;
using Newtonsoft.Json;
using System;
using ConfigManagerPlugin.Models;

namespace ConfigManagerPlugin.Extensions
{
  internal static class ConnectionDataExtensions
  {
    /// <summary>
    /// Every failure path logs an error and returns null, so callers test for null instead of
    /// catching: null input, empty Data, a null result such as the JSON literal null, or any
    /// exception.
    /// </summary>
    public static ConfigManagerDistributionSystem ToConfigManConnectionData(this IDistributionSystemData data)
    {
      if (data == null || string.IsNullOrEmpty(data.Data))
      {
        Logger.Log.Error("ToConfigManConnectionData: IDistributionSystemData is null or Data property is empty");
        return null;
      }

      try
      {
        var deserializedData = JsonConvert.DeserializeObject<ConfigManagerDistributionSystem>(data.Data);

        if (deserializedData == null)
        {
          Logger.Log.Error("ToConfigManConnectionData: JsonConvert.DeserializeObject returned null");
          return null;
        }

        // Any exception from validation lands in the catch below and also yields null.
        deserializedData.ThrowIfNotValid();

        return deserializedData;
      }
      catch (Exception ex)
      {
        Logger.Log.Error($"ToConfigManConnectionData: Deserialization error - {ex.Message}");
        return null;
      }
    }

    public static void ThrowIfNotValid(this ConfigManagerDistributionSystem credentialsData)
    {
    }

    /// <summary>
    /// data may be null here, since this extension call forwards it to ToConfigManConnectionData,
    /// which checks it.
    /// </summary>
    public static DeploymentCredentials ToConfigManDeploymentCredentials(this IDistributionSystemData data)
    {
      var connectionData = data.ToConfigManConnectionData();

      if (connectionData == null)
      {
        Logger.Log.Error("Connection data deserialization failed - connectionData is null");
        Logger.Log.Error("=== End DeploymentCredentials (ERROR) ===");
        return null;
      }



      Logger.Log.Info("=== Building DeploymentCredentials ===");
      Logger.Log.Info($"DistributionAuthType: {connectionData.DistributionAuthType} (0=Windows, 1=Server)");

      string username = null;
      string password = null;

      // Any auth type other than Default takes the server-credential path; with Default both
      // values stay null.
      if (connectionData.DistributionAuthType != ServerPlatformAuthenticationType.Default)
      {
        // Server auth
        username = connectionData.DistributionAuthCredentialsValue?.Username;
        password = connectionData.DistributionAuthCredentialsValue?.Password;
        
        Logger.Log.Info($"Using Server authentication - Username: '{username}'");

        // Missing credentials are only logged; construction continues with the null or empty
        // values.
        if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
        {
          Logger.Log.Error("Server authentication selected, but DistributionAuthCredentialsValue is missing or incomplete. Username and/or password is NULL or empty.");
          
        }
      }
      else
      {
        Logger.Log.Info("Using Windows authentication - Username/Password will be NULL (UseDefaultCredentials)");
      }

      // Content credentials are read whatever the auth type and may be null.
      string contentUsername = connectionData.ContentAuthCredentialsValue?.Username;
      string contentPassword = connectionData.ContentAuthCredentialsValue?.Password;

      // Argument order must match the DeploymentCredentials constructor; the tenth argument is
      // passed as null.
      var credentials = new DeploymentCredentials
      (
          connectionData.ConnectionName,
          connectionData.ServerId,
          username,
          password,
          connectionData.SiteCode,
          connectionData.ContentLocationPath,
          contentUsername,
          contentPassword,
          connectionData.ContentLocationAuthType,
          null,
          connectionData.UseSecureConnection
      );

      Logger.Log.Info($"DeploymentCredentials created - Server: '{credentials.Server}', Username: '{credentials.UserName ?? "NULL"}'");
      Logger.Log.Info("=== End DeploymentCredentials ===");

      return credentials;
    }
  }
}
