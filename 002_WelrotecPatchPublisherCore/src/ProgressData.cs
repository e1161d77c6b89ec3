/*
 * One progress report. DisplayMessage is Message followed by Environment.NewLine, ready to append
 * to a log view.
 */
using System;

namespace Welrotec.PatchPublisher.Core
{
    public class ProgressData
    {
        public string Message { get; set; }

        public int CompletedPercentage { get; set; }

        public bool IsError { get; set; }

        public string DisplayMessage => this.Message + Environment.NewLine;
    }
}
