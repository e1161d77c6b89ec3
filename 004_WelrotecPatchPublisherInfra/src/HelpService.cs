/*
 * Opens a topic in a help file whose path is read from a machine-wide registry value named by
 * KeyName.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace Welrotec.PatchPublisher.Infra
{
    public class HelpService
    {
        public static void ShowHelp(string KeyName, string topic)
        {
            var helpFilePath = string.Empty;
            var registryLocation = @"Software\Welrotec\PatchPublisher\7.33";
            using (var openSubKey = Registry.LocalMachine.OpenSubKey(registryLocation))
            {
                if (openSubKey != null)
                {
                    helpFilePath = (string)openSubKey.GetValue(KeyName);
                }
            }
            // If the key or value is missing, the path stays empty and is still passed to
            // Help.ShowHelp.
            Help.ShowHelp(null, helpFilePath, HelpNavigator.Topic, topic);
        }
    }
}
