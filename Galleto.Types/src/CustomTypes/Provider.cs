/*
 * Describes one selectable provider: its name, URL, description, help link and, if any, the
 * matching EnumDavProvider value.
 */
using Galleto.Types.Enums;

namespace Galleto.Types.CustomTypes
{
   public class Provider
    {
        public string ProviderName { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        public string HelpLink { get; set; }

        public EnumDavProvider? DavProvider { get; set; }
    }
}
