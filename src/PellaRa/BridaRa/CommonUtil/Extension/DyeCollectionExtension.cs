using System.Linq;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.CommonUtil.Extension
{
    public static class DyeCollectionExtension
    {
        /// <summary>
        /// The 1-based channel of the named dye, or -1 when the collection has no such dye.
        /// </summary>
        public static int GetChannelByDye(this DyeCollection dyes, string dyeName)
        {
            var dye = dyes.FirstOrDefault(d => d.Name == dyeName);
            return dye == null ? -1 : dye.Channel;
        }
    }
}
