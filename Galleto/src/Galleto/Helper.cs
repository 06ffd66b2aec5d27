namespace Galleto
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;

    internal partial class Helper
    {
        /// <summary>
        /// Convert a string type data to DateTime object.
        /// </summary>
        /// <param name="date">
        /// A <see cref="System.String"/>, input date.
        /// </param>
        /// <returns>
        /// A <see cref="System.DateTime"/>, converted date.
        /// </returns>
        public static DateTime CDateTime(string date)
        {
            return Convert.ToDateTime(date);
        }

        /// <summary>
        /// Get the last modified DateTime of specific item in string format.
        /// </summary>
        /// <param name="content">
        /// A <see cref="string"/>, string value of the item.
        /// </param>
        /// <returns>
        /// A <see cref="DateTime"/>, last modified date and time of item.
        /// </returns>
        public static DateTime GetStringItemLastModified(string content)
        {
            DateTime lastModified = DateTime.Now;
            List<string> modKey = new List<string>() { "LAST-MODIFIED:", "LASTMOD:", "LAST-MODIFIED;VALUE=DATE-TIME:", "REV:", "DTSTAMP;VALUE=DATE-TIME:" };
            try
            {
                string datetime = Galleto.Helpers.ItemContentHelper.GetPropertyValueOfItem(content, modKey, true);
                datetime = datetime.Replace("+00:00", "Z");
                datetime = datetime.Replace(":", string.Empty);
                datetime = datetime.Replace("-", string.Empty);
                lastModified = DateTime.ParseExact(datetime, "yyyyMMddTHHmmssZ", null);
            }
            catch
            {
                // Ignored as item might not have the specific key.
            }

            return lastModified;
        }

        /// <summary>
        /// Retrive a list of properties from items in specific folder.
        /// </summary>
        /// <param name="xml">
        /// A <see cref="string"/>, xml string retrieved from server (PROPFIND during SYNC).
        /// </param>
        /// <param name="folderType">
        /// A <see cref="int"/>, the folder type. See DavFolder class.
        /// </param>
        /// <returns>
        /// A <see cref="Dictionary{string, string}"/>, the item names mapped to their calendar-data or address-data content.
        /// </returns>
        public static Dictionary<string, string> RemoteItemPropertyListFromXml(string xml, int folderType)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                var doc = new XmlDocument();

                xml = RemoveXMLNS(xml);
                doc.LoadXml(xml);
                string xmlTag = "address-data";
                if (folderType != 3)
                {
                    xmlTag = "calendar-data";
                }

                XmlNodeList responseNodeList = doc.SelectNodes("/multistatus/response");
                for (int i = 0; i < responseNodeList.Count; i++)
                {
                    // an entry without item data, such as the collection itself, is no item
                    XmlNode itemData = responseNodeList[i].SelectSingleNode("propstat//prop//" + xmlTag);
                    if (itemData == null)
                    {
                        continue;
                    }

                    result.Add(Uri.EscapeDataString(responseNodeList[i].SelectSingleNode("href").InnerText.Substring(responseNodeList[i].SelectSingleNode("href").InnerText.LastIndexOf("/") + 1, responseNodeList[i].SelectSingleNode("href").InnerText.Length - responseNodeList[i].SelectSingleNode("href").InnerText.LastIndexOf("/") - 1)), itemData.InnerText);
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Check the availability of remote folder to ensure it exists and authentication is valid.
        /// </summary>
        /// <param name="username">
        /// A <see cref="string"/>, username of the remote side.
        /// </param>
        /// <param name="password">
        /// A <see cref="string"/>, password of the remote side.
        /// </param>
        /// <param name="endPointAddress">
        /// A <see cref="string"/>, target folder path.
        /// </param>
        /// <returns>
        /// A <see cref="bool"/>, the response of the file/folder accessbility on remote side.
        /// </returns>
        public static bool CheckRemoteFolderConnectivity(string username, string password, string endPointAddress)
        {
            try
            {
                Galleto.Interfaces.IWebdavConnectionProvider connProv = new Galleto.Providers.WebdavConnectionProvider();
                var webdavResource = connProv.GetWebdavResource(endPointAddress, username, password, GlobalVariable.UserAgent, Galleto.Helpers.SettingsHelper.Settings.ProxyAddress, Galleto.Helpers.SettingsHelper.Settings.ProxyPort, Galleto.Helpers.SettingsHelper.Settings.ProxyUsername, Galleto.Helpers.SettingsHelper.Settings.ProxyPassword);

                webdavResource.Exists(endPointAddress);

                if (webdavResource.HttpWebResponse.StatusCode == (HttpStatusCode)207)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Percentage of a number.
        /// </summary>
        /// <param name="value">
        /// A <see cref="int"/>, main pumber.
        /// </param>
        /// <param name="percent">
        /// A <see cref="int"/>, number for percentage.
        /// </param>
        /// <returns>
        /// A <see cref="int"/>, the result integer.
        /// </returns>
        public static int PercentageToInt(int value, int percent)
        {
            return (value * percent) / 100;
        }

        /// <summary>
        /// Input box to get prompt value.
        /// </summary>
        /// <param name="title">
        /// A <see cref="string"/>, input box title.
        /// </param>
        /// <param name="promptText">
        /// A <see cref="string"/>, prompt text.
        /// </param>
        /// <param name="value">
        /// A <see cref="string"/>, pass prompt value.
        /// </param>
        /// <returns>
        /// A <see cref="DialogResult"/>, dialog result.
        /// </returns>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();

            value = textBox.Text;
            return dialogResult;
        }

        /// <summary>
        /// Remove all unnecessary XMLNS attributes.
        /// </summary>
        /// <param name="xml">
        /// A <see cref="string"/>, the xml string.
        /// </param>
        /// <returns>
        /// A <see cref="string"/>, feedback of xml string.
        /// </returns>
        private static string RemoveXMLNS(string xml)
        {
            var doc = XDocument.Parse(xml, LoadOptions.PreserveWhitespace);
            doc.Descendants().Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            var updatedXmlString = doc.ToString();
            updatedXmlString = System.Text.RegularExpressions.Regex.Replace(updatedXmlString, @"(xmlns:?[^=]*=[""][^""]*[""])", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);

            return updatedXmlString;
        }

        /// <summary>
        /// Retrieve remote folder list from given username, password and endpoint address.
        /// </summary>
        /// <param name="username">
        /// A <see cref="string"/>, username for authentication.
        /// </param>
        /// <param name="password">
        /// A <see cref="string"/>, password for authentication.
        /// </param>
        /// <param name="endPointAddress">
        /// A <see cref="string"/>, remote folder's URI.
        /// </param>
        /// <param name="folderType">
        /// A <see cref="int"/>, folder type.
        /// </param>
        /// <returns>
        /// A <see cref="List{DavFolder}"/>, the remote folders found on the server.
        /// </returns>
        public static List<DavFolder> RemoteFolders(string username, string password, string endPointAddress, int folderType)
        {
            Galleto.Interfaces.IHttpConnectionProvider httpConnProv = new Galleto.Providers.HttpConnectionProvider();

            char c = endPointAddress[endPointAddress.Length - 1];
            if (c.ToString() == "/")
            {
                endPointAddress = endPointAddress.Remove(endPointAddress.Length - 1);
            }

            List<DavFolder> result = new List<DavFolder>();

            string strDepth0 = "<?xml version='1.0' encoding='utf-8' ?><D:propfind xmlns:D='DAV:'><D:prop><D:principal-collection-set/></D:prop></D:propfind>";
            string strDepth0_2 = "<?xml version='1.0' encoding='utf-8' ?><D:propfind xmlns:D='DAV:'><D:prop><D:current-user-principal/></D:prop></D:propfind>";
            string strPropFindCurrentUserPrincipalFolder = "<?xml version='1.0' encoding='utf-8' ?><n1:propfind xmlns:n1='DAV:' xmlns:n2='urn:ietf:params:xml:ns:caldav' xmlns:n3='http://calendarserver.org/ns/' ><n1:prop><n2:calendar-home-set/><n2:calendar-user-address-set/><n1:displayname/><n1:email-address-set/></n1:prop></n1:propfind>";
            string strPropFindFolders = "<?xml version='1.0' encoding='utf-8' ?><n1:propfind xmlns:n1='DAV:' xmlns:c='urn:ietf:params:xml:ns:caldav' xmlns:n2='http://calendarserver.org/ns/'><n1:prop><n1:displayname/><n1:resourcetype/><c:supported-calendar-component-set /><n1:current-user-privilege-set /></n1:prop></n1:propfind>";
            string mime = "calendar";
            string davType = "calendar-home-set";
            if (folderType == 3)
            {
                strPropFindCurrentUserPrincipalFolder = "<?xml version='1.0' encoding='utf-8' ?><n1:propfind xmlns:n1='DAV:' xmlns:n2='urn:ietf:params:xml:ns:carddav' xmlns:n3='http://calendarserver.org/ns/' ><n1:prop><n2:addressbook-home-set/></n1:prop></n1:propfind>";
                strPropFindFolders = "<?xml version='1.0' encoding='utf-8' ?><n1:propfind xmlns:n1='DAV:' xmlns:n2='http://calendarserver.org/ns/'><n1:prop><n1:displayname/><n1:resourcetype/><n1:current-user-privilege-set /></n1:prop></n1:propfind>";
                davType = "addressbook-home-set";
                mime = "addressbook";
            }

            List<string> listDepth0 = new List<string>() { "Depth:0" };
            string hrefCurrentUserPrincipal0 = httpConnProv.GetHttpResponse(endPointAddress + "/", username, password, Galleto.Helpers.SettingsHelper.Settings.ProxyAddress, Galleto.Helpers.SettingsHelper.Settings.ProxyPort, Galleto.Helpers.SettingsHelper.Settings.ProxyUsername, Galleto.Helpers.SettingsHelper.Settings.ProxyPassword, GlobalVariable.UserAgent, "PROPFIND", "text/xml", strDepth0, listDepth0);
            XmlDocument docDepth0 = new XmlDocument();
            hrefCurrentUserPrincipal0 = RemoveXMLNS(hrefCurrentUserPrincipal0);
            docDepth0.LoadXml(hrefCurrentUserPrincipal0);
            string hrefEndPoint = null;
            if (docDepth0.SelectSingleNode("/multistatus/response/propstat/prop/principal-collection-set/href") != null)
            {
                hrefEndPoint = docDepth0.SelectSingleNode("/multistatus/response/propstat/prop/principal-collection-set/href").InnerText;
            }
            else
            {
                hrefEndPoint = new Uri(endPointAddress).PathAndQuery;
            }
            Uri uri = new Uri(endPointAddress);
            endPointAddress = uri.GetLeftPart(UriPartial.Authority);
            if (hrefEndPoint[0].ToString() != "/")
            {
                hrefEndPoint = "/" + hrefEndPoint;
            }

            string hrefCurrentUserPrincipal = httpConnProv.GetHttpResponse(endPointAddress + hrefEndPoint, username, password, Galleto.Helpers.SettingsHelper.Settings.ProxyAddress, Galleto.Helpers.SettingsHelper.Settings.ProxyPort, Galleto.Helpers.SettingsHelper.Settings.ProxyUsername, Galleto.Helpers.SettingsHelper.Settings.ProxyPassword, GlobalVariable.UserAgent, "PROPFIND", "text/xml", strDepth0_2, listDepth0);
            XmlDocument doc = new XmlDocument();
            hrefCurrentUserPrincipal = RemoveXMLNS(hrefCurrentUserPrincipal);
            doc.LoadXml(hrefCurrentUserPrincipal);
            string hrefCurrentUserPrincipalDir = doc.SelectSingleNode("/multistatus/response/propstat/prop/current-user-principal/href").InnerText;

            string hrefCalendarFolder = httpConnProv.GetHttpResponse(endPointAddress + hrefCurrentUserPrincipalDir, username, password, Galleto.Helpers.SettingsHelper.Settings.ProxyAddress, Galleto.Helpers.SettingsHelper.Settings.ProxyPort, Galleto.Helpers.SettingsHelper.Settings.ProxyUsername, Galleto.Helpers.SettingsHelper.Settings.ProxyPassword, GlobalVariable.UserAgent, "PROPFIND", "text/xml", strPropFindCurrentUserPrincipalFolder, listDepth0);
            XmlDocument doc1 = new XmlDocument();
            hrefCalendarFolder = RemoveXMLNS(hrefCalendarFolder);
            doc1.LoadXml(hrefCalendarFolder);
            string property = davType;
            string hrefListFolder = doc1.SelectSingleNode("/multistatus/response/propstat/prop/" + property + "/href").InnerText;

            List<string> listDepth1 = new List<string>() { "Depth:1" };
            string rootHref = httpConnProv.GetHttpResponse(endPointAddress + hrefListFolder, username, password, Galleto.Helpers.SettingsHelper.Settings.ProxyAddress, Galleto.Helpers.SettingsHelper.Settings.ProxyPort, Galleto.Helpers.SettingsHelper.Settings.ProxyUsername, Galleto.Helpers.SettingsHelper.Settings.ProxyPassword, GlobalVariable.UserAgent, "PROPFIND", "text/xml", strPropFindFolders, listDepth1);
            XmlDocument root = new XmlDocument();
            rootHref = RemoveXMLNS(rootHref);
            root.LoadXml(rootHref);
            XmlNodeList responseNodes = root.SelectNodes("/multistatus/response");
            foreach (XmlNode rootNode in responseNodes)
            {
                try
                {
                    if (rootNode["propstat"]["prop"]["resourcetype"][mime] != null)
                    {
                        DavFolder davFolder = new DavFolder();

                        davFolder.FolderName = rootNode["propstat"]["prop"]["displayname"].InnerText.ToString();

                        Uri uriResult;
                        bool isHttp = Uri.TryCreate(rootNode["href"].InnerText.ToString(), UriKind.Absolute, out uriResult) && uriResult.Scheme == Uri.UriSchemeHttp;
                        bool isHttps = Uri.TryCreate(rootNode["href"].InnerText.ToString(), UriKind.Absolute, out uriResult) && uriResult.Scheme == Uri.UriSchemeHttps;

                        int multipleSupportType = 0;
                        davFolder.FolderURL = isHttp || isHttps ? rootNode["href"].InnerText.ToString() : endPointAddress + rootNode["href"].InnerText.ToString();
                        if (folderType != 3)
                        {
                            try
                            {
                                var nodeCompSets = rootNode["propstat"]["prop"]["supported-calendar-component-set"];
                                if (nodeCompSets.SelectNodes("comp").Count > 1)
                                {
                                    foreach (XmlNode nodeCompSet in nodeCompSets.SelectNodes("comp"))
                                    {
                                        if (nodeCompSet.Attributes["name"].InnerText.ToLower() == "vtodo")
                                        {
                                            davFolder.FolderType = 2;
                                        }

                                        if (nodeCompSet.Attributes["name"].InnerText.ToLower() == "vevent")
                                        {
                                            multipleSupportType = 1;
                                        }
                                    }
                                }
                                else
                                {
                                    davFolder.FolderType = rootNode["propstat"]["prop"]["supported-calendar-component-set"]["comp"].Attributes["name"].InnerText.ToString().ToLower() == "vtodo" ? 2 : 1;
                                }
                            }
                            catch
                            {
                                // If the server doesn't support supported-calendar-component-set, we will manually
                                // assumes it support VEVENT type.
                                davFolder.FolderType = 1;
                            }
                        }
                        else
                        {
                            davFolder.FolderType = 3;
                        }

                        var writeNodes = rootNode.SelectNodes("propstat/prop/current-user-privilege-set/privilege/write");
                        var allNodes = rootNode.SelectNodes("propstat/prop/current-user-privilege-set/privilege/all");
                        var writeContentNodes = rootNode.SelectNodes("propstat/prop/current-user-privilege-set/privilege/write-content");
                        var readNodes = rootNode.SelectNodes("propstat/prop/current-user-privilege-set/privilege/read");
                        davFolder.ReadOnly = false;
                        if (writeNodes.Count < 1 && allNodes.Count < 1 && writeContentNodes.Count < 1 && readNodes.Count > 0)
                        {
                            davFolder.ReadOnly = true;
                        }

                        if (davFolder.FolderType != 0)
                        {
                            result.Add(davFolder);
                        }

                        if (multipleSupportType != 0)
                        {
                            DavFolder davFolderSecondary = new DavFolder();
                            davFolderSecondary.FolderName = davFolder.FolderName;
                            davFolderSecondary.FolderURL = davFolder.FolderURL;
                            davFolderSecondary.ReadOnly = davFolder.ReadOnly;
                            davFolderSecondary.FolderType = multipleSupportType;
                            result.Add(davFolderSecondary);
                        }
                    }
                }
                catch
                {
                }
            }

            return result;
        }

        /// <summary>
        /// List all providers.
        /// </summary>
        /// <returns>
        /// A <see cref="List{Provider}"/>, collection of provider.
        /// </returns>
        public static List<Provider> Providers()
        {
            List<Provider> providers = new List<Provider>();
            XmlDocument doc = new XmlDocument();
            doc.Load(GlobalVariable.ProvidersFile);
            XmlNodeList docList = doc.SelectNodes("/Providers/Provider");
            for (int n = 0; n < docList.Count; n++)
            {
                Provider provider = new Provider();
                provider.ProviderName = docList[n].SelectSingleNode("ProviderName").InnerText;
                provider.CalendarBaseURL = docList[n].SelectSingleNode("CalendarBaseUrl").InnerText;
                provider.AddressBookBaseURL = docList[n].SelectSingleNode("AddressBookBaseUrl").InnerText;
                provider.HelpLink = docList[n].SelectSingleNode("HelpLink").InnerText;
                provider.Description = Galleto.Helpers.LanguageHelper.GetText(docList[n].SelectSingleNode("DescriptionKeyword").InnerText);
                providers.Add(provider);
            }

            return providers;
        }

        /// <summary>
        /// List of disallow data that mapped from configuration.xml
        /// </summary>
        /// <returns>
        /// A <see cref="List{DisallowProperty}"/>, collection of disallow data.
        /// </returns>
        public static List<DisallowProperty> DisallowProperties()
        {
            List<DisallowProperty> disallowedProperties = new List<DisallowProperty>();
            try
            {
                if (File.Exists(GlobalVariable.ConfigurationFile))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(GlobalVariable.ConfigurationFile);
                    XmlNodeList docList = doc.SelectNodes("/Configuration/DisallowProperty/Property");
                    for (int n = 0; n < docList.Count; n++)
                    {
                        DisallowProperty disallowProperty = new DisallowProperty();
                        disallowProperty.OutlookFolderName = docList[n].SelectSingleNode("OutlookFolderName").InnerText;
                        disallowProperty.PropertyName = docList[n].SelectSingleNode("PropertyName").InnerText;
                        disallowProperty.SyncType = docList[n].SelectSingleNode("SyncType").InnerText;
                        disallowProperty.FolderType = docList[n].SelectSingleNode("FolderType").InnerText;
                        disallowedProperties.Add(disallowProperty);
                    }
                }
            }
            catch
            {
                // Ignored for safety.
            }

            return disallowedProperties;
        }

        /// <summary>
        /// Get all local folders.
        /// </summary>
        /// <param name="folderType">
        /// A <see cref="int"/>, folder type.
        /// </param>
        /// <returns>
        /// A <see cref="List{string}"/>, list of folders.
        /// </returns>
        public static List<string> LocalFolders(int folderType)
        {
            List<string> result = new List<string>();
            PrepareLocalSession();

            Redemption.RDOStore rdoStore = GlobalVariable.LocalSession.Stores.DefaultStore;
            Redemption.RDOStore rdoStore2 = GlobalVariable.LocalSession.Stores.UnwrapStore(rdoStore);

            Redemption.RDOFolder rdoFolder;
            if (folderType == 1)
            {
                rdoFolder = rdoStore2.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
                if (rdoStore2.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar).Name != null)
                {
                    result.Add(GlobalVariable.DefaultCalendar);
                }
            }
            else if (folderType == 2)
            {
                rdoFolder = rdoStore2.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks);
                if (rdoStore2.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks).Name != null)
                {
                    result.Add(GlobalVariable.DefaultTask);
                }
            }
            else
            {
                rdoFolder = rdoStore2.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
                if (rdoStore2.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts).Name != null)
                {
                    result.Add(GlobalVariable.DefaultContact);
                }
            }

            foreach (Redemption.RDOFolder subFolder in rdoFolder.Folders)
            {
                result.Add(subFolder.Name);
            }

            return result;
        }

        /// <summary>
        /// Create local folders.
        /// </summary>
        /// <param name="folderName">
        /// A <see cref="string"/>, folder name.
        /// </param>
        /// <param name="folderType">
        /// A <see cref="int"/>, folder type.
        /// </param>
        /// <returns>
        /// A <see cref="bool"/>, true if creation successful, otherwise false.
        /// </returns>
        public static bool CreateLocalFolder(string folderName, int folderType)
        {
            PrepareLocalSession();

            List<string> folderList = LocalFolders(folderType);
            var found = folderList.Exists(x => x == folderName);

            if (folderType == 1)
            {
                if (!found)
                {
                    GlobalVariable.LocalSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar).Folders.Add(folderName, Redemption.rdoDefaultFolders.olFolderCalendar);
                    GlobalVariable.LocalSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar).Folders.GetLast().Name = folderName;
                    return true;
                }
            }
            else if (folderType == 2)
            {
                if (!found)
                {
                    GlobalVariable.LocalSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks).Folders.Add(folderName, Redemption.rdoDefaultFolders.olFolderTasks);
                    GlobalVariable.LocalSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks).Folders.GetLast().Name = folderName;
                    return true;
                }
            }
            else
            {
                if (!found)
                {
                    GlobalVariable.LocalSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts).Folders.Add(folderName, Redemption.rdoDefaultFolders.olFolderContacts);
                    GlobalVariable.LocalSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts).Folders.GetLast().Name = folderName;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Verify whether the date is valid to proceed.
        /// </summary>
        /// <param name="responseDate">
        /// A <see cref="string"/>, date data.
        /// </param>
        /// <returns>
        /// A <see cref="bool"/>, false if invalid date, otherwise true.
        /// </returns>
        public static bool VerifyDate(string responseDate)
        {
            DateTime parsed;
            try
            {
                bool success = DateTime.TryParse(responseDate, System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.None, out parsed);

                if (success)
                {
                    TimeSpan difference = parsed.Date - DateTime.Now.Date;
                    if (difference.Days == 0 || difference.Days == 1 || difference.Days == 2 || difference.Days == -1 || difference.Days == -2)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                // Ignored due to safety.
            }

            return false;
        }

        /// <summary>
        /// Escape the remote folder by removing the trailing slash from the destination URI.
        /// </summary>
        /// <param name="folder">
        /// A <see cref="string"/>, the folder URI.
        /// </param>
        /// <returns>
        /// A <see cref="string"/>, the new folder URI.
        /// </returns>
        public static string EscapeRemoteFolder(string folder)
        {
            var c = folder[folder.Length - 1];
            if (c.ToString() == "/")
            {
                folder = folder.Remove(folder.Length - 1);
            }

            return folder;
        }

        /// <summary>
        /// Logon local MAPI Session.
        /// </summary>
        public static void PrepareLocalSession()
        {
            if (!GlobalVariable.LocalSession.LoggedOn)
            {
                GlobalVariable.LocalSession.MAPITimeoutShort = false;
                GlobalVariable.LocalSession.Logon(Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            }
        }

        /// <summary>
        /// Convert transfer type string to integer.
        /// </summary>
        /// <param name="transferType">
        /// A <see cref="string"/>, transfer type.
        /// </param>
        /// <returns>
        /// A <see cref="int"/>, the transfer type in integer format.
        /// </returns>
        public static int TransferTypeToID(string transferType)
        {
            if (transferType == Galleto.Helpers.LanguageHelper.GetText("OneWaySyncDownloadFromServer"))
            {
                return 0;
            }

            if (transferType == Galleto.Helpers.LanguageHelper.GetText("OneWaySyncUploadToServer"))
            {
                return 1;
            }

            if (transferType == Galleto.Helpers.LanguageHelper.GetText("TwoWaySync"))
            {
                return 2;
            }

            if (transferType == Galleto.Helpers.LanguageHelper.GetText("Disable"))
            {
                return 3;
            }

            return 3;
        }

        /// <summary>
        /// Convert transfer type from integer to string.
        /// </summary>
        /// <param name="transferType">
        /// A <see cref="int"/>, transfer type.
        /// </param>
        /// <returns>
        /// A <see cref="string"/>, the transfer type in text format.
        /// </returns>
        public static string TransferTypeIDToString(int transferType)
        {
            /* 0 = Download from server (one-way server-to-client)
             * 1 = Upload from client (one-way client-to-server)
             * 2 = Two-way sync
             * 3 = Disable
             */
            if (transferType == 0)
            {
                return Galleto.Helpers.LanguageHelper.GetText("OneWaySyncDownloadFromServer");
            }

            if (transferType == 1)
            {
                return Galleto.Helpers.LanguageHelper.GetText("OneWaySyncUploadToServer");
            }

            if (transferType == 2)
            {
                return Galleto.Helpers.LanguageHelper.GetText("TwoWaySync");
            }

            if (transferType == 3)
            {
                return Galleto.Helpers.LanguageHelper.GetText("Disable");
            }

            return Galleto.Helpers.LanguageHelper.GetText("Disable");
        }

        /// <summary>
        /// Convert folder type from string to integer.
        /// </summary>
        /// <param name="folderType">
        /// A <see cref="string"/>, folder text value.
        /// </param>
        /// <returns>
        /// A <see cref="int"/>, folder type.
        /// </returns>
        public static int FolderTypeToID(string folderType)
        {
            /* 
             * 1 = Calendar 
             * 2 = Task 
             * 3 = Contact
             */

            if (folderType == Galleto.Helpers.LanguageHelper.GetText("Calendar"))
            {
                return 1;
            }

            if (folderType == Galleto.Helpers.LanguageHelper.GetText("Task"))
            {
                return 2;
            }

            return 3;
        }

        /// <summary>
        /// Convert folder type from integer to string.
        /// </summary>
        /// <param name="folderType">
        /// A <see cref="int"/>, folder type.
        /// </param>
        /// <returns>
        /// A <see cref="string"/>, folder text value.
        /// </returns>
        public static string FolderTypeIDToString(int folderType)
        {
            /* 
             * 1 = Calendar 
             * 2 = Task 
             * 3 = Contact
             */

            if (folderType == 1)
            {
                return Galleto.Helpers.LanguageHelper.GetText("Calendar");
            }

            if (folderType == 2)
            {
                return Galleto.Helpers.LanguageHelper.GetText("Task");
            }

            return Galleto.Helpers.LanguageHelper.GetText("Contact");
        }

        /// <summary>
        /// Convert folder type from integer to string (database text type).
        /// </summary>
        /// <param name="folderType">
        /// A <see cref="int"/>, folder type.
        /// </param>
        /// <returns>
        /// A <see cref="string"/>, folder text value.
        /// </returns>
        public static string FolderTypeIDToConfString(int folderType)
        {
            /* 
             * 1 = Calendar 
             * 2 = Todo 
             * 3 = Addressbook
             */

            if (folderType == 1)
            {
                return "calendar";
            }

            if (folderType == 2)
            {
                return "task";
            }

            if (folderType == 3)
            {
                return "contact";
            }

            return "none";
        }

        /// <summary>
        /// Import local file to remote folder.
        /// </summary>
        /// <param name="fileName">
        /// A <see cref="string"/>, file location.
        /// </param>
        public static void ImportToServer(string fileName)
        {
            var folder = Database.getData("[folder_list]", "*", "WHERE [id]=" + GlobalVariable.FolderID);

            folder.Read();

            Galleto.Interfaces.IWebdavConnectionProvider connProv = new Galleto.Providers.WebdavConnectionProvider();
            var webdavResource = connProv.GetWebdavResource(folder["remote_src"].ToString(), folder["username"].ToString(), Crypto.Decrypt(folder["password"].ToString(), GlobalVariable.CryptoPaswd), GlobalVariable.UserAgent, Galleto.Helpers.SettingsHelper.Settings.ProxyAddress, Galleto.Helpers.SettingsHelper.Settings.ProxyPort, Galleto.Helpers.SettingsHelper.Settings.ProxyUsername, Galleto.Helpers.SettingsHelper.Settings.ProxyPassword);

            if (!webdavResource.Exists(folder["remote_src"].ToString() + "/" + Path.GetFileName(fileName)))
            {
                string[] headers = new string[] { "If-None-Match:*" };
                webdavResource.RequestHeader = headers;
            }

            if (GlobalVariable.FolderType != 3)
            {
                webdavResource.ContentType = "text/calendar; charset=utf-8";
            }
            else
            {
                webdavResource.ContentType = "text/vcard; charset=utf-8";
            }

            webdavResource.UserAgent = GlobalVariable.ProductName;
            webdavResource.Upload(Path.Combine(folder["remote_src"].ToString(), Path.GetFileName(fileName)), fileName);
            webdavResource.ContentType = null;

            if (webdavResource.HttpWebResponse.StatusCode != HttpStatusCode.Created && webdavResource.HttpWebResponse.StatusCode != HttpStatusCode.NoContent)
            {
                throw new Exception("Import To Server: Server side error.");
            }

            MessageBox.Show(Galleto.Helpers.LanguageHelper.GetText("FileImported"), Galleto.Helpers.LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Import local file to Outlook.
        /// </summary>
        /// <param name="fileName">
        /// A <see cref="string"/>, file location.
        /// </param>
        public static void ImportToOutlook(string fileName)
        {
            var folder = Database.getData("[folder_list]", "*", "WHERE [id]=" + GlobalVariable.FolderID);
            folder.Read();
            
            Redemption.RDOSession redemption = (Redemption.RDOSession)Activator.CreateInstance(Type.GetTypeFromCLSID(Guid.Parse("{29AB7A12-B531-450E-8F7A-EA94C2F3C05F}")));
            redemption.Logon(Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

            Redemption.RDOFolder localFolder;
            Redemption.RDOFolder localFolder2 = null;
            if (GlobalVariable.FolderType == 1)
            {
                localFolder = redemption.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
                if (folder["local_src"].ToString() == GlobalVariable.DefaultCalendar)
                {
                    localFolder2 = redemption.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
                }
                else
                {
                    localFolder2 = localFolder.Folders[folder["local_src"]];
                }

                Redemption.RDOAppointmentItem importCalendar = (Redemption.RDOAppointmentItem)localFolder2.Items.Add(Redemption.rdoItemType.olAppointmentItem);
                importCalendar.Import(fileName, Redemption.rdoSaveAsType.olICal);
                importCalendar.Save();
            }
            else if (GlobalVariable.FolderType == 2)
            {
                localFolder = redemption.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks);
                if (folder["local_src"].ToString() == GlobalVariable.DefaultTask)
                {
                    localFolder2 = redemption.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks);
                }
                else
                {
                    localFolder2 = localFolder.Folders[folder["local_src"]];
                }

                Redemption.RDOTaskItem importTask = (Redemption.RDOTaskItem)localFolder2.Items.Add(Redemption.rdoItemType.olTaskItem);
                importTask.Import(fileName, Redemption.rdoSaveAsType.olVToDo);
                importTask.Save();
            }
            else
            {
                // Address Book.
                localFolder = redemption.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
                if (folder["local_src"].ToString() == GlobalVariable.DefaultContact)
                {
                    localFolder2 = redemption.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
                }
                else
                {
                    localFolder2 = localFolder.Folders[folder["local_src"]];
                }

                Redemption.RDOContactItem importContact = (Redemption.RDOContactItem)localFolder2.Items.Add(Redemption.rdoItemType.olContactItem);
                importContact.Import(fileName, Redemption.rdoSaveAsType.olVCard);
                importContact.Save();
            }

            MessageBox.Show(Galleto.Helpers.LanguageHelper.GetText("FileImported"), Galleto.Helpers.LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// A class to hold remote folder metadata.
        /// </summary>
        internal class DavFolder
        {
            /// <summary>
            /// Gets or sets folder name.
            /// </summary>
            public string FolderName { get; set; }

            /// <summary>
            /// Gets or sets the URL of folder.
            /// </summary>
            public string FolderURL { get; set; }

            /// <summary>
            /// Gets or sets folder type.
            /// </summary>
            public int FolderType { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether folder is read-only.
            /// </summary>
            public bool ReadOnly { get; set; }
        }

        /// <summary>
        /// A class to hold provider information.
        /// </summary>
        internal class Provider
        {
            /// <summary>
            /// Gets or sets provider name.
            /// </summary>
            public string ProviderName { get; set; }

            /// <summary>
            /// Gets or sets base URL of the Calendar (CalDAV) service.
            /// </summary>
            public string CalendarBaseURL { get; set; }

            /// <summary>
            /// Gets or sets base URL of the AddressBook (CardDAV) service.
            /// </summary>
            public string AddressBookBaseURL { get; set; }

            /// <summary>
            /// Gets or sets the description of the sources.
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            /// Gets or sets the help link of the sources.
            /// </summary>
            public string HelpLink { get; set; }
        }

        /// <summary>
        /// A class to hold disallow property metadata.
        /// </summary>
        internal class DisallowProperty
        {
            /// <summary>
            /// Gets or sets property name.
            /// </summary>
            public string PropertyName { get; set; }

            /// <summary>
            /// Gets or sets folder name.
            /// </summary>
            public string OutlookFolderName { get; set; }

            /// <summary>
            /// Gets or sets folder type.
            /// </summary>
            public string FolderType { get; set; }

            /// <summary>
            /// Gets or sets sync type.
            /// </summary>
            public string SyncType { get; set; }
        }
    }
}
