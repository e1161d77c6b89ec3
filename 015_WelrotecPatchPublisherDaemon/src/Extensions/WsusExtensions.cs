/*
 * Lets WSUS administration collections be used with LINQ by wrapping each one in a typed
 * IEnumerable. It uses that wrapping to decide whether an update is currently approved for install
 * to a computer target group. The wrapper holds a reference to the collection, so each enumeration
 * walks that same collection again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UpdateServices.Administration;

namespace Welrotec.PatchPublisher.Daemon.Extensions
{
    public static class WsusExtensions
    {
        public static IEnumerable<IComputerTargetGroup> AsEnum(this ComputerTargetGroupCollection collection)
        {
            return new WsusEnumerable<IComputerTargetGroup>(collection);
        }

        public static IEnumerable<IComputerTarget> AsEnum(this ComputerTargetCollection collection)
        {
            return new WsusEnumerable<IComputerTarget>(collection);
        }

        public static IEnumerable<IUpdate> AsEnum(this UpdateCollection collection)
        {
            return new WsusEnumerable<IUpdate>(collection);
        }

        public static IEnumerable<IUpdateInstallationInfo> AsEnum(this UpdateInstallationInfoCollection collection)
        {
            return new WsusEnumerable<IUpdateInstallationInfo>(collection);
        }

        public static IEnumerable<IUpdateSummary> AsEnum(this UpdateSummaryCollection collection)
        {
            return new WsusEnumerable<IUpdateSummary>(collection);
        }

        public static IEnumerable<IUpdateApproval> AsEnum(this UpdateApprovalCollection collection)
        {
            return new WsusEnumerable<IUpdateApproval>(collection);
        }

        public static bool IsApprovedFor(this IUpdate update, IComputerTargetGroup group)
        {
            var approvals = update.GetUpdateApprovals(group).AsEnum();
            // Only the newest approval by CreationDate counts. For example, an Install approval
            // followed by a later NotApproved one gives false, and a group with no approvals also
            // gives false.
            var last = approvals.OrderBy(a => a.CreationDate).LastOrDefault();
            return last != null && last.Action == UpdateApprovalAction.Install;
        }

        private class WsusEnumerable<T> : IEnumerable<T>
        {
            private readonly WsusCollection collection;

            public WsusEnumerable(WsusCollection collection)
            {
                this.collection = collection;
            }

            public IEnumerator<T> GetEnumerator()
            {
                // The foreach over type T casts each item, so an item that is not a T throws
                // InvalidCastException during enumeration.
                foreach (T item in collection) yield return item;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return collection.GetEnumerator();
            }
        }
    }
}
