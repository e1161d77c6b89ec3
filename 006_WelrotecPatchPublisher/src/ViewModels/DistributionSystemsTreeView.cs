/*
 * Builds the fixed entries of two tree lists: a Distribution Systems entry followed by Intune, Ws1
 * and Wsus entries, and a single Connections entry.
 */
using Welrotec.PatchPublisher.Controls.Core.ViewModels;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.ViewModels
{
    public class DistributionSystemsTreeView
    {
        public List<ASTreeListView> GetDistributionSystemsList()
        {
            // Each later entry's second argument is 0, the first argument of the first entry,
            // which itself passes -1; a new list is built on every call.
            List<ASTreeListView> asTreeLists = new List<ASTreeListView>
            {
                new ASTreeListView(0,-1,"Distribution Systems", null, true),
                new ASTreeListView(1,0,"Intune", null, true),
                new ASTreeListView(2,0,"Ws1", null, true),
                new ASTreeListView(3,0,"Wsus", null, true)
            };

            return asTreeLists;
        }

        public List<ASTreeListView> GetDistributionRoot()
        {
            List<ASTreeListView> asTreeLists = new List<ASTreeListView>
            {
                new ASTreeListView(0,-1, "Connections", null, true)
            };

            return asTreeLists;
        }
    }
}
