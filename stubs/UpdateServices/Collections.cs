// Stand-in for Microsoft.UpdateServices.Administration: the result collections and the
// not-found exception. See AdminProxy.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.UpdateServices.Administration
{
    /// <summary>A snapshot list of results; enumerates as object, like the real collections.</summary>
    public abstract class WsusCollection : IEnumerable
    {
        /// <summary>
        /// The list is copied when the collection is built, and it is exposed only through Count
        /// and enumeration. Unlike the real collections, there is no indexer and no Add.
        /// </summary>
        private readonly ArrayList items;

        internal WsusCollection(IEnumerable items) => this.items = new ArrayList(items.Cast<object>().ToList());

        public int Count => items.Count;

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ComputerTargetGroupCollection : WsusCollection
    {
        internal ComputerTargetGroupCollection(IEnumerable<IComputerTargetGroup> items) : base(items) { }
    }

    public class ComputerTargetCollection : WsusCollection
    {
        internal ComputerTargetCollection(IEnumerable<IComputerTarget> items) : base(items) { }
    }

    public class UpdateCollection : WsusCollection
    {
        internal UpdateCollection(IEnumerable<IUpdate> items) : base(items) { }
    }

    public class UpdateInstallationInfoCollection : WsusCollection
    {
        internal UpdateInstallationInfoCollection(IEnumerable<IUpdateInstallationInfo> items) : base(items) { }
    }

    public class UpdateSummaryCollection : WsusCollection
    {
        internal UpdateSummaryCollection(IEnumerable<IUpdateSummary> items) : base(items) { }
    }

    public class UpdateApprovalCollection : WsusCollection
    {
        internal UpdateApprovalCollection(IEnumerable<IUpdateApproval> items) : base(items) { }
    }

    /// <summary>An update, group or computer that the server does not have.</summary>
    public class WsusObjectNotFoundException : Exception
    {
        public WsusObjectNotFoundException() { }
        public WsusObjectNotFoundException(string message) : base(message) { }
    }
}
