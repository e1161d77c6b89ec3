using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using Welrotec.PatchPublisher.Plugin.Core;

namespace Welrotec.PatchPublisher.Controller
{
    /// <summary>
    /// Finds the distribution-system plug-ins: the BasePlugin exports (MEF) of the assemblies in
    /// the program's folder. Each host composes its own plug-in instances.
    /// </summary>
    public class PluginHost
    {
        private static readonly Lazy<ComposablePartCatalog> Catalog = new Lazy<ComposablePartCatalog>(CreateCatalog);

        private readonly CompositionContainer container = new CompositionContainer(Catalog.Value);

        /// <summary>
        /// The plug-in whose PluginId matches, ignoring case; null when none does.
        /// </summary>
        public IPlugin GetInstanceById(string pluginId)
        {
            return container.GetExportedValues<BasePlugin>()
                .FirstOrDefault(plugin => string.Equals(plugin.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Only assemblies that reference the plug-in core can hold plug-ins, so the others are not
        /// loaded for composition.
        /// </summary>
        private static ComposablePartCatalog CreateCatalog()
        {
            var coreName = typeof(BasePlugin).Assembly.GetName().Name;
            var catalog = new AggregateCatalog();
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                try
                {
                    var name = AssemblyName.GetAssemblyName(file);
                    var assembly = Assembly.Load(name);
                    if (assembly.GetReferencedAssemblies().Any(reference => reference.Name == coreName))
                    {
                        catalog.Catalogs.Add(new AssemblyCatalog(assembly));
                    }
                }
                catch (BadImageFormatException)
                {
                    // Not a .NET assembly.
                }
            }

            return catalog;
        }
    }
}
