/*
 * Supplies the collection of page groups to show for a page.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.View.Models.Models
{
    public  interface IPageGroupProvider
    {
         ICollection<PageGroup> GetPageGroups();
    }
}
