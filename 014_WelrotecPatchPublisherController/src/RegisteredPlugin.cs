using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Controller
{
    /// <summary>
    /// Holds what is known about one registered plugin; identity fields can only be set by the
    /// constructor or a subclass.
    /// </summary>
    public class RegisteredPlugin
    {
        /// <summary>
        /// Plugin description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Path to plugin DLL
        /// </summary>
        public string Dll { get; protected set; }

        /// <summary>
        /// Unique identifier
        /// </summary>
        public string ID { get; protected set; }

        /// <summary>
        /// Extensions for files created by this plugin
        /// </summary>
        public string FileExtensions { get; set; }

        /// <summary>
        /// Name of plugin
        /// </summary>
        public string PluginName { get; protected set; }

        /// <summary>
        /// Deployment type of plugin (Windows Installer, InstallShield, etc...)
        /// </summary>
        public string DeploymentType { get; protected set; }

        /// <summary>
        /// Flag indicating whether or not the plugin is thread-safe
        /// </summary>
        public bool ThreadSafe { get; protected set; }

        /// <summary>
        /// Icon representing the deployment engine
        /// </summary>
        public byte[] Icon { get; set; }

        /// <summary>
        /// Plugin Version
        /// </summary>
        public string PluginVersion { get; protected set; }

        /// <summary>
        /// List of full interface names supported by the plugin
        /// </summary>
        public List<string> SupportedInterfaces { get; protected set; }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RegisteredPlugin()
        {
            // The default constructor starts with an empty interface list, so it is never null
            // after this constructor runs.
            SupportedInterfaces = new List<string>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">ID of the plugin</param>
        /// <param name="name">Name of the plugin</param>
        /// <param name="description">Description of the plugin</param>
        /// <param name="dll">DLL of the plugin</param>
        /// <param name="packageType">Package Type of the deployments engine</param>
        /// <param name="icon">Icon of the plugin</param>
        /// <param name="version">Version of the plugin</param>
        /// <param name="threadSafe">Threading safety of the plugin</param>
        public RegisteredPlugin(string id, string name, string description, string dll, string packageType, byte[] icon, string version, bool threadSafe)
        {
            PluginName = name;
            ID = id;
            Dll = dll;
            ThreadSafe = threadSafe;
            Description = description;
            DeploymentType = packageType;
            Icon = icon;
            PluginVersion = version;
            SupportedInterfaces = new List<string>();
        }
    }
}
