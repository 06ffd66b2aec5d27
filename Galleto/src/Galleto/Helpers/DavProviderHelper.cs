/*
 * Builds and caches the list of preset DAV server entries, each pairing an EnumDavProvider value
 * with a display name, a sample Url and, for some, a translated Description or a HelpLink. The
 * list is built on the first read of ListProviders and the same instance is returned on every
 * later read. Description texts come from LanguageHelper when the list is built, so they stay in
 * the language active at that moment.
 */
using System.Collections.Generic;
using Galleto.Types.CustomTypes;
using Galleto.Types.Enums;

namespace Galleto.Helpers
{
    /// <summary>
    /// DavProvider helper class for DavProvider constant strings
    /// </summary>
    public static class DavProviderHelper
    {
        /// <summary>
        /// Cache for ListProviders; null until the first read, and never reset by this class
        /// afterwards.
        /// </summary>
        private static List<Provider> listProviders;

        /// <summary>
        /// Gets the list. 
        /// </summary>
        /// <value>The list.</value>
        public static List<Provider> ListProviders
        {
            get
            {
                // Only the first read builds the list; later reads skip straight to the return and
                // hand back the cached instance.
                if (listProviders == null)
                {
                    listProviders = new List<Provider>();
                    // The four texts are looked up once per build and stored as plain strings, so
                    // a later language change does not update entries already in the cache.
                    var desc = LanguageHelper.GetText("StandartDavServerDescription");
                    var descEgroupware = LanguageHelper.GetText("EgroupwareDavServerDescription");
                    var descMyRoundcube = LanguageHelper.GetText("MyRoundcubeDavServerDescription");
                    var descSarenet = LanguageHelper.GetText("SarenetDavServerDescription");

                    // Added first, so index 0 is always the Unknown entry with an empty name and
                    // no Url or Description. The list holds 38 entries in total.
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Unknown, ProviderName = "" });
                    // Several DavProvider values get two entries, one named "- Caldav" and one "-
                    // Carddav", with different Urls; a lookup by DavProvider alone matches both,
                    // so telling them apart takes ProviderName or Url.
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Surmail, ProviderName = "Surmail - Caldav", Description =  desc, Url = "https://server.example.com/cloud/remote.php/caldav/calendars/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Surmail, ProviderName = "Surmail - Carddav", Description =  desc, Url = "https://server.example.com/cloud/remote.php/carddav/addressbooks/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Baikal, ProviderName = "Baikal - Caldav", Description =  desc, Url = "https://server.domain.com/cal.php/calendars/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Baikal, ProviderName = "Baikal - Carddav", Description =  desc, Url ="https://server.domain.com/card.php/addressbooks/" });
                    // Entries without a Description argument leave that property unset, while the
                    // entries that pass desc all share the same translated text.
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.BlueTie, ProviderName = "BlueTie", Url = "https://dav.bluetie.com/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Egroupware, ProviderName = "Egroupware", Description =  desc, Url = "https://server.example.com/egroupware/groupdav.php/" });
                    // This entry and the ones on the MyRoundcube and Sarenet lines are the only
                    // ones using their own description text instead of desc.
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Egroupwarede, ProviderName = "Egroupware.de", Description =  descEgroupware, Url = "https://xxx.egroupware.de/egw/groupdav.php/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Evo, ProviderName = "EVO - Caldav", Description =  desc, Url = "https://server.example.com:8443/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Evo, ProviderName = "EVO - Carddav", Description =  desc, Url = "https://server.example.com:8843/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Flowfact, ProviderName = "Flowfact - Caldav", Url = "https://dav.flowfact.com/cal.php/calendars/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Flowfact, ProviderName = "Flowfact - Carddav", Url = "https://dav.flowfact.com/card.php/addressbooks/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Fruux, ProviderName = "Fruux", Url = "https://dav.fruux.com/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Gmx, ProviderName = "GMX", Url = "https://caldav.gmx.net/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Horde, ProviderName = "Horde", Description =  desc, Url = "https://server.example.com/rpc/"});
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.ICalDarwin, ProviderName = "ICal-Darwin - Caldav", Description =  desc, Url = "https://server.example.com:8008/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.ICalDarwin, ProviderName = "ICal-Darwin - Carddav", Description =  desc, Url = "https://server.example.com:8800/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Kolab, ProviderName = "Kolab", Description =  desc, Url = "https://server.example.com/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Memotoo, ProviderName = "Memotoo - Caldav", Url = "https://www.memotoo.com/calDAV/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Memotoo, ProviderName = "Memotoo - Carddav", Url = "https://www.memotoo.com/cardDAV/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.MyKolab, ProviderName = "MyKolab - Caldav", Url = "https://caldav.mykolab.com/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.MyKolab, ProviderName = "MyKolab - Carddav", Url = "https://carddav.mykolab.com/" });
                    // This entry and the Posteo entry are the only two that set HelpLink.
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.MyRoundcube, ProviderName = "MyRoundcube", Description =  descMyRoundcube, Url = "https://dav.myroundcube.com/principals/demo@myroundcube.com/", HelpLink = "https://myroundcube.com/galleto/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.OpenXchange, ProviderName = "OpenXchange - Caldav", Description =  desc, Url = "https://server.example.com/caldav/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.OpenXchange, ProviderName = "OpenXchange - Carddav", Description =  desc, Url = "https://server.example.com/carddav/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Osx, ProviderName = "OS X", Description =  desc, Url = "https://server.example.com:8443/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Owncloud9, ProviderName = "Owncloud 9", Description =  desc, Url = "https://demo.owncloud.org/remote.php/dav/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Owncloud, ProviderName = "Owncloud - Caldav", Description =  desc, Url = "https://server.example.com/remote.php/caldav/calendars/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Owncloud, ProviderName = "Owncloud - Carddav", Description =  desc, Url =  "https://server.example.com/remote.php/carddav/addressbooks/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Posteo, ProviderName = "Posteo", Url = "https://posteo.de:8443/", HelpLink= "https://posteo.de/en/help/can-i-synchronise-my-contacts-and-calendar-with-outlook" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Qaleido, ProviderName = "Qaleido", Url = "https://caldavtqs.qaleido.com/caldav/" });
                    // The only entry besides Unknown with no Url, so code reading Url from a
                    // chosen entry has to handle it being unset here.
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Sarenet, ProviderName = "Sarenet", Description = descSarenet });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.SmarterMail, ProviderName = "Smarter Mail", Description =  desc, Url = "https://server.example.com/WebDAV/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Sogo, ProviderName = "SOGo", Description =  desc, Url = "https://server.example.com/SOGo/dav/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Yahoo, ProviderName = "Yahoo - Caldav", Url = "https://caldav.calendar.yahoo.com/dav/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Yahoo, ProviderName = "Yahoo - Carddav", Url = "https://carddav.address.yahoo.com/dav/" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Yandex, ProviderName = "Yandex", Url = "https://caldav.yandex.ru" });
                    listProviders.Add(new Provider { DavProvider = EnumDavProvider.Zimbra, ProviderName = "Zimbra", Description =  desc, Url = "https://server.example.com/dav/" });
                }

                // Callers get the shared list itself, so adding, removing or editing entries
                // through it changes what every later reader of ListProviders sees.
                return listProviders;
            }
        }
    }
}
