/*
 * Builds fixed row lists for a connections tree: one with a "Distribution Systems" root over three
 * entries, one holding only a "Connections" root; each call returns a new list.
 */
using Welrotec.PatchPublisher.Controls.Core.ViewModels;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.ViewModels
{
    public class ServiceConnectionsTreeView
    {
        public List<ASTreeListView> GetDistributionSystemsList()
        {
            // The root carries -1 as its second value, and the three entries after it carry 0,
            // which is the root's first value.
            List<ASTreeListView> distributionSystemsList = new List<ASTreeListView>()
            {
                new ASTreeListView(0, -1, "Distribution Systems", null, true),
                new ASTreeListView(1, 0, "Intune", null, true),
                new ASTreeListView(2, 0, "Ws1", null, true),
                new ASTreeListView(3, 0, "Wsus", null, true),
            };
            return distributionSystemsList;
        }

        public List<ASTreeListView> GetServiceConnectionRoot()
        {
            List<ASTreeListView> distributionSystemsList = new List<ASTreeListView>()
            {
                new ASTreeListView(0, -1, "Connections", null, true),
            };
            return distributionSystemsList;
        }
    }
}
