/*
 * Supplies page groups for study pages, with the same shape as IPageGroupProvider.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.View.Models.Models
{
    public interface IStudyPageGroupProvider
    {
        ICollection<PageGroup> GetPageGroups();
    }
}
