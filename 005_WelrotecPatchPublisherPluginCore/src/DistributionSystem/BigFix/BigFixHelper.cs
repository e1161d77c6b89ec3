/*
 * Replaces each character other than ASCII letters, digits, underscore and dot with an underscore,
 * e.g. "My App!" becomes "My_App_".
 */
using System;
using System.Text.RegularExpressions;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix
{
    public class BigFixHelper
    {        

        public static String GetCleanName(String Name)
        {
            return Regex.Replace(Name, @"[^a-zA-Z0-9_.]", "_");
        }
    }
}
