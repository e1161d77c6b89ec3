/*
 * Chooses which kind of patch information to request and for which patch view. The request type
 * values run from 0 to 3.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    /// <summary>
    /// PackageInfo is 0, so an unset request type means package info.
    /// </summary>
    public enum PatchInfoRequestType
    {
        PackageInfo = 0,
        InstallParamInfo = 1, 
        FileDefPath = 2, 
        SpsScript = 3
    }
    public interface IPatchInfoRequestContext
    {
        PatchInfoRequestType PatchInfoRequestType { get; }
        PatchViewType PatchViewType { get; }
    }
}
