/*
 * Models a file in two stages of signing, each carrying Id and TaskId. The pending stage has an
 * intermediate path, a list of archive contents and a final directory; the signed stage has a
 * single path.
 */
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Model.Signing;

namespace Welrotec.PatchPublisher.Core.Infra.Signing
{
    /// <summary>
    /// BuildCab in IFileSigner returns this type.
    /// </summary>
    public interface IPendingSignedFile
    {
        string Id { get; }
        string TaskId { get; }

        string IntermediatePath { get; }
        List<ArchiveContentInfo> Content { get; }
        string FinalDir { get; }
    }

    public interface ISignedFile
    {
        string Path { get; }
        string Id { get; }
        string TaskId { get; }
        
    }
}
