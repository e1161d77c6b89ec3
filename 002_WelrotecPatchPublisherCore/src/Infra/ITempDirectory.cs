/*
 * A temporary directory whose lifetime is tied to IDisposable, so it can be scoped with a using
 * block.
 */
using System;

namespace Welrotec.PatchPublisher.Core.Infra
{
    public interface ITempDirectory : IDisposable
    {
        string DirectoryPath { get; }
    }
}
