using System;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Controller.Actions.Svm
{
    /// <summary>
    /// Interface Svm Action.
    /// </summary>
    public partial interface ISvmAction
    {
    }
}
