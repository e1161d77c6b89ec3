/*
 * Supplies the local machine clock as the current time.
 */
using System;

namespace Welrotec.PatchPublisher.Infra
{
    public class MachineDateTime : IDateTime
    {
        public DateTime Now => DateTime.Now;
    }
}
